using UnityEngine;

public class MaioShow : MonoBehaviour
{
    string mediaID = string.Empty;

    public string mediaID_Ios = string.Empty;
    public string mediaID_Android = string.Empty;

    // Use this for initialization
    void Start()
    {

#if UNITY_IOS
        mediaID = mediaID_Ios;
#endif

#if UNITY_ANDROID
        mediaID = mediaID_Android;
#endif

        mediaID = mediaID_Android;

        Maio.Start(mediaID);

        Maio.OnStartAd += new Maio.StartAdEventHandler(StartAdEventHandler);
        Maio.OnFinishedAd += new Maio.FinishedAdEventHandler(FinishedAdEventHandler);
        Maio.OnChangedCanShow += new Maio.ChangedCanShowEventHandler(ChangedCanShowEventHandler);
    }

    public bool CanShow()
    {
        return Maio.CanShow();
    }

    public void Show()
    {
        if (Maio.CanShow())
        {
            Maio.Show();
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnDestroy()
    {
        Maio.OnStartAd -= new Maio.StartAdEventHandler(StartAdEventHandler);
        Maio.OnFinishedAd -= new Maio.FinishedAdEventHandler(FinishedAdEventHandler);
        Maio.OnChangedCanShow -= new Maio.ChangedCanShowEventHandler(ChangedCanShowEventHandler);
    }

    public void StartAdEventHandler(string zoneId)
    {
        Debug.Log("OnStartAd");
    }

    public void FinishedAdEventHandler(string zoneId, int playtime, bool skipped, string rewardParam)
    {
        Debug.Log("FinishedAdEventHandler");
        DataManager.Instance.hintFlag = true;
        PlayerPrefs.SetInt("CLEAR_MOVIE_COUNT", 0);
    }

    public void ChangedCanShowEventHandler(string zoneId, bool newValue)
    {
        // 広告の配信可否状態に変化>
    }
}
