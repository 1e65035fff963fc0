/*
 * Drives EndingScene with a seeded play count and crystal total through its staff roll and results
 * panel, then checks that space does nothing while the panel animates and later returns to
 * TitleScene.
 */
using Xunit;

public class EndingTest
{
    [Fact]
    public void EndingRollsTheStaffShowsResultsAndSpaceReturnsToTheTitle()
    {
        Play.Start("EndingScene", ("GamePlayCount", 3), ("TotalCristal", 450));
        Play.Do("wait 1");
        Assert.Contains("StaffText: スタッフロール", Play.Screen);

        Play.Until(() => Play.Shows("PlayCount: ちょうせん回数: 3回"));
        Assert.Contains("Cristal: 持ち帰ったクリスタル: 450個", Play.Screen);
        Assert.Contains("StaffText: あそんでくれて ありがとう！", Play.Screen);

        // 結果パネルのアニメーション中は受け付けない
        Play.Do("space", "wait 40");
        Assert.Equal("EndingScene", Play.Scene);

        // After 30 more frames the panel has finished, so space now leaves the scene.
        Play.Do("wait 30", "space");
        Play.Until(() => Play.Scene == "TitleScene");
    }
}
