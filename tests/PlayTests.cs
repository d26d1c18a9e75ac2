/*
 * Drives the program as a player from the title through cleared boards, checking the scene, the
 * result panel and the highest cleared stage saved in PlayerPrefs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests
{
    [Fact]
    public void TitleToResultPanel()
    {
        Play.Begin();
        Play.Do("tap START", "tap tutorial", "tap Stage1", "swipe right", "swipe right");
        Assert.Equal("GameScene", Play.Scene);
        Assert.True(Play.Find("Result").activeInHierarchy);
        Assert.Equal(1, PlayerPrefs.GetInt("CLEAR_TUTORIAL_MAX"));
    }

    [Fact]
    public void EveryShippedMapIsSolvedAlongItsNumbers()
    {
        foreach (string mode in Scenes.modes)
        {
            Play.Begin();
            Play.Do("tap START", "tap " + mode, "tap Stage1");
            for (int stage = 1; stage <= Scenes.StageCount(mode); stage++)
            {
                // Solution gives one swipe per step from each numbered cell to the next higher
                // one, so replaying it walks the map's numbering in order.
                Play.Do(Play.Solution(mode, stage));
                Assert.True(Play.Find("Result") != null, mode + " " + stage);
                Play.Do("tap NEXT");
            }
            Assert.Equal("ModeScene", Play.Scene);
            Assert.Equal(Scenes.StageCount(mode), PlayerPrefs.GetInt("CLEAR_" + mode.ToUpper() + "_MAX"));
        }
    }
}
