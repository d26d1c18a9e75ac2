// Unity's part, the scenes: builds each scene that FadeController loads, with just the objects its
// scripts use, wired as the scene would have them. Art and sound are blank placeholders with names.
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// The thirteen modes in button order. Mode derives each one's level from its index, and Stage
    /// turns each name into a StageController field name.
    /// </summary>
    public static readonly string[] modes = { "tutorial", "easy1", "easy2", "easy3", "easy4", "normal1", "normal2", "normal3", "normal4", "hard1", "hard2", "hard3", "hard4" };

    /// <summary>
    /// Called by the engine at the end of the frame that LoadScene marked, while Awake is held
    /// back, so each script wakes only after the whole scene exists. A name not listed builds
    /// nothing; HelpScene gets just the shared objects, with a HelpController on the camera.
    /// </summary>
    public static void Build(string name)
    {
        switch (name)
        {
            case "TitleScene": Title(); break;
            case "ModeScene": Mode(); break;
            case "StageScene": Stage(); break;
            case "GameScene": Game(); break;
            case "HelpScene": Common().AddComponent<HelpController>().fadeController = fade; break;
        }
    }

    /// <summary>
    /// Set by each Common call to the new scene's FadeController and read by the builder right
    /// after, so it refers to the scene last built.
    /// </summary>
    static FadeController fade;

    /// <summary>The number of maps shipped for a mode.</summary>
    public static int StageCount(string mode) => Directory.GetFiles(Path.Combine(Application.dataPath, "assets"), $"map_{mode}_*.txt").Length;

    /// <summary>
    /// Sprites carry only a name, at the default 1 by 1 size.
    /// </summary>
    static Sprite Art(string name) => new Sprite(name);

    /// <summary>
    /// The parent is set before the position without keeping world position, so x and y are offsets
    /// from the parent. An object made inactive keeps its scripts asleep until it is shown.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true)
    {
        var g = new GameObject(name);
        if (parent != null) g.transform.SetParent(parent.transform, false);
        g.transform.localPosition = new Vector3(x, y);
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// The sprite takes the object's own name.
    /// </summary>
    static GameObject Picture(string name, GameObject parent = null, float x = 0, float y = 0)
    {
        GameObject g = Make(name, parent, x, y);
        g.AddComponent<Image>().sprite = Art(name);
        return g;
    }

    /// <summary>
    /// Every pressable gets a Button; ButtonScale is left off only when pressIn is false, as for
    /// the retry button.
    /// </summary>
    static GameObject Press(string name, GameObject parent, float x, float y, bool pressIn = true)
    {
        GameObject g = Picture(name, parent, x, y);
        g.AddComponent<Button>();
        if (pressIn) g.AddComponent<ButtonScale>();
        return g;
    }

    static void Click(GameObject g, UnityAction onClick) => g.GetComponent<Button>().onClick.AddListener(onClick);

    /// <summary>What every scene holds: the shared objects' AddManager, the main camera and the fade sprite.</summary>
    static GameObject Common()
    {
        // The DataManager, AudioManager and ImobileShow objects are built as prefabs outside the
        // scene and handed to AddManager. Being prefabs, their scripts don't wake and they don't
        // count in tag searches.
        AddManager add = Make("AddManager").AddComponent<AddManager>();
        add.prefabDataManager = Engine.Prefab("DataManager");
        // The tag is copied onto each instance, which lets AudioManager's Awake find a second
        // tagged copy and remove it.
        add.prefabDataManager.tag = "DataManager";
        DataManager data = add.prefabDataManager.AddComponent<DataManager>();
        data.snsTextAndroid = "Draw one line through every panel.";
        data.googlePlayId = "stages_cleared";
        add.prefabAudioManager = Engine.Prefab("AudioManager");
        add.prefabAudioManager.tag = "AudioManager";
        AudioManager audio = add.prefabAudioManager.AddComponent<AudioManager>();
        // Clip names that AudioManager looks up by name, such as bgm_title, which the title scene
        // plays.
        audio.bgm = new[] { "bgm_title", "bgm_game_001", "bgm_game_002", "bgm_game_003", "bgm_game_004", "bgm_game_005", "bgm_result" }.Select(n => new AudioClip(n)).ToArray();
        audio.se = new[] { "se_enter_001", "se_result", "se_line_1", "se_line_pul" }.Select(n => new AudioClip(n)).ToArray();
        add.prefabImobileShow = Engine.Prefab("ImobileShow");
        add.prefabImobileShow.tag = "ImobileShow";
        ImobileShow ads = add.prefabImobileShow.AddComponent<ImobileShow>();
        ads.bannerSpotID_Android = "banner";
        ads.rectangleSpotID_Android = "rectangle";
        ads.interStitalSpotID_Android = "interstitial";
        ads.fullScreenSpotID_Android = "fullscreen";

        GameObject camera = Make("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        GameObject cover = Make("Fade");
        SpriteRenderer sprite = cover.AddComponent<SpriteRenderer>();
        sprite.sprite = Art("fade");
        // The fade cover starts black and fully opaque.
        sprite.color = new Color(0, 0, 0, 1);
        fade = cover.AddComponent<FadeController>();
        // The camera is returned so each scene can add its controller to it.
        return camera;
    }

    static void Title()
    {
        TitleController title = Common().AddComponent<TitleController>();
        title.fadeController = fade;
        Make("Logo", null, 0, 500).AddComponent<LogoScale>();
        title.maioShow = Make("Maio").AddComponent<MaioShow>();
        title.maioShow.mediaID_Android = "maio_media";
        GameObject canvas = Make("Canvas");
        // Both panels start hidden, so the scripts on their buttons wake only when a panel is
        // shown.
        title.settingObject = Make("Setting", canvas, active: false);
        title.iapObject = Make("Shop", canvas, active: false);
        title.iapObject.AddComponent<Purchaser>();
        // Relies on the enum's order. Buttons before SETTING_BGM sit on the canvas, those before
        // IAP_MOVIE go in the settings panel, and the rest go in the shop panel.
        for (ButtonTitle.BUTTON task = ButtonTitle.BUTTON.START; task <= ButtonTitle.BUTTON.IAP_NOT_AD; task++)
        {
            GameObject parent = task < ButtonTitle.BUTTON.SETTING_BGM ? canvas : task < ButtonTitle.BUTTON.IAP_MOVIE ? title.settingObject : title.iapObject;
            // The y is read before this button is added. The canvas already holds Setting and
            // Shop, so its first button sits at 300 - 240 = 60 and the next at -60, while each
            // panel's first button sits at 300.
            GameObject g = Press(task.ToString(), parent, 0, 300 - 120 * parent.transform.childCount);
            if (task == ButtonTitle.BUTTON.SETTING_BGM || task == ButtonTitle.BUTTON.SETTING_SE)
                g.AddComponent<ChangeSprites>().sprites = new[] { Art(task + "_on"), Art(task + "_off") };
            ButtonTitle button = g.AddComponent<ButtonTitle>();
            button.task = task;
            Click(g, button.ButtonTouch);
            // TitleController.Start sets this button's interactable from the saved
            // CLEAR_MOVIE_COUNT.
            if (task == ButtonTitle.BUTTON.IAP_MOVIE) title.buttonAdMovie = g.GetComponent<Button>();
        }
    }

    static void Mode()
    {
        ModeController controller = Common().AddComponent<ModeController>();
        controller.fadeController = fade;
        GameObject canvas = Make("Canvas");
        for (int i = 0; i < modes.Length; i++)
        {
            // Buttons step down by 100 from y 600, so tutorial sits at 600 and hard4 at -600.
            GameObject g = Press(modes[i], canvas, 0, 600 - 100 * i);
            ButtonMode mode = g.AddComponent<ButtonMode>();
            mode.title = modes[i];
            // Integer division groups the modes: index 0 gives level 0, 1 to 4 give 1, 5 to 8 give
            // 2, and 9 to 12 give 3.
            mode.level = (i + 3) / 4;
            // Counted from the map files each time this scene is built.
            mode.stageMax = StageCount(modes[i]);
            mode.textTitle = Make("Title", g, -200).AddComponent<Text>();
            mode.textNumber = Make("Number", g, 200).AddComponent<Text>();
            // Star1 to Star3 sit at x 20, 40 and 60.
            mode.difficulty = Enumerable.Range(1, 3).Select(n => Picture("Star" + n, g, 20 * n)).ToArray();
            mode.imageCheck = Picture("Check", g, 200);
            Click(g, mode.ButtonTouch);
        }
        // BACK sits below the mode list at y -800 and is handled by ModeController.
        Click(Press("BACK", canvas, 0, -800), controller.ButtonTouch);
    }

    static void Stage()
    {
        StageController controller = Common().AddComponent<StageController>();
        controller.fadeController = fade;
        // Each mode fills the field named sprites plus the mode with its first letter raised, so
        // easy1 fills spritesEasy1 with sprites easy1_1 up to easy1_N for N maps. A mode without
        // such a field stops the build with an exception.
        foreach (string mode in modes)
            typeof(StageController).GetField("sprites" + char.ToUpper(mode[0]) + mode.Substring(1))
                .SetValue(controller, Enumerable.Range(1, StageCount(mode)).Select(n => Art(mode + "_" + n)).ToArray());
        controller.spritesLock = Art("lock");
        GameObject canvas = Make("Canvas");
        // A horizontal scroll view over the pages, each page being a vertical scroll view over its
        // list of stages.
        GameObject view = Make("ScrollView", canvas);
        GameObject pages = Make("Pages", view);
        ScrollRect outer = view.AddComponent<ScrollRect>();
        outer.vertical = false;
        // The cast holds because every GameObject in this engine is given a RectTransform.
        outer.content = (RectTransform)pages.transform;
        controller.pageObjects = new GameObject[2];
        for (int p = 0; p < 2; p++)
        {
            // Pages sit 1080 apart, one screen width.
            GameObject page = controller.pageObjects[p] = Make("Page" + (p + 1), pages, 1080 * p);
            GameObject list = Make("List" + (p + 1), page);
            NestedScrollRect scroll = page.AddComponent<NestedScrollRect>();
            scroll.horizontal = false;
            scroll.content = (RectTransform)list.transform;
            PageController pageController = page.AddComponent<PageController>();
            pageController.pageNumber = p;
            pageController.gameObjects = new GameObject[9];
            for (int i = 0; i < 9; i++)
            {
                // Lays out a 3 by 3 grid: i % 3 gives columns at x -300, 0 and 300, and i / 3
                // gives rows at y 300, 0 and -300. Stages are numbered across both pages, so page
                // 2's first is Stage10.
                GameObject g = pageController.gameObjects[i] = Press("Stage" + (9 * p + i + 1), list, 300 * (i % 3 - 1), 300 - 300 * (i / 3));
                Click(g, g.AddComponent<ButtonNumber>().ButtonTouch);
            }
        }
        foreach (ButtonStage.BUTTON task in new[] { ButtonStage.BUTTON.BACK, ButtonStage.BUTTON.NEXT })
        {
            // BACK sits at x -300 and NEXT at 300, both at y -800.
            GameObject g = Press(task.ToString(), canvas, task == ButtonStage.BUTTON.BACK ? -300 : 300, -800);
            ButtonStage button = g.AddComponent<ButtonStage>();
            button.task = task;
            Click(g, button.ButtonTouch);
        }
    }

    static void Game()
    {
        GameObject camera = Common();
        // The camera carries both GameController and InitMap, which share the layers made below.
        GameController game = camera.AddComponent<GameController>();
        InitMap map = camera.AddComponent<InitMap>();
        game.fadeController = fade;
        map.gameController = game;
        GameObject canvas = map.canvas = Make("Canvas");
        // Layers are made in drawing order: panels behind, then lines, then panels in front.
        game.parentMapBack = map.parentMapBack = Make("MapBack", canvas);
        game.parentLine = Make("Lines", canvas);
        game.parentMapFront = map.parentMapFront = Make("MapFront", canvas);
        map.textStageNum = Make("StageNum", canvas, -400, 800).AddComponent<Text>();
        map.textHint = Make("HintCount", canvas, 400, 800).AddComponent<Text>();
        game.parentHint = Picture("HintPanel", canvas, 0, 600);
        // One button per UI type from BACK to HINT, each stored at the index of its type's value
        // in these four slots.
        game.button = new GameObject[4];
        for (UIController.UI_TYPE type = UIController.UI_TYPE.BACK; type <= UIController.UI_TYPE.HINT; type++)
        {
            // x = 200 * value - 300, so values 0 to 3 sit at -300, -100, 100 and 300. RETRY is
            // made without ButtonScale and gets ButtonRetryAnime below.
            GameObject g = game.button[(int)type] = Press(type.ToString(), canvas, 200 * (int)type - 300, -800, type != UIController.UI_TYPE.RETRY);
            UIController ui = g.AddComponent<UIController>();
            ui.type = type;
            ui.gameController = game;
            Click(g, ui.ButtonTouch);
        }
        game.buttonRetry = game.button[(int)UIController.UI_TYPE.RETRY];
        ButtonRetryAnime pulse = game.buttonRetry.AddComponent<ButtonRetryAnime>();
        pulse.speed = 0.5f;
        pulse.rangeScale = 0.1f;

        // The result panel starts hidden; game.resultController is the panel object, and the
        // script sits on it.
        GameObject result = game.resultController = Make("Result", canvas, active: false);
        ResultController resultController = result.AddComponent<ResultController>();
        resultController.gameController = game;
        resultController.fadeFlag = true;
        resultController.back = Picture("ResultBack", result);
        GameObject next = Press("NEXT", result, 0, 0);
        GameObject select = Press("STAGE_SELECT", result, 0, -200);
        Click(next, resultController.TouchButtonNext);
        Click(select, resultController.TouchButtonStageSelect);
        // otherObject holds the Clear picture and both buttons.
        resultController.otherObject = new[] { Picture("Clear", result, 0, 300), next, select };

        // Prefabs for InitMap to instantiate; each stays outside the scene, and children made
        // under a prefab stay out with it.
        map.prefabPanel = Engine.Prefab("Panel");
        map.prefabPanel.AddComponent<Image>().sprite = Art("panel");
        map.prefabPanel.AddComponent<PanelAnime>();
        PanelColor color = map.prefabPanel.AddComponent<PanelColor>();
        // Three pale colours: red, green and blue.
        color.colors = new[] { new Color(1, 0.6f, 0.6f), new Color(0.6f, 1, 0.6f), new Color(0.6f, 0.6f, 1) };
        // The number is a child of the panel prefab, so Instantiate copies it and points textHint
        // at the copy's own child.
        color.textHint = Make("Number", map.prefabPanel);
        color.textHint.AddComponent<Text>();
        map.prefabGoal = Engine.Prefab("Goal");
        map.prefabGoal.AddComponent<Image>().sprite = Art("goal");
        map.prefabGoal.AddComponent<PanelAnime>();
        map.prefabPlayer = Engine.Prefab("Player");
        map.prefabPlayer.AddComponent<Image>().sprite = Art("player");
        map.prefabPlayer.AddComponent<PlayerController>();
        // Left and right share the horizontal direction, and up and down share the vertical; all
        // four use the line sprite.
        game.prefabLineLeft = Line("LineLeft", LineAnime.DIR2.DIR_LR);
        game.prefabLineRight = Line("LineRight", LineAnime.DIR2.DIR_LR);
        game.prefabLineUp = Line("LineUp", LineAnime.DIR2.DIR_UD);
        game.prefabLineDown = Line("LineDown", LineAnime.DIR2.DIR_UD);
    }

    static GameObject Line(string name, LineAnime.DIR2 dir)
    {
        GameObject line = Engine.Prefab(name);
        line.AddComponent<Image>().sprite = Art("line");
        line.AddComponent<LineAnime>().dir = dir;
        return line;
    }
}
