/*
 * Drives the puzzle board end to end through the scripted host. Each test opens a scene with
 * Play.Board or Play.Begin, giving PlayerPrefs key and value pairs, and feeds swipes and taps
 * through Play.Do, Program and Input. Time is advanced with Engine.Frame. The tests then check
 * GameController's path of cells (tbl), its line objects (tblLine), panel positions and flags, the
 * saved counters, and the printed log of sound, ad and leaderboard calls. Play.Do returns the text
 * printed by its own steps, and Play.Printed returns the whole log, which tests count or search.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BoardTests
{
    /// <summary>
    /// Local position, the value every test compares with what GameController.CalcPostion gives for
    /// a cell.
    /// </summary>
    static Vector3 At(GameObject g) => g.transform.localPosition;
    /// <summary>
    /// Gives a panel's hint number only while its Text is enabled, and null while it is hidden. It
    /// reads PanelColor without a check, so it is meant only for panels that have one.
    /// </summary>
    static string Hint(GameObject panel) => panel.GetComponent<PanelColor>().textHint.GetComponent<Text>() is Text t && t.enabled ? t.text : null;

    /// <summary>Pointer steps of 5 ms each, so that a gesture can come while the player still moves.</summary>
    static void Gesture(params Action[] steps)
    {
        foreach (Action step in steps)
        {
            step();
            // Only 5 ms pass between press, move and release, so the second of two swipes arrives
            // while the first step's movement is still running.
            Engine.Frame(0.005f);
        }
    }

    [Fact]
    public void BoardIsLaidOutFromTheStageMap()
    {
        GameController game = Play.Board("tutorial", 3, ("CLEAR_TUTORIAL_MAX", 2));
        Assert.Equal(5, game.panelCount);
        Assert.All(game.tblPanel, p => Assert.Equal(game.CalcPostion(p.GetComponent<PanelAnime>().cell), At(p)));
        Assert.Equal((0, 2), (game.goalPos.x, game.goalPos.y));
        Assert.Equal(game.CalcPostion(game.initPos), At(game.player));
        // Four of the five panels carry a PanelColor, and their labels hold 1, 2, 3 and one empty
        // text. They are sorted so panel order does not matter.
        Assert.Equal(new[] { "", "1", "2", "3" }, game.tblPanel.Where(p => p.GetComponent<PanelColor>()).Select(p => p.GetComponent<PanelColor>().textHint.GetComponent<Text>().text).OrderBy(t => t));
        // Every hint starts hidden, and the conditional keeps Hint away from the panel with no
        // PanelColor.
        Assert.All(game.tblPanel, p => Assert.Null(p.GetComponent<PanelColor>() ? Hint(p) : null));
        // With no HINT_COUNT saved, the counter label reads 10.
        Assert.Equal(("3", "10"), (Play.Get<Text>("StageNum").text, Play.Get<Text>("HintCount").text));
        Assert.Matches("play bgm_game_00[1-5] \\(loop\\)", Play.Printed());
    }

    [Fact]
    public void SwipeDrawsOverGapsToTheNextFreePanelInTheStartPanelsColour()
    {
        GameController game = Play.Board("tutorial", 3, ("CLEAR_TUTORIAL_MAX", 2));
        string printed = Play.Do("swipe right");
        Assert.Equal((2, 0), (game.tbl.Last().x, game.tbl.Last().y));
        Assert.Equal(game.CalcPostion(game.tbl.Last()), At(game.player));
        GameObject line = Assert.Single(game.tblLine);
        Assert.Equal(game.tblPanel.First(p => p.GetComponent<PanelAnime>().cell == game.initPos).GetComponent<Image>().color, line.GetComponent<Image>().color);
        Assert.Equal(200f, ((RectTransform)line.transform).sizeDelta.x);
        Assert.Contains("effect se_line_1", printed);
    }

    [Fact]
    public void GoalWaitsUntilLastAndAStepWaitsForThePlayerAndAnEmptySwipeBouncesWhatIsReachable()
    {
        GameController game = Play.Board("tutorial", 2, ("CLEAR_TUTORIAL_MAX", 1));
        Play.Do("swipe down");
        // The swipe down adds no cell, so the path still holds just its start.
        Assert.Single(game.tbl);

        Program.Swipe("up");
        // No frame has run since the swipe up, which reaches no panel. Instead the two start
        // neighbours, (1, 0) and (0, 1), are caught bouncing from the start.
        PanelAnime[] bouncing = game.tblPanel.Select(p => p.GetComponent<PanelAnime>()).Where(p => p.animeFlag).ToArray();
        Assert.Equal(new[] { (1, 0), (0, 1) }, bouncing.Select(p => (p.cell.x, p.cell.y)).OrderByDescending(c => c.Item1));
        float largest = 0;
        // Sixty frames of 1/60 s cover one second, and the scale is read before each frame. The
        // peak must be 1.2, and the bounce must end at exactly 1 with animeFlag cleared.
        for (int i = 0; i < 60; i++, Engine.Frame(1 / 60f)) largest = Math.Max(largest, bouncing[0].transform.localScale.x);
        Assert.Equal((1.2f, 1f, false), (largest, bouncing[0].transform.localScale.x, bouncing[0].animeFlag));

        var centre = new Vector3(540, 960);
        // Sends a right swipe, then a down swipe (y falls by 50), 5 ms apart. Only the first adds
        // a cell. After a one-second wait, the same down swipe goes through.
        Gesture(() => Input.Press(centre), () => Input.Move(centre + new Vector3(50, 0)), Input.Release,
            () => Input.Press(centre), () => Input.Move(centre + new Vector3(0, -50)), Input.Release);
        Assert.Equal(2, game.tbl.Count);
        Play.Do("wait 1", "swipe down");
        Assert.Equal(3, game.tbl.Count);
    }

    [Fact]
    public void AStuckLinePulsesRetryAndRetryStartsOver()
    {
        GameController game = Play.Board("easy4", 1);
        Play.Do("swipe right", "swipe down", "swipe right", "swipe up");
        Assert.False(game.buttonRetry.GetComponent<ButtonRetryAnime>().animeFlag);
        Play.Do("swipe up");
        // On easy4 only the fifth swipe, up again, starts the retry pulse.
        Assert.True(game.buttonRetry.GetComponent<ButtonRetryAnime>().animeFlag);
        Assert.NotEqual(1f, game.buttonRetry.transform.localScale.x);

        // Retry cuts the path back to its start, removes every line from both tblLine and
        // parentLine, returns the player, and stops the pulse at scale 1. Swipes work again
        // afterward.
        Play.Do("tap RETRY");
        Assert.Single(game.tbl);
        Assert.Empty(game.tblLine);
        Assert.Equal(0, game.parentLine.transform.childCount);
        Assert.Equal(game.CalcPostion(game.initPos), At(game.player));
        Assert.False(game.buttonRetry.GetComponent<ButtonRetryAnime>().animeFlag);
        Assert.Equal(1f, game.buttonRetry.transform.localScale.x);
        Play.Do("swipe right");
        Assert.Equal(2, game.tbl.Count);
    }

    [Fact]
    public void SwipingBackOrUndoTakesOneStepBackButNeverPastTheStart()
    {
        GameController game = Play.Board("easy1", 1);
        // UNDO with only the start in the path changes nothing.
        Play.Do("tap UNDO");
        Assert.Single(game.tbl);
        Play.Do("swipe right", "swipe right");
        // Swiping back the way the path came plays se_line_pul and drops the last cell and its
        // line. A later UNDO steps back to the start.
        Assert.Contains("effect se_line_pul", Play.Do("swipe left"));
        Assert.Equal((2, 1), (game.tbl.Count, game.tblLine.Count));
        Assert.Equal(game.CalcPostion(game.tbl[1]), At(game.player));
        Play.Do("tap UNDO");
        Assert.Equal((1, 0), (game.tbl.Count, game.parentLine.transform.childCount));
        Assert.Equal(game.CalcPostion(game.initPos), At(game.player));
        Play.Do("swipe down");
        Assert.Equal(2, game.tbl.Count);
    }

    [Fact]
    public void HintSpendsOneAndShowsNumbersUpToTheHintsUsedWithinItsLimits()
    {
        GameController game = Play.Board("tutorial", 3, ("CLEAR_TUTORIAL_MAX", 2));
        // One HINT tap takes the saved count from 10 to 9 and reveals only the panel numbered 1.
        Play.Do("tap HINT");
        Assert.Equal((9, "9"), (PlayerPrefs.GetInt("HINT_COUNT"), Play.Get<Text>("HintCount").text));
        Assert.Equal(new[] { "1" }, game.tblPanel.Where(p => p.GetComponent<PanelColor>()).Select(Hint).Where(h => h != null));
        Play.Do("tap HINT", "tap HINT", "tap HINT");
        // There are four taps in all. hintCount stops at 3, the highest number on the board, while
        // the saved count goes 10, 9, 8, 7, so the fourth tap spends nothing.
        Assert.Equal((3, 7), (game.hintCount, PlayerPrefs.GetInt("HINT_COUNT")));

        game = Play.Board("tutorial", 3, ("CLEAR_TUTORIAL_MAX", 2), ("FIRST_START", 1), ("HINT_COUNT", 0));
        Play.Do("tap HINT");
        // With zero hints saved, a tap changes neither count nor the label.
        Assert.Equal((0, 0, "0"), (game.hintCount, PlayerPrefs.GetInt("HINT_COUNT"), Play.Get<Text>("HintCount").text));

        Play.Begin("TitleScene", true, ("CLEAR_TUTORIAL_MAX", 2));
        Play.Buy(Purchaser.kProductIDEternalHint);
        game = Play.ToBoard("tutorial", 3);
        // Once the eternal-hint product is bought, the label reads 99, and a tap shows a hint
        // while the saved count stays at 10.
        Assert.Equal("99", Play.Get<Text>("HintCount").text);
        Play.Do("tap HINT");
        Assert.Equal((1, 10), (game.hintCount, PlayerPrefs.GetInt("HINT_COUNT")));
    }

    [Fact]
    public void BackLoadsTheStageListOnceAndIsIgnoredAfterTheClear()
    {
        Play.Board("tutorial", 1);
        // Two BACK taps come with no frame between them. Only one se_enter_001 is added to the
        // three already in the log, and the stage list loads.
        Program.Tap("BACK");
        Program.Tap("BACK");
        Play.Do("wait 1");
        Assert.Contains("stop bgm_game", Play.Printed());
        Assert.Equal("StageScene", Play.Scene);
        Assert.Equal(1, Play.Count(Play.Printed(), "effect se_enter_001") - 3);

        Play.Board("tutorial", 1);
        // Two swipes right clear tutorial stage 1, and BACK after that leaves the game scene in
        // place.
        Play.Do("swipe right", "swipe right", "tap BACK");
        Assert.Equal("GameScene", Play.Scene);
    }

    [Fact]
    public void FirstClearCountsAndReportsAndTheResultFadesIn()
    {
        GameController game = Play.Board("tutorial", 1);
        Play.Do("swipe right");
        Program.Swipe("right");
        // The clearing swipe is followed by 0.2 s, so the board has stopped and the Clear image is
        // partway through its fade-in.
        Play.Do("wait 0.2");
        string printed = Play.Printed();
        Assert.False(game.gameFlag);
        Assert.InRange(Play.Get<Image>("Clear").color.a, 0.01f, 0.99f);
        Assert.Equal(new[] { 1, 1, 1, 4 }, new[] { "CLEAR_TOTAL", "CLEAR_TUTORIAL_0001", "CLEAR_TUTORIAL_MAX", "CLEAR_MOVIE_COUNT" }.Select(k => PlayerPrefs.GetInt(k)));
        Assert.Contains("[leaderboard] reported 1 to stages_cleared", printed);
        Assert.Contains("[i-mobile] show full-screen spot fullscreen", printed);
        Assert.Contains("[sound] play bgm_result", printed);
        Assert.Contains("[sound] effect se_result", printed);
        Play.Do("wait 1");
        // One second later Clear is opaque, and ResultBack rests at a quarter alpha.
        Assert.Equal((1f, 0.25f), (Play.Get<Image>("Clear").color.a, Play.Get<Image>("ResultBack").color.a));
    }

    [Fact]
    public void ReplayedClearKeepsTotalAndMaxAndRemovedAdsStayHidden()
    {
        Play.Begin("TitleScene", true, ("CLEAR_TUTORIAL_MAX", 3), ("CLEAR_TUTORIAL_0001", 1), ("CLEAR_TOTAL", 3));
        Play.Buy(Purchaser.kProductIDHiddenAd);
        Play.ToBoard("tutorial", 1);
        string printed = Play.Do("swipe right", "swipe right");
        // Replaying an already cleared stage leaves total and maximum at 3, reports nothing and
        // shows no full-screen ad, yet the result still opens.
        Assert.Equal(new[] { 3, 3, 4 }, new[] { "CLEAR_TOTAL", "CLEAR_TUTORIAL_MAX", "CLEAR_MOVIE_COUNT" }.Select(k => PlayerPrefs.GetInt(k)));
        Assert.DoesNotContain("[leaderboard]", printed);
        Assert.DoesNotContain("full-screen spot", printed);
        Assert.NotNull(Play.Find("Result"));
    }

    [Fact]
    public void AFinishedMovieShowsTheHintPanelOnTheBoard()
    {
        Play.Begin();
        Play.Do("tap IAP", "tap IAP_MOVIE", "tap SETTING_CLOSE", "tap START", "tap tutorial", "tap Stage1");
        // After the movie is picked from the IAP menu, the next board shows HintPanel and hintFlag
        // is back to false.
        Assert.NotNull(Play.Find("HintPanel"));
        Assert.False(DataManager.Instance.hintFlag);
    }
}
