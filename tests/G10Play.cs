using System.Linq;
using UnityEngine;

/// <summary>What a game asks aloud, for the play-throughs of game10 and game13.</summary>
static class G10Play
{
    /// <summary>Which of these clips the game has put on a sound source: the question it asks.</summary>
    public static int Asked(AudioClip[] clips)
    {
        var sources = Object.FindObjectsOfType<AudioSource>();
        return System.Array.FindIndex(clips, c => sources.Any(s => s.clip == c));
    }
}
