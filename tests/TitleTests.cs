/*
 * Starts the title scene through Play.Begin and checks what launch prints and saves, the START
 * fade, the settings toggles and their persistence across a restart, the shop and its restore,
 * sharing, ranking and the movie button. Output is compared as captured console text, so most
 * checks look for the tagged lines the program prints.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TitleTests
{
    /// <summary>
    /// Returns a panel's direct child by name; First throws if none matches.
    /// </summary>
    static GameObject Child(GameObject panel, string name) => panel.transform.Cast<Transform>().First(t => t.gameObject.name == name).gameObject;

    [Fact]
    public void LaunchCreatesSharedObjectsOnceAndWritesDefaultsOnlyOnFirstStart()
    {
        Play.Begin();
        // Printed holds everything since Begin swapped in a new writer, so it covers the whole
        // launch.
        string launch = Play.Printed();
        Assert.Contains("[sound] play bgm_title (loop)", launch);
        Assert.Contains("[i-mobile] register full-screen spot fullscreen", launch);
        Assert.Contains("[i-mobile] show Banner spot banner at Top Center", launch);
        Assert.True(Play.Get<SpriteRenderer>("Fade").color.a <= 0);
        Assert.Equal(new[] { 1, 1, 10, 3 }, new[] { "SE_FLAG", "BGM_FLAG", "HINT_COUNT", "CLEAR_MOVIE_COUNT" }.Select(k => PlayerPrefs.GetInt(k)));

        Play.Do("tap START", "tap BACK");
        Assert.Equal("TitleScene", Play.Scene);
        // Going to ModeScene and back must not duplicate the tagged shared objects or show the
        // banner a second time.
        foreach (string tag in new[] { "DataManager", "AudioManager", "ImobileShow" })
            Assert.Single(GameObject.FindGameObjectsWithTag(tag));
        Assert.Equal(1, Play.Count(Play.Printed(), "show Banner"));

        // A restart keeps the saved file and writes HINT_COUNT 4 before starting, so reading 4
        // shows launch did not overwrite it with the default 10.
        Play.Begin("TitleScene", false, ("HINT_COUNT", 4));
        Assert.Equal(4, DataManager.Instance.hintCount);
    }

    [Fact]
    public void StartLoadsModeSceneAndATapWhileTheFadeClosesIsIgnored()
    {
        Play.Begin();
        // Program.Tap runs without Do, so both taps land before any wait; the second hits while
        // the fade closes and must add no second enter sound.
        Program.Tap("START");
        Program.Tap("START");
        Assert.Equal("TitleScene", Play.Scene);
        Play.Do("wait 1");
        Assert.Equal("ModeScene", Play.Scene);
        Assert.Equal(1, Play.Count(Play.Printed(), "effect se_enter_001"));
    }

    [Fact]
    public void SettingOpensThePanelAndCloseHidesItAndTheShop()
    {
        Play.Begin();
        Play.Do("tap IAP", "tap SETTING");
        Assert.Equal("SETTING_BGM_on", Play.Get<Image>("SETTING_BGM").sprite.name);
        Assert.Equal("SETTING_SE_on", Play.Get<Image>("SETTING_SE").sprite.name);
        Play.Do("tap SETTING_CLOSE");
        Assert.Null(Play.Find("Setting"));
        Assert.Null(Play.Find("Shop"));
    }

    [Fact]
    public void MusicToggleStopsAndRestartsTheTitleTrackAndHoldsAfterARestart()
    {
        Play.Begin();
        string off = Play.Do("tap SETTING", "tap SETTING_BGM");
        Assert.Contains("[sound] stop bgm_title", off);
        Assert.Equal("SETTING_BGM_off", Play.Get<Image>("SETTING_BGM").sprite.name);
        Assert.Equal(0, PlayerPrefs.GetInt("BGM_FLAG"));
        Assert.False(AudioManager.Instance.IsPlayingBGM());
        Assert.Contains("[sound] play bgm_title", Play.Do("tap SETTING_BGM"));
        Play.Do("tap SETTING_BGM");

        Play.Begin("TitleScene", false);
        // Printed starts empty again after Begin, so this shows no title track was started at
        // launch with music saved as off.
        Assert.DoesNotContain("play bgm_title", Play.Printed());
        Play.Do("tap SETTING");
        Assert.Equal("SETTING_BGM_off", Play.Get<Image>("SETTING_BGM").sprite.name);
        Assert.DoesNotContain("[sound] play", Play.Do("tap START", "tap tutorial", "tap Stage1"));
    }

    [Fact]
    public void SoundToggleSilencesEffectsEverywhereUntilTurnedBackOn()
    {
        Play.Begin();
        Play.Do("tap SETTING", "tap SETTING_SE");
        Assert.Equal("SETTING_SE_off", Play.Get<Image>("SETTING_SE").sprite.name);
        Assert.Equal(0, PlayerPrefs.GetInt("SE_FLAG"));
        // The whole route from the title to a board and back is checked for any effect line.
        Assert.DoesNotContain("effect", Play.Do("tap SETTING_CLOSE", "tap START", "tap tutorial", "tap Stage1", "swipe right", "tap BACK", "tap BACK", "tap BACK"));
        Assert.Contains("effect se_enter_001", Play.Do("tap SETTING", "tap SETTING_SE", "tap SETTING_CLOSE"));
    }

    [Fact]
    public void ShopItemsOnlySoundAndRestoreSetsTheBoughtFlagsAndHidesTheirItems()
    {
        string[] items = { "IAP_1", "IAP_2", "IAP_3", "IAP_4", "IAP_5", "IAP_ETERNAL", "IAP_NOT_AD" };
        Play.Begin();
        Play.Do("tap SETTING");
        var restore = Child(Camera.main.GetComponent<TitleController>().settingObject, "SETTING_RESTORE").GetComponent<ButtonTitle>();
        // Restoring with nothing bought leaves both flags at 0, so their sum is 0.
        restore.ButtonTouch();
        Assert.Equal(0, PlayerPrefs.GetInt("ETERNAL_HINT_FLAG") + PlayerPrefs.GetInt("HIDDEN_AD_FLAG"));
        Play.Do("tap SETTING_CLOSE", "tap IAP");
        // Do returns only what the tap printed, so each item must print exactly the enter sound
        // and nothing else.
        Assert.All(items, name => Assert.Equal("[sound] effect se_enter_001\n", Play.Do("tap " + name)));

        Play.Begin();
        // The fresh Begin above cleared the store's bought list, so only these two product IDs are
        // restored.
        AppStore.bought.Add(Purchaser.kProductIDEternalHint);
        AppStore.bought.Add(Purchaser.kProductIDHiddenAd);
        Play.Do("tap SETTING");
        Child(Camera.main.GetComponent<TitleController>().settingObject, "SETTING_RESTORE").GetComponent<ButtonTitle>().ButtonTouch();
        Assert.Equal(1, PlayerPrefs.GetInt("ETERNAL_HINT_FLAG"));
        Assert.Equal(1, PlayerPrefs.GetInt("HIDDEN_AD_FLAG"));
        Assert.True(DataManager.Instance.eternalHintFlag && DataManager.Instance.hiddenAdFlag);
        Play.Do("tap SETTING_CLOSE", "tap IAP");
        Assert.NotNull(Play.Find("IAP_MOVIE"));
        Assert.All(items, name => Assert.Null(Play.Find(name)));
    }

    [Fact]
    public void ShareHandsOnTheAndroidText()
    {
        Play.Begin();
        Assert.Contains("[share] " + DataManager.Instance.snsTextAndroid, Play.Do("tap SNS"));
    }

    [Fact]
    public void RankingShowsTheScoresThatClearsReported()
    {
        Play.Begin();
        Play.Do("tap START", "tap tutorial", "tap Stage1", "swipe right", "swipe right", "tap STAGE_SELECT", "tap BACK", "tap BACK");
        Assert.Contains("stages_cleared: 1", Play.Do("tap RANKING"));
    }

    [Fact]
    public void MovieButtonPlaysAVideoOnlyAfterEnoughClears()
    {
        Play.Begin();
        // Watching at the starting count of three disables the button, zeroes the count and sets
        // the hint flag.
        Assert.Contains("[maio] playing a video", Play.Do("tap IAP", "tap IAP_MOVIE"));
        Assert.False(Play.Get<Button>("IAP_MOVIE").interactable);
        Assert.Equal(0, PlayerPrefs.GetInt("CLEAR_MOVIE_COUNT"));
        Assert.True(DataManager.Instance.hintFlag);
        PlayerPrefs.Save();

        // With a saved count of 2 the button starts disabled and no video plays.
        Play.Begin("TitleScene", false, ("CLEAR_MOVIE_COUNT", 2));
        Assert.DoesNotContain("[maio] playing", Play.Do("tap IAP", "tap IAP_MOVIE"));
        Assert.False(Play.Get<Button>("IAP_MOVIE").interactable);
    }
}
