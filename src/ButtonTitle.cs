/*
 * Runs every button on the title screen, chosen by the task value set on each instance. Touches go
 * through ButtonTouch, which does nothing while the title's fade-out runs; otherwise it changes
 * scene, opens or closes the settings and purchase panels, shares, shows rankings, toggles sound,
 * restores purchases or plays a movie ad, then plays the enter sound. Start syncs the BGM and SE
 * toggle sprites with the flags held in DataManager and hides purchase buttons whose saved
 * purchase flags are 1. Sound state is kept both in DataManager and in PlayerPrefs, so a toggle
 * updates both.
 */
using UnityEngine;
using UnityEngine.UI;


using SocialConnector;

public class ButtonTitle : MonoBehaviour
{
    public enum BUTTON
    {
        NONE,
        START,
        SETTING,
        IAP,
        SNS,
        RANKING,
        SETTING_BGM,
        SETTING_SE,
        SETTING_RESTORE,
        SETTING_CLOSE,
        IAP_MOVIE,
        IAP_1,
        IAP_2,
        IAP_3,
        IAP_4,
        IAP_5,
        IAP_ETERNAL,        //永続ヒント
        IAP_NOT_AD,         //広告非表示
    }

    public BUTTON task;

    const float targetScale = 0.85f;
    const float speed = 10.0f;

    RectTransform rectTransform;

    Image image;

    TitleController titleController;

    /// <summary>
    /// Set to true by ButtonTouchTrg and back to false by ButtonTouchPul.
    /// </summary>
    bool touchFlag;

