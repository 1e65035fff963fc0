using UnityEngine;
using Xunit;

public class TutorialTest
{
    [Fact]
    public void FreshPlayerGoesThroughTheTutorialToTheNormalMenu()
    {
        Play.Start("MenuScene");
        Play.Until(() => Play.Shows("MainText: チュウニペンギン\\nやあ"));
        Play.Until(() => Play.Scene == "SampleScene", "space");
        Play.Until(() => Play.Shows("NowPage: 1"));
        Play.Until(() => !Play.Shows("NowPage"), "space");
        Play.Until(() => Play.Scene == "MenuScene", "left");
        Play.Until(() => Play.Shows("体力アップのボタンを押してみて"), "space");
        System.Console.WriteLine("A " + Play.Screen);
        Play.Do("click GradeUpButton");
        Play.Do("wait 2");
        System.Console.WriteLine("B " + Play.Screen);
        for (int i = 0; i < 6; i++) { Play.Do("space"); System.Console.WriteLine("C " + Play.Screen); }
        Play.Until(() => PlayerPrefs.GetInt("ChutrialEnd") == 1, "space");
        Play.Until(() => Play.Shows("HaveNow"));
        Assert.False(EventSceneController.Instance.CheckEventScene());
    }
}
