using UnityEngine;
using Xunit;

public class EffectTests
{
    [Fact]
    public void AnEffectTurnsAndDriftsThenRemovesItselfOrOnlyDeactivates()
    {
        Play.Open("Testing");
        GameObject stars = null, kept = null;
        Host.Build(() =>
        {
            stars = Object.Instantiate(Make.Effect("stars", 1f)).gameObject;
            kept = Object.Instantiate(Make.Effect("poof", 1f)).gameObject;
            Object.Destroy(kept.GetComponent<EduUtils.Visual.ParticleSystemCleaner>());
            kept.GetComponent<CFX_AutoDestructShuriken>().OnlyDeactivate = true;
        });
        var spark = stars.transform.Find("spark");
        var glow = stars.transform.Find("glow");
        var turned = spark.eulerAngles.z;
        Host.Run(0.3f);
        Assert.NotEqual(turned, spark.eulerAngles.z);
        Assert.NotEqual(Vector3.zero, glow.localPosition);

        Host.Run(1.5f);
        Assert.True(stars == null);
        Assert.True(kept != null);
        Assert.False(kept.activeSelf);
    }

    [Fact]
    public void FireworksRiseUntilTheLoopStopsThenStayPut()
    {
        Play.Open("Testing");
        GameObject fireworks = null;
        Host.Build(() => fireworks = Make.Fireworks());
        var rocket = fireworks.transform.Find("rocket");
        fireworks.SetActive(true);
        Host.Run(1f);
        var risen = rocket.position.y;
        Assert.True(risen > -3f);
        Assert.True(rocket.GetComponent<ParticleSystem>().IsAlive());

        Host.Run(1.5f);
        Assert.False(rocket.GetComponent<ParticleSystem>().IsAlive());
        var stopped = rocket.position.y;
        Host.Run(0.5f);
        Assert.Equal(stopped, rocket.position.y);
    }

    [Fact]
    public void TheChapterCameraCirclesUnlessRotatingIsOff()
    {
        Play.Open("Interface_Capitol");
        var camera = Shell.Find("camera").transform;
        Host.Run(0.5f);
        var moved = camera.position;
        Assert.NotEqual(0f, moved.x);

        CFX_Demo_RotateCamera.rotating = false;
        Host.Run(0.5f);
        CFX_Demo_RotateCamera.rotating = true;
        Assert.Equal(moved, camera.position);
    }

    [Fact]
    public void PencilShowsOneMaskAndReportsTheClipEnd()
    {
        Play.Open("Testing");
        Pencil pencil = null;
        Host.Build(() =>
        {
            pencil = Make.Obj<Pencil>("pencil");
            Make.Anim(pencil.gameObject, Make.Clip("idle", 1f), Make.Clip("brush", 1f, "OnComplete"));
            pencil._masks = new[] { Make.Obj("mask0", pencil.transform), Make.Obj("mask1", pencil.transform), Make.Obj("mask2", pencil.transform) };
        });
        var completed = 0;
        pencil.BrushComplete += () => completed++;

        pencil.PlayAnimation("brush", 2);
        Assert.Equal(new[] { false, true, false }, System.Array.ConvertAll(pencil._masks, m => m.activeSelf));
        Host.Run(1.1f);
        Assert.Equal(1, completed);
        Assert.False(pencil.GetComponent<Animator>().enabled);
    }

    [Fact]
    public void GetOrAddComponentKeepsOneAndSetColorWithChildrenReachesHiddenChildren()
    {
        Play.Open("Testing");
        GameObject parent = null, hidden = null;
        Host.Build(() =>
        {
            parent = Make.Sprite("parent");
            hidden = Make.Sprite("hidden", parent.transform);
            hidden.SetActive(false);
        });
        var first = parent.GetOrAddComponent<AudioSource>();
        Assert.Same(first, parent.GetOrAddComponent<AudioSource>());

        parent.GetComponent<SpriteRenderer>().SetColorWithChildren(Color.gray);
        Assert.Equal(Color.gray, hidden.GetComponent<SpriteRenderer>().color);
        Assert.Equal(Color.gray, parent.GetComponent<SpriteRenderer>().color);
    }
}
