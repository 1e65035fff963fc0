/*
 * Plays SampleScene with the tutorial marked done and checks the run: a crystal pickup, damage
 * from the enemy, the arrow trap, movement, jumping, and the finish at the left edge. It also
 * covers death and reload, locked controls, and the goal event leading to EndingScene.
 */
using UnityEngine;
using Xunit;

public class RunTest
{
    static RunActionController StartRun()
    {
        // ChutrialEnd set to 1 skips the tutorial path that TutorialTest walks through.
        Play.Start("SampleScene", ("ChutrialEnd", 1));
        Play.Do("wait 1");
        return Play.Find<RunActionController>("Player");
    }

    [Fact]
    public void RunTakesACrystalGetsHitKnocksTheArrowJumpsAndEndsAtTheLeftEdge()
    {
        var player = StartRun();
        var arrow = Play.Find<Rigidbody2D>("Arrow");
        // 敵に重なった別のトリガーでは、プレイヤーは傷つかない
        var rock = new GameObject("Rock");
        rock.transform.position = GameObject.Find("Enemy").transform.position;
        rock.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        rock.AddComponent<BoxCollider2D>().isTrigger = true;
        Play.Do("wait 2");
        Assert.Equal(player.m_MaxHp, player.m_HP);

        Play.Until(() => PlayerPrefs.GetInt("NowCristal") == 1);
        // The collected crystal object is destroyed once it has been counted.
        Assert.Null(GameObject.Find("Cristal(Clone)"));
        Play.Until(() => player.m_HP == player.m_MaxHp - 1);
        Play.Until(() => arrow.bodyType == RigidbodyType2D.Dynamic);
        Assert.Contains("[audio] play arrow", Play.Log);

        float x = player.transform.position.x;
        Play.Do("right 30");
        Assert.True(player.transform.position.x > x + 1);
        // 右へ走りながら左も押すと左を向く
        Host.Frame(KeyCode.RightArrow);
        Host.Frame(KeyCode.RightArrow, KeyCode.LeftArrow);
        Assert.Equal(1f, player.transform.localScale.x);
        Play.Do("space");
        // Just after space, the player is airborne and above 0.6; landing brings it back to height
        // 0.5 within three decimals.
        Assert.False(player.isGround);
        Assert.True(player.transform.position.y > 0.6f);
        Play.Until(() => player.isGround);
        Assert.Equal(0.5f, player.transform.position.y, 3);

        // Holds left every frame until the scene changes, then expects a positive stored distance
        // that one menu frame later shows as the best distance.
        Play.Until(() => Play.Scene == "MenuScene", "left");
        int dist = PlayerPrefs.GetInt("NowRunDist");
        Assert.True(dist > 0);
        Play.Do("wait 1");
        Assert.Contains("HiScoreRun: さいこうきょり: " + dist + "Ｍ", Play.Screen);
    }

    [Fact]
    public void ZeroHpPlaysDeadIgnoresFurtherHitsAndReloadsTheRun()
    {
        var player = StartRun();
        // MaxHp plus one hits checks that HP stops at 0 and that a hit after death changes
        // nothing.
        for (int i = 0; i < player.m_MaxHp + 1; i++)
        {
            player.Damage();
        }
        Assert.Equal(0, player.m_HP);
        Assert.Equal("Dead", player.GetComponentInChildren<Animator>().stateName);

        // After 100 frames the same Player still exists; it is destroyed later, and the reload
        // yields a new Player with HP 100.
        Play.Do("wait 100");
        Assert.Equal(player.gameObject, GameObject.Find("Player"));
        Play.Until(() => player == null);
        Assert.Equal("SampleScene", Play.Scene);
        Play.Do("wait 1");
        Assert.Equal(100, Play.Find<RunActionController>("Player").m_HP);
    }

    [Fact]
    public void PlayerTakesNoKeysWhileControlIsOff()
    {
        var player = StartRun();
        // This is set after the run starts; Play.Start resets it for the next test.
        PublicManager.PlayerCotrolOK = false;
        float x = player.transform.position.x;

        Play.Do("right 30", "space");

        Assert.Equal(x, player.transform.position.x, 3);
        Assert.True(player.isGround);
    }

    [Fact]
    public void GoalEventTalksScrollsAndWalksOffIntoTheEnding()
    {
        StartRun();
        // The listing writes newlines in text as a backslash sequence, hence the doubled
        // backslash.
        Play.Until(() => Play.Shows("MainText: チュウニペンギン\\nここがゴールかな"));
        Assert.False(PublicManager.PlayerCotrolOK);

        // Space advances the talk on each step until the scene switches; afterwards control is
        // back on and the event flag is cleared.
        Play.Until(() => Play.Scene == "EndingScene", "space");
        Assert.True(PublicManager.PlayerCotrolOK);
        Assert.False(EventSceneController.Instance.CheckEventScene());
        Assert.Contains("[audio] play ending", Play.Log);
    }
}
