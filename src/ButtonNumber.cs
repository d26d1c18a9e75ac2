using UnityEngine;

using UnityEngine.UI;

public class ButtonNumber : MonoBehaviour
{
    public int number;

    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    /// <summary>
    /// Stores the chosen stage for the game scene and starts the fade; expects the main camera to
    /// hold a StageController.
    /// </summary>
    public void ButtonTouch()
    {
        DataManager.Instance.stageNum = number;

        //fadeoutAction Flag
        GameObject obj = Camera.main.gameObject;
        obj.GetComponent<StageController>().fadeController.SceneChange(FadeController.SCENE.GAME);

        //SE
        AudioManager.Instance.PlaySE("se_enter_001");
    }
}
