/*
 * Exercises the EduUtils helpers in isolation. Each test starts from Host.Reset, builds its
 * objects inside Host.Build, and then advances the engine with Host.Step or Host.Run before
 * checking state, so every assertion sees the result of whole frames rather than of single calls.
 */
using System.Collections.Generic;
using System.Linq;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Sound;
using EduUtils.Visual;
using EduUtils.Visual.FadeScreen;
using UnityEngine;
using Xunit;

public class EduUtilsTests
{
    [Fact]
    public void RandomizerNeverRepeatsNorDrawsABlockedNumberAndReportsWhenNoneAreLeft()
    {
        Host.Reset();
        var randomizer = new Randomizer(new int[5], false);
        randomizer.randomRule.addBlock(2);
        var drawn = new List<int>();
        while (randomizer.randomRule.hasNumbersLeft())
        {
            drawn.Add(randomizer.getRandom());
            // Each draw becomes the rule's last block, which is how a number is kept from being
            // drawn twice.
            Assert.Equal(drawn.Last(), randomizer.randomRule.getLastBlock());
        }
        Assert.Equal(new[] { 0, 1, 3, 4 }, drawn.OrderBy(n => n));
        // Once 0, 1, 3 and 4 are drawn and 2 is blocked, none is left, so a further draw gives -1.
        Assert.Equal(-1, randomizer.getRandom());

        // A new round starts by itself, keeps the blocked number out and does not repeat the last draw.
        var range = new Randomizer(0, 2);
        range.randomRule.addBlock(1);
        int last = -1;
        // With 1 blocked, only 0 and 2 can come, and since no draw may repeat the last one, they
        // must alternate (for example 0, 2, 0, 2) across the new rounds.
        for (int i = 0; i < 20; i++)
        {
            int number = range.getRandom();
            Assert.NotEqual(1, number);
            Assert.NotEqual(last, number);
            last = number;
        }
        range.randomRule.Reset();
        // After Reset, three draws give 0, 1 and 2, so Reset lifts the block on 1 as well.
        Assert.Equal(3, Enumerable.Range(0, 3).Select(i => range.getRandom(false)).Distinct().Count());
    }

    [Fact]
    public void ObjectSequenceShowsExactlyItsCurrentChild()
    {
        Host.Reset();
        ObjectSequence sequence = null;
        Host.Build(() =>
        {
            sequence = new GameObject("sequence").AddComponent<ObjectSequence>();
            for (int i = 0; i < 4; i++)
            {
                new GameObject("child" + i).transform.SetParent(sequence.transform, false);
            }
        });
        Host.Step();
        for (int round = 0; round < 8; round++)
        {
            if (round == 0)
            {
                sequence.setCurrentChildIndex(2);
            }
            else
            {
                sequence.setRandomCurrentChildIndex();
            }
            Host.Step();
            Assert.Equal(new[] { sequence.CurrentChild }, sequence.children.Where(c => c.activeSelf));
            Assert.Equal("child" + sequence.CurrentChildIndex, sequence.CurrentChild.name);
        }
        // The clone must show the same child, so the current index survives Instantiate.
        ObjectSequence clone = Object.Instantiate(sequence);
        Assert.Equal(sequence.CurrentChild.name, clone.CurrentChild.name);
    }

    [Fact]
    public void PointerGivesItsEventsInOrderAndMovesOnlyWhenCaptured()
    {
        Host.Reset();
        var events = new List<string>();
        Host.Build(() =>
        {
            var card = new GameObject("card");
            card.AddComponent<ObjectSequence>();
            card.AddComponent<MouseEventSystem>().MouseEvent += (target, type) => events.Add(target.name + " " + type);
            card.AddComponent<SequenceMouseEvent>().MouseEvent += (target, type) => events.Add("sequence " + type);
            var face = new GameObject("face");
            face.transform.SetParent(card.transform, false);
            face.AddComponent<BoxCollider2D>().size = new Vector2(2, 2);
        });
        Host.SetPointer(Vector3.zero);
        Host.Step();
        Host.PointerDown();
        Host.Step();
        Host.PointerUp();
        Host.Step();
        // A press and release over the 2x2 collider at the origin give MOUSE_CLICK, UP and CLICK,
        // each from MouseEventSystem before SequenceMouseEvent.
        Assert.Equal(new[] { "card MOUSE_CLICK", "sequence MOUSE_CLICK", "card UP", "sequence UP", "card CLICK", "sequence CLICK" }, events);

        events.Clear();
        // Move events are reported only from here on, which is why the first pass saw no ENTER or
        // OVER.
        MouseEventProccessor.Instance.captureMouseMouveEvents = true;
        Host.Step();
        Host.Step();
        Host.PointerDown();
        Host.Step();
        Host.SetPointer(new Vector3(5, 5, 0));
        // The release at (5, 5) is outside the box, which spans -1 to 1, so the card gets EXIT and
        // no UP or CLICK.
        Host.PointerUp();
        Host.Step();
        Host.Step();
        Assert.Equal(new[] { "ENTER", "OVER", "OVER", "MOUSE_CLICK", "EXIT" }, events.Where(e => e.StartsWith("card")).Select(e => e.Split(' ')[1]));
    }

    [Fact]
    public void SoundManagerTellsWhatPlaysStopsAllAndKeptClipsPlayAfterCleanUp()
    {
        Host.Reset();
        SoundManager.reset();
        SoundManager manager = SoundManager.getInstance();
        // Each clip is 44100 samples at 44100 Hz, so it is one second long, which is why it has
        // stopped after 1.1 s.
        SoundClip good = manager.addSound(AudioClip.Create("good", 44100, 1, 44100, false), "SFX");
        SoundClip voice = manager.addSound(AudioClip.Create("voice", 44100, 1, 44100, false), "VOICE");
        Assert.False(manager.IsPlaying(null));
        Assert.False(manager.IsPlaying(voice));

        manager.Play(voice);
        good.Play();
        Host.Step();
        Assert.True(manager.IsPlaying(voice) && manager.IsPlaying(good));
        manager.StopAll();
        Assert.False(manager.IsPlaying(voice) || manager.IsPlaying(good));

        manager.CleanUp();
        Host.Step();
        good.Play();
        Assert.True(manager.IsPlaying(good));
        Host.Run(1.1f);
        Assert.False(manager.IsPlaying(good));
    }

    [Fact]
    public void FadeInOutRaisesVisibleThenInvisible()
    {
        Host.Reset();
        FadeScreen screen = null;
        var states = new List<FadeState>();
        Host.Build(() =>
        {
            screen = FadeScreen.CreateFadeScreen(FadeState.INVISIBLE, "Layer9");
            screen.FadeEvent += (target, state) => states.Add(state);
        });
        screen.FadeInOut(0.5f, 0.5f);
        // The cumulative times are 0.4, 0.6, 1.3 and 1.7 s, so VISIBLE must come between 0.4 and
        // 0.6 s and INVISIBLE between 1.3 and 1.7 s.
        Host.Run(0.4f);
        Assert.Empty(states);
        Host.Run(0.2f);
        Assert.Equal(new[] { FadeState.VISIBLE }, states);
        Host.Run(0.7f);
        Assert.Equal(new[] { FadeState.VISIBLE }, states);
        Host.Run(0.4f);
        Assert.Equal(new[] { FadeState.VISIBLE, FadeState.INVISIBLE }, states);
        Assert.Equal(0f, screen.GetComponent<SpriteRenderer>().color.a);
    }
}
