/*
 * Runs small effect and movement scripts through Play, checks them by frame count, and reads the
 * results through GameObject.Find, fields on captured components and the captured log. Most tests
 * build their objects inside Play.Lab and keep references from that lambda to check after later
 * waits. The last test calls the Transform extension methods directly, without Play.
 */
using UnityEngine;
using Xunit;

public class EffectTest
{
    /// <summary>
    /// stateLength is the length every Animator state reports, so it sets how long this object's
    /// animation lasts: 1 s unless given.
    /// </summary>
    static GameObject Make(string name, float length = 1f)
    {
        var go = new GameObject(name);
        go.AddComponent<Animator>().stateLength = length;
        return go;
    }

    [Fact]
    public void AnimationAndParticleEndsDestroyOrHideTheirObjects()
    {
        AnimStopScripts keep = null;
        Play.Lab(() =>
        {
            Make("Destroyed").AddComponent<AnimStopScripts>().m_AnimStopType = AnimStopScripts.StopTyep.DESTROY;
            Make("Hidden").AddComponent<AnimStopScripts>().m_AnimStopType = AnimStopScripts.StopTyep.NON_ACTIVE;
            // Kept has a 0.5 s length, so it ends between the first two checks. The 1 s objects
            // end only before the last check.
            keep = Make("Kept", 0.5f).AddComponent<AnimStopScripts>();
            keep.m_AnimStopType = AnimStopScripts.StopTyep.NONE;
            var particle = new GameObject("Particle");
            particle.AddComponent<ParticleSystem>().duration = 0.5f;
            particle.AddComponent<ParticleStopScripts>();
        });
        // At 1/60 s per frame, 20 frames is about 0.33 s, under Kept's 0.5 s. Forty frames is
        // about 0.67 s, past both Kept and the 0.5 s particle.
        Play.Do("wait 20");
        Assert.True(keep.isPlaying);
        Play.Do("wait 20");
        Assert.False(keep.isPlaying);
        Assert.Null(GameObject.Find("Particle"));
        // Hidden is still found after 40 frames because its 1 s animation has not yet ended.
        Assert.NotNull(GameObject.Find("Hidden"));

        // Sixty-five frames is about 1.08 s, past the 1 s animations. Find gives null for Hidden
        // whether it was made inactive or destroyed, because Find skips inactive objects.
        Play.Do("wait 25");
        Assert.Null(GameObject.Find("Destroyed"));
        Assert.Null(GameObject.Find("Hidden"));
        Assert.NotNull(GameObject.Find("Kept"));
    }

    [Fact]
    public void ToumeiFadesToClearAndDestroysItself()
    {
        SpriteRenderer sprite = null;
        // The chain adds ToumeiScripts through the renderer's gameObject and then returns that
        // same SpriteRenderer, so its alpha can be watched.
        Play.Lab(() => sprite = new GameObject("Toumei").AddComponent<SpriteRenderer>().gameObject.AddComponent<ToumeiScripts>().GetComponent<SpriteRenderer>());
        Play.Do("wait 20");
        // An alpha strictly between opaque and clear after 20 frames shows the fade is gradual.
        Assert.InRange(sprite.color.a, 0.02f, 0.9f);
        // A destroyed renderer compares equal to null through Object's overloaded ==, which ends
        // the wait.
        Play.Until(() => sprite == null);
    }

    [Fact]
    public void VerticalMoveObjectTurnsAtItsBorders()
    {
        VerticalMoveObject lift = null;
        Play.Lab(() =>
        {
            lift = new GameObject("Lift").AddComponent<VerticalMoveObject>();
            lift.speed = 0.1f;
            lift.UpBorder = 1f;
            lift.UnderBorder = -1f;
        });
        float top = 0;
        float bottom = 0;
        // Sixty single-frame steps record the highest and lowest y the lift reaches.
        for (int i = 0; i < 60; i++)
        {
            Play.Do("wait 1");
            top = System.Math.Max(top, lift.transform.position.y);
            bottom = System.Math.Min(bottom, lift.transform.position.y);
        }
        Assert.InRange(top, 1f, 1.2f);
        Assert.InRange(bottom, -1.2f, -1f);
    }

    [Fact]
    public void ObjectPointPlacesItsPrefabAtThePoint()
    {
        GameObject point = null;
        Play.Lab(() =>
        {
            var prefab = Host.Prefab(new GameObject("Gem"));
            point = new GameObject("Point");
            point.transform.position = new Vector3(2, 3, 0);
            Host.SetField(point.AddComponent<ObjectPoint>(), "prefab", prefab);
        });
        Play.Do("wait 1");

        Assert.Equal(1, point.transform.childCount);
        var gem = point.transform.GetChild(0);
        // The (Clone) name shows the child is a copy rather than the prefab itself.
        Assert.Equal("Gem(Clone)", gem.gameObject.name);
        // The copy's world position is the point's (2, 3), because a child's position is its
        // parent's position plus its local offset.
        Assert.Equal(2f, gem.position.x);
        Assert.Equal(3f, gem.position.y);
    }

    [Fact]
    public void FpsDisplayLogsTheFrameRateEveryHalfSecond()
    {
        Play.Lab(() => new GameObject("Fps").AddComponent<FpsDisplay>());
        Play.Do("wait 29");
        Assert.DoesNotContain("60", Play.Log);
        // 最初の読みは Start のフレームも数えるので、次の半秒の読みを見る
        Play.Do("wait 33");
        // (?m) makes ^ match at the start of each log line, so a single line starting with 59.9 or
        // 60 passes.
        Assert.Matches(@"(?m)^(59\.9|60)", Play.Log);
    }

    [Fact]
    public void TransformExSetsOneWorldCoordinate()
    {
        var go = new GameObject("T");
        go.transform.position = new Vector3(1, 2, 3);
        go.transform.SetPosX(5);
        go.transform.SetPosY(6);
        // z must stay 3, which shows each call changes one coordinate and keeps the others.
        Assert.Equal(new[] { 5f, 6f, 3f }, new[] { go.transform.position.x, go.transform.position.y, go.transform.position.z });
    }
}
