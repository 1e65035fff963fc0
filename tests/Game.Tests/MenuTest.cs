/*
 * Starts MenuScene with seeded PlayerPrefs and checks what the menu derives from them on entry:
 * crystal totals, the best distance and crystal records, the new-record badge and the crystal box
 * display. It also checks the upgrade purchase and the restart paths, driven by keys or a click.
 */
using UnityEngine;
using Xunit;

public class MenuTest
{
    /// <summary>
    /// Runs one frame after seeding so the scene's start-up logic has read the prefs before any
    /// assertion.
    /// </summary>
    static void Menu(params (string, int)[] prefs)
    {
        Play.Start("MenuScene", prefs);
        Play.Do("wait 1");
    }

    [Fact]
    public void MenuShowsRecordsBuysAnUpgradeRefusesTheNextAndRestartsTheRun()
    {
        Menu(("ChutrialEnd", 1), ("TotalCristal", 100), ("NowCristal", 30), ("HiScore", 20),
            ("HiRunDist", 50), ("NowRunDist", 60), ("PenguinHPLevel", 1), ("HPLevelUpCost", 50));
        var screen = Play.Screen;
        // TotalCristal 100 plus the run's NowCristal 30 gives 130, the best of 20 is raised to
        // this run's 30, and distance 60 beats 50.
        Assert.Contains("HaveNow: 持ってるクリスタル: 130個", screen);
        Assert.Contains("AgoScore: さっき集めたクリスタル: 30個", screen);
        Assert.Contains("HiScore: 一番多く集めたクリスタル: 30個", screen);
        Assert.Contains("HiScoreRun: さいこうきょり: 60Ｍ", screen);
        Assert.Contains("[audio] play Menu", Play.Log);

        // Up then space buys a level: 130 minus the cost of 50 leaves 80, level 1 becomes 2, and
        // the cost shown rises to 90.
        Play.Do("up", "space");
        Assert.Contains("Level: 体力 Lv.2", Play.Screen);
        Assert.Contains("Cost: 90", Play.Screen);
        Assert.Contains("HaveNow: 持ってるクリスタル: 80個", Play.Screen);
        Assert.Contains("[audio] play tairyokuup", Play.Log);
        Assert.NotNull(GameObject.Find("powerup(Clone)"));
        Assert.NotNull(GameObject.Find("UpgradeArrow"));

        // The next level costs 90 but only 80 is held, so the purchase is refused and the saved
        // total stays 80.
        Play.Do("space");
        Assert.Contains("[audio] play cancel", Play.Log);
        Assert.Equal(80, PlayerPrefs.GetInt("TotalCristal"));

        Play.Do("down", "space");
        Play.Until(() => Play.Scene == "SampleScene");
        Assert.Equal(1, PlayerPrefs.GetInt("GamePlayCount"));
    }

    [Fact]
    public void RestartButtonStartsTheRun()
    {
        Menu(("ChutrialEnd", 1));
        Play.Do("click RestartButton");
        Play.Until(() => Play.Scene == "SampleScene");
        Assert.Equal(1, PlayerPrefs.GetInt("GamePlayCount"));
    }

    [Theory]
    [InlineData(50, 50, 1, 50, 0, true)]    // 同じ距離も記録、連続未更新数は 0 に
    [InlineData(50, 60, 0, 60, 0, false)]   // クリスタルなしではバッジなし
    [InlineData(50, 40, 1, 50, 3, false)]   // 記録なし：連続未更新数が増える
    public void BestDistanceAndNewRecordBadge(int best, int now, int cristal, int newBest, int nonUpdate, bool badge)
    {
        Menu(("ChutrialEnd", 1), ("HiRunDist", best), ("NowRunDist", now), ("NowCristal", cristal), ("DistNonUpdateCount", 2));

        // The count is seeded at 2, so a run that sets no record turns it into 3.
        Assert.Equal(newBest, PlayerPrefs.GetInt("HiRunDist"));
        Assert.Equal(nonUpdate, PlayerPrefs.GetInt("DistNonUpdateCount"));
        Assert.Equal(badge, GameObject.Find("NewRecord") != null);
    }

    [Fact]
    public void TyingTheBestCrystalCountKeepsHiScore()
    {
        Menu(("ChutrialEnd", 1), ("HiScore", 30), ("NowCristal", 30), ("TotalCristal", 5));
        Assert.Equal(30, PlayerPrefs.GetInt("HiScore"));
        // The tie leaves HiScore at 30, while the total still gains the run's 30: 5 plus 30 gives
        // 35.
        Assert.Equal(35, PlayerPrefs.GetInt("TotalCristal"));
    }

    [Theory]
    [InlineData(0, 1, 0)]       // 0〜50：最初の画像
    [InlineData(260, 2, 1)]     // 51〜100
    [InlineData(560, 3, 3)]     // 151 以上は満タン
    [InlineData(1750, 9, 2)]    // 101〜150、最後の3つより前は最初の画像
    [InlineData(3000, 9, 3)]    // 9 箱まで、1800 以上は満タン
    public void CrystalBoxesShowTheTotal(int total, int boxes, int lastSprite)
    {
        Menu(("ChutrialEnd", 1), ("TotalCristal", total));
        var view = GameObject.Find("CorrectCristal").transform;

        // Each box is one child SpriteRenderer, and the last child shows the partial fill for the
        // remainder.
        Assert.Equal(boxes, view.GetComponentsInChildren<SpriteRenderer>().Length);
        string Sprite(int i) => view.GetChild(i).GetComponent<SpriteRenderer>().sprite.name;
        Assert.Equal("box" + lastSprite, Sprite(boxes - 1));
        // The two boxes before the last must show box3 and every earlier one box0; with 2 boxes,
        // only index 0 is checked and it must be box3.
        for (int i = 0; i < boxes - 1; i++)
        {
            Assert.Equal(i >= boxes - 3 ? "box3" : "box0", Sprite(i));
        }
    }
}
