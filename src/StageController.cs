/*
 * Sets up the stage-select scene. Start reloads the sound flags, starts the title BGM if no BGM is
 * playing, reads the saved clear count for the current mode and hands each page the sprite set
 * matching that mode along with the lock sprite. The fade controller is held here so stage buttons
 * can reach it through the main camera.
 */
using UnityEngine;

public class StageController : MonoBehaviour
{
    public FadeController fadeController;



    public GameObject[] pageObjects;

    public Sprite[] spritesTutorial;


    public Sprite[] spritesEasy1;
    public Sprite[] spritesEasy2;
    public Sprite[] spritesEasy3;
    public Sprite[] spritesEasy4;

    public Sprite[] spritesNormal1;
    public Sprite[] spritesNormal2;
    public Sprite[] spritesNormal3;
    public Sprite[] spritesNormal4;

    public Sprite[] spritesHard1;
    public Sprite[] spritesHard2;
    public Sprite[] spritesHard3;
    public Sprite[] spritesHard4;

    /// <summary>
    /// Shown on every stage button that is not yet unlocked.
    /// </summary>
    public Sprite spritesLock;

    // Use this for initialization
    void Start()
    {

        // A UnityEngine.Object converts to false when it is null, so the sound flags are only
        // reloaded when a DataManager exists.
        if (DataManager.Instance)
        {
            //ゲーム起動時、データを参照して実行
            DataManager.Instance.LoadSoundFlag();
        }

        //BGM Nullチェック
        if (AudioManager.Instance.IsPlayingBGM() == false)
        {
            //Title
            AudioManager.Instance.PlayBGM("bgm_title");
        }

        // The key is built from the upper-cased mode, e.g. "hard2" gives CLEAR_HARD2_MAX; a
        // missing key reads as 0, which leaves only the first stage open.
        string key = string.Format("CLEAR_{0}_MAX", DataManager.Instance.strMode.ToUpper());
        int clear = PlayerPrefs.GetInt(key, 0);

        for (int i = 0; i < pageObjects.Length; i++)
        {

            string mode = DataManager.Instance.strMode;
            // Mode names are matched in lower case exactly; any other string logs "error" and
            // leaves that page's sprites as they were.
            switch (mode)
            {
                case "tutorial":
                    pageObjects[i].GetComponent<PageController>().SetSprite(spritesTutorial, spritesLock, clear);
                    break;
                case "easy1":
                    pageObjects[i].GetComponent<PageController>().SetSprite(spritesEasy1, spritesLock, clear);
                    break;
                case "easy2":
                    pageObjects[i].GetComponent<PageController>().SetSprite(spritesEasy2, spritesLock, clear);
                    break;
                case "easy3":
                    pageObjects[i].GetComponent<PageController>().SetSprite(spritesEasy3, spritesLock, clear);
                    break;
                case "easy4":
                    pageObjects[i].GetComponent<PageController>().SetSprite(spritesEasy4, spritesLock, clear);
                    break;
                case "normal1":
                    pageObjects[i].GetComponent<PageController>().SetSprite(spritesNormal1, spritesLock, clear);
                    break;
                case "normal2":
                    pageObjects[i].GetComponent<PageController>().SetSprite(spritesNormal2, spritesLock, clear);
                    break;
                case "normal3":
                    pageObjects[i].GetComponent<PageController>().SetSprite(spritesNormal3, spritesLock, clear);
                    break;
                case "normal4":
                    pageObjects[i].GetComponent<PageController>().SetSprite(spritesNormal4, spritesLock, clear);
                    break;
                case "hard1":
                    pageObjects[i].GetComponent<PageController>().SetSprite(spritesHard1, spritesLock, clear);
                    break;
                case "hard2":
                    pageObjects[i].GetComponent<PageController>().SetSprite(spritesHard2, spritesLock, clear);
                    break;
                case "hard3":
                    pageObjects[i].GetComponent<PageController>().SetSprite(spritesHard3, spritesLock, clear);
                    break;
                case "hard4":
                    pageObjects[i].GetComponent<PageController>().SetSprite(spritesHard4, spritesLock, clear);
                    break;
                default:
                    Debug.Log("error");
                    break;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }


}