    // Use this for initialization
    void Start ()
    {
        //image
        rectTransform = GetComponent<RectTransform>();
        image = GetComponent<Image>();

        //titleControllerInstance
        titleController = Camera.main.GetComponent<TitleController>();

        //init touchFlag
        touchFlag = false;

        // Sprite index 0 stands for on and 1 for off; count is set to match so that the next
        // CountUp in ButtonTouch flips to the other state.
        if (task == BUTTON.SETTING_BGM)
        {
            ChangeSprites cs = GetComponent<ChangeSprites>();
            if (DataManager.Instance.bgmFlag == true)
            {
                cs.count = 0;
                image.sprite = cs.sprites[0];
            }
            else
            {
                cs.count = 1;
                image.sprite = cs.sprites[1];
            }
        }

        if (task == BUTTON.SETTING_SE)
        {
            ChangeSprites cs = GetComponent<ChangeSprites>();
            if (DataManager.Instance.seFlag == true)
            {
                cs.count = 0;
                image.sprite = cs.sprites[0];
            }
            else
            {
                cs.count = 1;
                image.sprite = cs.sprites[1];
            }
        }


        //iapButtonCheck
        ShowCheck();

        // The restore button is switched off as soon as it starts, so its case in ButtonTouch only
        // runs if something re-enables it.
        if (task == BUTTON.SETTING_RESTORE)
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Hides this button when the purchase it offers no longer applies: the no-ads button once
    /// HIDDEN_AD_FLAG is 1, and the eternal-hint button plus IAP_1 to IAP_5 once ETERNAL_HINT_FLAG
    /// is 1.
    /// </summary>
    void ShowCheck()
    {
        //sub
        if (task == BUTTON.IAP_ETERNAL)
        {
            // GetInt with no default returns 0 for a missing key, so a fresh install keeps every
            // purchase button visible.
            if (PlayerPrefs.GetInt("ETERNAL_HINT_FLAG") == 1)
            {

                gameObject.SetActive(false);
            }
        }
        if (task == BUTTON.IAP_NOT_AD)
        {
            if (PlayerPrefs.GetInt("HIDDEN_AD_FLAG") == 1)
            {
                gameObject.SetActive(false);
            }
        }
        if (task == BUTTON.IAP_1)
        {
            if (PlayerPrefs.GetInt("ETERNAL_HINT_FLAG") == 1)
            {
                gameObject.SetActive(false);
            }
        }
        if (task == BUTTON.IAP_2)
        {
            if (PlayerPrefs.GetInt("ETERNAL_HINT_FLAG") == 1)
            {
                gameObject.SetActive(false);
            }
        }
        if (task == BUTTON.IAP_3)
        {
            if (PlayerPrefs.GetInt("ETERNAL_HINT_FLAG") == 1)
            {
                gameObject.SetActive(false);
            }
        }
        if (task == BUTTON.IAP_4)
        {
            if (PlayerPrefs.GetInt("ETERNAL_HINT_FLAG") == 1)
            {
                gameObject.SetActive(false);
            }
        }
        if (task == BUTTON.IAP_5)
        {
            if (PlayerPrefs.GetInt("ETERNAL_HINT_FLAG") == 1)
            {
                gameObject.SetActive(false);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
    }


    public void ButtonTouch()
    {
        //fadeoutAction Flag
        if (titleController.fadeController.fadeOutFlag == true)
        {
            return;
        }

        // Cases with empty bodies still fall through to the enter sound after the switch.
        switch (task)
        {
            case BUTTON.START:
                titleController.fadeController.SceneChange(FadeController.SCENE.MODE);
                break;
            case BUTTON.SETTING:
                titleController.ShowSetting(true);
                break;
            case BUTTON.IAP:
                ShowCheck();

                titleController.ShowIAP(true);
                break;
            case BUTTON.SNS:

                // Shares the Android SNS text from DataManager with an empty image argument.
                SocialConnector.SocialConnector.Share(DataManager.Instance.snsTextAndroid, string.Empty);
                break;
            case BUTTON.RANKING:
                RankingUtility.ShowLeaderboardUI();
                break;
            case BUTTON.SETTING_BGM:
                ChangeSprites cs = GetComponent<ChangeSprites>();
                // With two sprites CountUp alternates 0 and 1; e.g. BGM is off (count 1), a touch
                // makes count 0, so BGM_FLAG is saved as 1 and the title BGM starts.
                cs.CountUp();
                image.sprite = cs.ReturnSprite();
                if (cs.count == 0)
                {
                    PlayerPrefs.SetInt("BGM_FLAG", 1);
                    DataManager.Instance.bgmFlag = true;
                    AudioManager.Instance.PlayBGM("bgm_title");
                }
                else
                {
                    PlayerPrefs.SetInt("BGM_FLAG", 0);
                    DataManager.Instance.bgmFlag = false;
                    AudioManager.Instance.StopBGM();
                }
                // Save writes the toggle to disk right away rather than waiting for a later save.
                PlayerPrefs.Save();
                break;
            case BUTTON.SETTING_SE:
                ChangeSprites cs2 = GetComponent<ChangeSprites>();
                cs2.CountUp();
                image.sprite = cs2.ReturnSprite();
                if (cs2.count == 0)
                {
                    PlayerPrefs.SetInt("SE_FLAG", 1);
                    DataManager.Instance.seFlag = true;
                }
                else
                {

                    PlayerPrefs.SetInt("SE_FLAG", 0);
                    DataManager.Instance.seFlag = false;
                }
                PlayerPrefs.Save();
                break;
            case BUTTON.SETTING_RESTORE:
                titleController.iapObject.GetComponent<Purchaser>().RestorePurchases();
                break;
            case BUTTON.SETTING_CLOSE:
                titleController.ShowSetting(false);
                //Temp IAP Close
                titleController.ShowIAP(false);
                break;

            case BUTTON.IAP_MOVIE:
                // The movie is only shown when the ad SDK reports one is ready; the movie button
                // is then disabled so it cannot start a second one.
                if (titleController.maioShow.CanShow())
                {
                    titleController.maioShow.Show();
                    titleController.buttonAdMovie.interactable = false;
                    titleController.buttonAdMovie.transition = Selectable.Transition.ColorTint;
                }
                else
                {
                    //Maio is Loading
                }
                break;

            case BUTTON.IAP_1:
                break;
            case BUTTON.IAP_2:
                break;
            case BUTTON.IAP_3:
                break;
            case BUTTON.IAP_4:
                break;
            case BUTTON.IAP_5:
                break;

            case BUTTON.IAP_NOT_AD:
                break;
        }
        //SE
        AudioManager.Instance.PlaySE("se_enter_001");
    }


    public void ButtonTouchTrg()
    {
        touchFlag = true;
    }

    public void ButtonTouchFlag()
    {

    }

    public void ButtonTouchPul()
    {
        touchFlag = false;
    }
}
