/*
 * Holds game-wide settings and progress in one object that survives scene loads. Awake keeps only
 * the first tagged instance, writes defaults to PlayerPrefs on the first launch, then loads the
 * sound, hint, hidden-ad and eternal-hint values into fields. Other scripts read and write these
 * fields through the static Instance.
 */
using UnityEngine;

public class DataManager : MonoBehaviour
{
    //mode
    public string strMode = string.Empty;
    // BGM
    public bool bgmFlag = false;
    // SE
    public bool seFlag = false;

    //stageNum
    public int stageNum = 0;
    //stageNum Max
    public int stageMax = 0;

    //GameCenterID
    public string gameCenterId = string.Empty;
    public string googlePlayId = string.Empty;

    //gamecenter auth
    public bool authGameCenter = false;

    //Hint
    public int hintCount = 0;
    public int hintMax = 5;

    //NendAdInterstitial
    public bool nendInterstitialLoadFlag = false;

    //bgmNum
    public int bgmGameMax = 5;

    //hint movie path
    public int hintMovieStage = 5;

    //SNS
    public string snsTextIos = string.Empty;
    public string snsTextAndroid = string.Empty;
    public string snsImage = string.Empty;

    //igaworks ClientPostback AppKey/HashKey!!
    public string igaworksAppKey = string.Empty;
    public string igaworksHashKey = string.Empty;

    //Hint
    public bool hintFlag = false;

    //AdMovie
    public int adMovieCountMax = 3;

    //hidden ads
    public bool hiddenAdFlag = false;

    //version2 => eternalHint
    public bool eternalHintFlag = false;


    // シングルトンオブジェクトを取得する
    private static DataManager instance;
    /// <summary>
    /// Found lazily with FindObjectOfType on first access and cached; if none exists it logs and
    /// returns null, so callers must have one in the scene.
    /// </summary>
    public static DataManager Instance
    {
        get
        {
            if (null == instance)
            {
                // ゲームオブジェクトのクラスで単一のオブジェクトを見つける
                instance = (DataManager)FindObjectOfType(typeof(DataManager));

                // まだ存在しない場合、エラーを表示
                if (null == instance)
                {
                    Debug.Log(" DataManager Instance Error ");
                }
            }

            return instance;
        }
    }


    // 起動時最初に呼ばれる関数
    void Awake ()
    {
        // このクラスはゲームオブジェクトに1つしか存在しない用にする
        GameObject[] gameObjects = GameObject.FindGameObjectsWithTag("DataManager");

        // 2つ以上ある場合はDestroy
        if (1 < gameObjects.Length)
        {
            // The tag count includes this object, so 1 means it is the only copy; when a scene
            // brings a second tagged object, the newcomer destroys itself and returns before
            // touching PlayerPrefs.
            Destroy(this.gameObject);
            return;
        }

        // 破棄しない
        DontDestroyOnLoad(this.gameObject);


        //最初の起動
        if (PlayerPrefs.GetInt("FIRST_START", 0) == 0)
        {
            //FirstStart
            PlayerPrefs.SetInt("SE_FLAG", 1);
            // First launch turns sound on, grants 10 hints and sets the movie counter to
            // adMovieCountMax, then marks FIRST_START so this runs once.
            PlayerPrefs.SetInt("BGM_FLAG", 1);
            PlayerPrefs.SetInt("FIRST_START", 1);
            PlayerPrefs.SetInt("HINT_COUNT", 10);
            PlayerPrefs.SetInt("CLEAR_MOVIE_COUNT", adMovieCountMax);
            PlayerPrefs.Save();
        }

        //ゲーム起動時、データを参照して実行
        LoadSoundFlag();

        //an hint
        hintCount = PlayerPrefs.GetInt("HINT_COUNT", 1);

        //hidden flag
        hiddenAdFlag = (PlayerPrefs.GetInt("HIDDEN_AD_FLAG", 0) == 0) ? false : true;

        //version2 Hint Flag
        eternalHintFlag = (PlayerPrefs.GetInt("ETERNAL_HINT_FLAG", 0) == 0) ? false : true;
    }

    void Start()
    {
        // Flushes any PlayerPrefs changes made during Awake.
        PlayerPrefs.Save();
    }


    // 音のオンオフをロード
    public void LoadSoundFlag()
    {
        // A missing key reads as 1, so sound defaults to on; only a stored 0 turns it off.
        bgmFlag = (PlayerPrefs.GetInt("BGM_FLAG", 1) == 0) ? false : true;
        seFlag = (PlayerPrefs.GetInt("SE_FLAG", 1) == 0) ? false : true;
    }

}
