/*
 * Checks the visual effects built by Make and by the demo scenes. It covers particle effects that
 * turn, drift and then destroy or deactivate themselves, and fireworks whose rocket stops rising
 * with its particle loop. It also covers a camera that circles while a static flag allows it, the
 * pencil's brush masks and animation end, and colouring that reaches inactive children.
 */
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
            // With the cleaner removed, the auto-destruct component set to only deactivate is what
            // acts on this copy when its time is up.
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
        // Unity's equality treats a destroyed object as null, so stars must be gone after 1.8 s
        // while kept still exists, though inactive.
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
        // The flag is static and outlives the test, so it is set back before the assertion can
        // fail.
        CFX_Demo_RotateCamera.rotating = true;
        Assert.Equal(moved, camera.position);
    }

    [Fact]
    public void PencilShowsOneMaskAndReportsTheClipEnd()
    {
        Play.Open("Pencil");
        var pencil = Object.FindObjectsOfType<Pencil>()[0];
        Shell.Execute("click brush2");
        // Tapping brush2 shows only the second of the three masks.
        Assert.Equal(new[] { false, true, false }, System.Array.ConvertAll(pencil._masks, m => m.activeSelf));
        Host.Run(1f);
        Assert.Single(Play.Lines("Brush complete"));
        // The animator is turned off once the clip has ended.
        Assert.False(pencil.GetComponent<Animator>().enabled);
    }

    [Fact]
    public void GetOrAddComponentKeepsOneAndSetColorWithChildrenReachesHiddenChildren()
    {
        Play.Open("Pencil");
        var pencil = Object.FindObjectsOfType<Pencil>()[0].gameObject;
        var first = pencil.GetOrAddComponent<AudioSource>();
        Assert.Same(first, pencil.GetOrAddComponent<AudioSource>());

        // The builder coloured the pencil while its masks were hidden.
        Assert.All(pencil.GetComponentsInChildren<SpriteRenderer>(true), s => Assert.Equal(PencilScene.Colour, s.color));
    }
}
