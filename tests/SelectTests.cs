/*
 * Checks the mode and stage lists by seeding clear counts through Play.Begin and reading the
 * resulting UI: each mode's title, count, check mark and stars, which stage buttons are unlocked,
 * numbered or absent, and where taps and drags lead.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SelectTests
{
    /// <summary>
    /// Looks up a direct child of the named mode entry by name; First throws if no child matches,
    /// so a renamed part fails the test at this lookup.
    /// </summary>
    static Transform Part(string mode, string name) => Play.Find(mode).transform.Cast<Transform>().First(t => t.gameObject.name == name);
    static bool Shown(string mode, string name) => Part(mode, name).gameObject.activeInHierarchy;

    [Fact]
    public void ModeListShowsProgressAndDifficultyAndLoadsTheStageList()
    {
        Play.Begin("ModeScene", true, ("CLEAR_TUTORIAL_MAX", 3), ("CLEAR_EASY2_MAX", 0));
        Assert.Equal("tutorial", Part("tutorial", "Title").GetComponent<Text>().text);
        Assert.False(Part("tutorial", "Number").GetComponent<Text>().enabled);
        Assert.True(Shown("tutorial", "Check"));
        Assert.Equal("0/1", Part("easy2", "Number").GetComponent<Text>().text);
        Assert.False(Shown("easy2", "Check"));
        Assert.Equal(new[] { false, true, false }, new[] { "Star1", "Star2", "Star3" }.Select(s => Shown("tutorial", s)));
        Assert.Equal(new[] { true, true, false }, new[] { "Star1", "Star2", "Star3" }.Select(s => Shown("normal1", s)));
        Assert.Equal(new[] { true, true, true }, new[] { "Star1", "Star2", "Star3" }.Select(s => Shown("hard4", s)));

        Play.Do("tap easy2");
        Assert.Equal("StageScene", Play.Scene);
        Assert.Equal(("easy2", 1), (DataManager.Instance.strMode, DataManager.Instance.stageMax));
        Play.Do("tap BACK", "tap BACK");
        Assert.Equal("TitleScene", Play.Scene);
    }

    [Fact]
    public void StageListOpensClearedStagesAndTheNextAndHidesThosePastTheMode()
    {
        Play.Begin("ModeScene", true, ("CLEAR_TUTORIAL_MAX", 1));
        Play.Do("tap tutorial", "tap Stage3");
        Assert.Equal("StageScene", Play.Scene);
        // With one tutorial stage cleared, stages 1 and 2 use the mode's sprites and stage 3 shows
        // the lock; ButtonNumber values run from zero while the button names start at one.
        Assert.Equal(new[] { "tutorial_1", "tutorial_2", "lock" }, new[] { 1, 2, 3 }.Select(n => Play.Get<Image>("Stage" + n).sprite.name));
        Assert.False(Play.Get<Button>("Stage3").interactable);
        Assert.Equal(new[] { 0, 1, 2 }, new[] { 1, 2, 3 }.Select(n => Play.Get<ButtonNumber>("Stage" + n).number));
        // Enumerable.Range(4, 15) covers Stage4 through Stage18, none of which may exist for this
        // mode, and no second page is built.
        Assert.All(Enumerable.Range(4, 15), n => Assert.Null(Play.Find("Stage" + n)));
        Assert.Null(Play.Find("Page2"));

        Play.Do("tap Stage2");
        Assert.Equal("GameScene", Play.Scene);
        Assert.Equal("2", Play.Get<Text>("StageNum").text);
    }

    [Fact]
    public void BackLoadsModesAndNextOpensTheHighestUnlockedStageOrWrapsToTheFirst()
    {
        Play.Begin("ModeScene", true, ("CLEAR_TUTORIAL_MAX", 1));
        Play.Do("tap tutorial", "tap NEXT");
        Assert.Equal("2", Play.Get<Text>("StageNum").text);

        // With all three tutorial stages cleared, NEXT has no higher stage to open and wraps back
        // to stage 1.
        Play.Begin("ModeScene", true, ("CLEAR_TUTORIAL_MAX", 3));
        Play.Do("tap tutorial", "tap NEXT");
        Assert.Equal("1", Play.Get<Text>("StageNum").text);

        Play.Begin("ModeScene");
        Play.Do("tap easy1", "tap BACK");
        Assert.Equal("ModeScene", Play.Scene);
    }

    [Fact]
    public void ADragAcrossAPageMovesThePagesAndADragAlongItMovesThePageAlone()
    {
        Play.Begin("ModeScene");
        // A mostly sideways drag moves the Pages container by its x and leaves List1's y alone;
        // the following mostly vertical drag moves only List1, by its y.
        Play.Do("tap tutorial", "drag Stage1 -300 10");
        Assert.Equal((-300f, 0f), (Play.Find("Pages").transform.localPosition.x, Play.Find("List1").transform.localPosition.y));
        Play.Do("drag Stage1 5 200");
        Assert.Equal((-300f, 200f), (Play.Find("Pages").transform.localPosition.x, Play.Find("List1").transform.localPosition.y));
        Assert.Equal(0f, Play.Find("List1").transform.localPosition.x);
    }
}
