using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sits on the title scene's main camera: shows or hides the settings and shop panels, and lets the
/// movie button be tapped once adMovieCountMax stages were cleared since the last movie.
/// </summary>
public class TitleController : MonoBehaviour
{
    public FadeController fadeController;
    public GameObject settingObject;
    public GameObject iapObject;
    public MaioShow maioShow;
    public Button buttonAdMovie;

    public void ShowSetting(bool flag)
    {
        settingObject.SetActive(flag);
    }

    public void ShowIAP(bool flag)
    {
        iapObject.SetActive(flag);
    }

    void Start()
    {
        DataManager.Instance.LoadSoundFlag();
        if (!AudioManager.Instance.IsPlayingBGM())
        {
            AudioManager.Instance.PlayBGM("bgm_title");
        }

        buttonAdMovie.interactable = PlayerPrefs.GetInt("CLEAR_MOVIE_COUNT") >= DataManager.Instance.adMovieCountMax;
    }
}
