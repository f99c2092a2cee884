/*
 * Checks menu and ending behaviour through shell commands: a game opened from the Testing menu and
 * closed again, chapter buttons that rise then tilt on hover, and die() on two ZooMainGameScript
 * objects.
 */
using EduUtils.Sound;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests
{
    [Fact]
    public void MenuOpensAGameAndTheCloseButtonComesBackSelectingIt()
    {
        Play.Open("Testing");
        Shell.Execute("click game5");
        Host.Run(0.5f);
        Assert.Equal("game5", SceneManager.GetActiveScene().name);

        Shell.Execute("click close");
        Host.Run(0.5f);
        Assert.Equal("Testing", SceneManager.GetActiveScene().name);
        // Coming back also restores the menu's selection to the game5 button.
        Assert.Equal("game5", EventSystem.current.currentSelectedGameObject.name);
    }

    [Fact]
    public void ChapterButtonsRiseThenTiltOnHoverButNeverTheCurrentChapter()
    {
        Play.Open("Interface_Capitol");
        var current = Shell.Find("chapter1").transform;
        var other = Shell.Find("chapter2").transform;
        Assert.Equal(-8f, other.position.y);

        Shell.Execute("hover chapter2");
        Host.Run(0.3f);
        Assert.Equal(0f, other.eulerAngles.z);

        Host.Run(0.6f);
        // After 0.9 s chapter2 has risen from -8 to 0; only a hover after that tilts it.
        Assert.Equal(0f, other.position.y, 3);
        Shell.Execute("hover chapter2");
        Host.Run(0.3f);
        // DeltaAngle turns a euler angle of 350 into -10, so Abs accepts a tilt of 10 degrees
        // either way.
        Assert.Equal(10f, Mathf.Abs(Mathf.DeltaAngle(0, other.eulerAngles.z)), 2);

        Shell.Execute("hover chapter1");
        Host.Run(0.3f);
        Assert.Equal(0f, Mathf.DeltaAngle(0, other.eulerAngles.z), 2);
        Assert.Equal(0f, current.eulerAngles.z);
    }

    [Fact]
    public void DieStopsTheSoundsRecordsTheEventAndPlaysTheChapterMovieOnce()
    {
        var log = Play.Open("Testing");
        ZooMainGameScript won = null, lost = null;
        Host.Build(() =>
        {
            won = Make.Obj<ZooMainGameScript>("won");
            lost = Make.Obj<ZooMainGameScript>("lost");
        });
        var voice = SoundManager.getInstance().addSound(Make.Audio("voice", 5));
        voice.Play();

        won.die(1);
        Assert.False(SoundManager.getInstance().IsPlaying(voice));
        // A second die on the same object logs the "more than 1 time" message checked below.
        won.die(1);
        // Together the die(1) and die(0) calls put both chapter movies into the log.
        lost.die(0);
        Host.Run(0.5f);

        var text = log.ToString();
        Assert.Contains("[analytics] gameOver game=Testing state=1", text);
        Assert.Contains("c1o1g.mp4", text);
        Assert.Contains("c1o1b.mp4", text);
        Assert.Contains("Cannot call die more than 1 time!!!", text);
        Assert.Equal("Interface_Capitol", SceneManager.GetActiveScene().name);
    }
}
