/*
 * Checks the smaller scene scripts: the help scene, fades between scenes, scaling and press
 * animations, sprites fitted to the camera, ad spots, the sound icon, and the editor and debug
 * helpers. Each test opens a scene with Play.Begin (or Play.Board for the game scene) and adds
 * objects where it needs them. It steps time through Frames, then reads transforms, colours, saved
 * values and the printed log.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class MiscTests
{
    /// <summary>
    /// Runs round(seconds × 60) frames of 1/60 s each and calls each after every frame. For
    /// example, 0.2 gives 12 frames, 1/60 gives one, and 4 gives 240.
    /// </summary>
    static void Frames(float seconds, Action each = null)
    {
        for (int i = 0; i < Math.Round(seconds * 60); i++)
        {
            Engine.Frame(1 / 60f);
            each?.Invoke();
        }
    }

    [Fact]
    public void HelpPlaysTheTitleMusicAndOneTapReturnsToTheTitle()
    {
        Play.Begin("HelpScene");
        Assert.Contains("[sound] play bgm_title", Play.Printed());
        // Two taps anywhere, with no frame between them, give one se_enter_001 and a single return
        // to the title.
        Program.Tap(null);
        Program.Tap(null);
        Play.Do("wait 1");
        Assert.Equal("TitleScene", Play.Scene);
        Assert.Equal(1, Play.Count(Play.Printed(), "effect se_enter_001"));
    }

    [Fact]
    public void EverySceneOpensByClearingTheFadeAndClosesItBeforeTheNextLoads()
    {
        foreach (string scene in new[] { "TitleScene", "ModeScene", "StageScene", "HelpScene", "GameScene" })
        {
            // The game scene needs a stage, so it is opened as tutorial stage 1.
            if (scene == "GameScene") Play.Board("tutorial", 1);
            else Play.Begin(scene);
            var fade = Play.Get<FadeController>("Fade");
            Assert.True(fade.IsFadeOut() && fade.GetComponent<SpriteRenderer>().color.a <= 0, scene);
            fade.SceneChange(FadeController.SCENE.HELP);
            // Twelve frames into the change, the old scene is still loaded and the fade is partly
            // dark. Twelve frames later the help scene has loaded.
            Frames(0.2f);
            Assert.Equal(scene, Play.Scene);
            Assert.InRange(fade.GetComponent<SpriteRenderer>().color.a, 0.3f, 0.99f);
            Frames(0.2f);
            Assert.Equal("HelpScene", Play.Scene);
        }
    }

    [Fact]
    public void LogoSwingsEnlargeSpriteGrowsAndButtonsPressIn()
    {
        Play.Begin();
        Transform logo = Play.Find("Logo").transform;
        float low = 2, high = 0;
        // Over 240 frames the logo's scale swings between 1 − 0.075 and 1 + 0.075.
        Frames(4, () => { low = Math.Min(low, logo.localScale.x); high = Math.Max(high, logo.localScale.x); });
        Assert.Equal((0.925f, 1.075f), (low, high));

        var grow = new GameObject("Grow").AddComponent<EnlargeSprite>();
        Frames(1 / 60f);
        // One frame in, a new EnlargeSprite has only begun growing from near zero. After 0.5 s
        // more it reaches its target, 1 by default or initScale when set, and raises scaleFlag.
        Assert.InRange(grow.transform.localScale.x, 0.01f, 0.1f);
        Frames(0.5f);
        Assert.Equal((1f, true), (grow.transform.localScale.x, grow.scaleFlag));
        grow = new GameObject("Grow").AddComponent<EnlargeSprite>();
        grow.initScale = new Vector3(2, 2, 2);
        Frames(1);
        Assert.Equal((2f, true), (grow.transform.localScale.x, grow.scaleFlag));

        var press = Play.Get<EventTrigger>("START");
        // Press and release run through the EventTrigger's PointerDown and PointerUp entries. Each
        // time, 0.3 s later, the button rests at 0.8 and then back at 1.
        press.OnPointerDown(new PointerEventData());
        Frames(0.3f);
        Assert.Equal(0.8f, press.transform.localScale.x);
        press.OnPointerUp(new PointerEventData());
        Frames(0.3f);
        Assert.Equal(1f, press.transform.localScale.x);
    }

    [Fact]
    public void AutoScalingFitsASpriteToTheCameraViewForEachType()
    {
        Play.Begin();
        Camera.main.transform.position = new Vector3(1, 2, -10);
        // The view is 5.625 by 10; the sprite, 2.5 by 5, fills it at 2.25 across and 2 up.
        float[][] scales = { new[] { 3f, 3f }, new[] { 2.25f, 2f }, new[] { 2.25f, 2.25f }, new[] { 2f, 2f }, new[] { 2.25f, 1f }, new[] { 1f, 2f }, new[] { 2f, 2f }, new[] { 2.25f, 2.25f } };
        // Each index is a scale type. Type 0 leaves scale and position alone. Type 1 stretches to
        // 2.25 by 2. Types 2 and 7 use the width ratio on both axes, and types 3 and 6 use the
        // height ratio. Types 4 and 5 fit one axis and reset the other to 1. Every type but 0
        // moves the sprite to the camera's (1, 2), and AutoScaling and AutoScalingUI must agree.
        for (int type = 0; type < scales.Length; type++)
        {
            var sprite = new GameObject("Back");
            var sprite2 = new GameObject("BackUI");
            foreach (GameObject g in new[] { sprite, sprite2 })
            {
                g.transform.localScale = new Vector3(3, 3, 1);
                g.transform.position = new Vector3(7, 7, 0);
                g.AddComponent<SpriteRenderer>().sprite = new Sprite("back", 2.5f, 5f);
            }
            sprite.AddComponent<AutoScaling>().type = (AutoScaling.SCALE_TYPE)type;
            sprite2.AddComponent<AutoScalingUI>().type = (AutoScalingUI.SCALE_TYPE)type;
            Frames(1 / 60f);
            foreach (Transform t in new[] { sprite.transform, sprite2.transform })
            {
                // Compared to three decimal places, since the ratios come from float division.
                Assert.Equal(scales[type][0], t.localScale.x, 3);
                Assert.Equal(scales[type][1], t.localScale.y, 3);
                Assert.Equal(type == 0 ? (7f, 7f) : (1f, 2f), (t.position.x, t.position.y));
            }
        }
    }

    [Fact]
    public void AdSpotsReachTheSdkUntilAdsAreRemovedAndMaioIsUnhookedWithItsScene()
    {
        Play.Begin();
        Assert.Contains("[maio] started maio_media", Play.Printed());
        var ads = GameObject.FindGameObjectWithTag("ImobileShow").GetComponent<ImobileShow>();
        ads.ShowRectangle(new Vector2(-1, 1));
        ads.HideRectangle();
        ads.ShowInterStital();
        ads.ShowFullScreen();
        string shown = Play.Printed();
        // The rectangle at (-1, 1) is reported as Bottom Left with a view number, and hiding
        // prints that same view as not visible.
        string view = System.Text.RegularExpressions.Regex.Match(shown, "show Rectangle spot rectangle at Bottom Left as view (\\d+)").Groups[1].Value;
        Assert.Contains("[i-mobile] view " + view + " visible False", shown);
        Assert.Contains("[i-mobile] show full-screen spot interstitial", shown);
        Assert.Contains("[i-mobile] show full-screen spot fullscreen", shown);

        Play.Buy(Purchaser.kProductIDHiddenAd);
        // Only output after this point is checked, so none of the three spots may print a show
        // once ads are removed.
        int before = Play.Printed().Length;
        ads.ShowRectangle(Vector2.zero);
        ads.ShowInterStital();
        ads.ShowFullScreen();
        Assert.DoesNotContain("show", Play.Printed().Substring(before));

        Play.Do("tap START");
        Maio.Show();
        // After START leaves the title scene, Maio.Show changes neither the movie count, still 3,
        // nor hintFlag.
        Assert.Equal((3, false), (PlayerPrefs.GetInt("CLEAR_MOVIE_COUNT"), DataManager.Instance.hintFlag));
    }

    [Fact]
    public void SoundIconShowsTheMusicFlag()
    {
        Play.Begin();
        foreach (bool on in new[] { true, false })
        {
            DataManager.Instance.bgmFlag = on;
            var icon = new GameObject("Sound");
            icon.AddComponent<Image>();
            icon.AddComponent<ChangeSprites>().sprites = new[] { new Sprite("sound_on"), new Sprite("sound_off") };
            icon.AddComponent<SoundFlagCheck>();
            Frames(1 / 60f);
            // One frame after SoundFlagCheck is added, the icon shows sprite 0 while bgmFlag is on
            // and sprite 1 while it is off.
            Assert.Equal(on ? "sound_on" : "sound_off", icon.GetComponent<Image>().sprite.name);
        }
    }

    [Fact]
    public void EditorLogsItsBorderedGridAndDebugTextFillsEachSlot()
    {
        Play.Begin();
        new GameObject("Edit").AddComponent<EditController>();
        var debug = new GameObject("Debug").AddComponent<DebugText>();
        debug.prefabDebugText = Engine.Prefab("DebugLine");
        debug.parentCanvas = Play.Find("Canvas");
        debug.debugText = new GameObject[3];
        Frames(1 / 60f);
        // EditController logs a 5 by 5 grid, with a border of 1s around 0s.
        Assert.Contains("1,1,1,1,1\n1,0,0,0,1\n1,0,0,0,1\n1,0,0,0,1\n1,1,1,1,1", Play.Printed());
        // Distinct ensures that each of the three slots holds its own active clone of the
        // DebugLine prefab.
        Assert.Equal(3, debug.debugText.Distinct().Count(g => g != null && g.name == "DebugLine(Clone)" && g.activeInHierarchy));
    }
}
