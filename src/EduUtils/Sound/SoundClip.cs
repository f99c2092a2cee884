using UnityEngine;

namespace EduUtils.Sound
{
    /// <summary>
    /// A clip added to the SoundManager. It can be played at any time, also after a CleanUp or a
    /// reset of the manager: it then gets a new source.
    /// </summary>
    public class SoundClip
    {
        internal readonly string Group;
        internal AudioSource Source;

        internal SoundClip(AudioClip clip, string group)
        {
            Clip = clip;
            Group = group;
        }

        public AudioClip Clip { get; }

        public string Name => Clip.name;

        public void Play()
        {
            SoundManager.getInstance().Play(this);
        }
    }
}
