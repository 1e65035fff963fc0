/*
 * Walks a player with no seeded prefs through the tutorial: the intro talk in MenuScene, the run
 * with paged control hints, the upgrade lesson, and the return to the normal menu with ChutrialEnd
 * set.
 */
using UnityEngine;
using Xunit;

public class TutorialTest
{
    [Fact]
    public void FreshPlayerGoesThroughTheTutorialToTheNormalMenu()
    {
        Play.Start("MenuScene");
        Play.Until(() => Play.Shows("MainText: チュウニペンギン\\nやあ"));
        Assert.Contains("[audio] play dounyu", Play.Log);
        // The menu records stay hidden while the event talk runs.
        Assert.DoesNotContain("HaveNow", Play.Screen);

        // 会話の後、操作説明つきのランへ
        Play.Until(() => Play.Shows("ショウニペンギン\\nいってらっしゃい"), "space");
        Play.Until(() => Play.Scene == "SampleScene");
        Play.Until(() => Play.Shows("NowPage: 1"));
        // RunningOK stays false while the pages show and becomes true once the last page is
        // passed.
        Assert.False(PublicManager.RunningOK);
        // 操作説明の間、キーはページだけを送り、プレイヤーは動かない
        var player = Play.Find<RunActionController>("Player");
        Vector3 stood = player.transform.position;
        Play.Do("right 20", "space");
        Assert.Contains("NowPage: 2", Play.Screen);
        Assert.Equal(stood, player.transform.position);
        Assert.True(player.isGround);
        Play.Until(() => !Play.Shows("NowPage"), "space");
        Assert.True(PublicManager.RunningOK);
        Play.Until(() => Play.Scene == "MenuScene", "left");

        // グレードアップの説明：ボタンを押させる
        Play.Until(() => Play.Shows("体力アップのボタンを押してみて"), "space");
        // The upgrade lesson enables the button before the click, and the bought level then reads
        // Lv.1.
        Assert.True(EventSceneController.Instance.GradeUpButtonClickOK());
        Play.Do("click GradeUpButton", "wait 1");
        Assert.Contains("Level: 体力 Lv.1", Play.Screen);
        Assert.Contains("体力が上がったね", Play.Screen);

        // Finishing the talk sets ChutrialEnd; after that the records appear, and the play count
        // is 1 from the single run.
        Play.Until(() => PlayerPrefs.GetInt("ChutrialEnd") == 1, "space");
        Play.Until(() => Play.Shows("HaveNow"));
        Assert.False(EventSceneController.Instance.CheckEventScene());
        Assert.DoesNotContain("MainText", Play.Screen);
        Assert.Equal(1, PlayerPrefs.GetInt("GamePlayCount"));
    }
}
