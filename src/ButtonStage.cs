/*
 * Handles the stage-select screen's back and next buttons: a touch is ignored while a fade-out is
 * already running; otherwise BACK fades to the mode scene and NEXT fades into the game, and both
 * play the enter sound.
 */
using UnityEngine;

public class ButtonStage : MonoBehaviour
{
    public enum BUTTON
    {
        BACK,
        NEXT,
    }

    public BUTTON task;

    StageController stageController;



    // Use this for initialization
    void Start ()
    {
        stageController = Camera.main.GetComponent<StageController>();
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    public void ButtonTouch()
    {
        //fadeoutAction Flag
        if (stageController.fadeController.fadeOutFlag == true)
        {
            return;
        }

        switch (task)
        {
            case BUTTON.BACK:
                stageController.fadeController.SceneChange(FadeController.SCENE.MODE);
                break;
            case BUTTON.NEXT:
                // NEXT resumes at the saved clear count for the current mode, e.g. mode "easy1"
                // reads CLEAR_EASY1_MAX; with stageMax 12 and a saved 12 the index wraps to 0.
                string key = string.Format("CLEAR_{0}_MAX", DataManager.Instance.strMode.ToUpper());
                int clear = PlayerPrefs.GetInt(key, 0);
                if (clear >= DataManager.Instance.stageMax)
                {
                    clear = 0;
                }
                DataManager.Instance.stageNum = clear;
                stageController.fadeController.SceneChange(FadeController.SCENE.GAME);
                break;
        }
        //SE
        AudioManager.Instance.PlaySE("se_enter_001");
    }

}
