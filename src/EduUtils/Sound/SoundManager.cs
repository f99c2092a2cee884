using System.Collections.Generic;
using UnityEngine;

namespace EduUtils.Sound
{
    /// <summary>
    /// Plays the game's clips, each through its own AudioSource on an object that survives scene
    /// loads. A group (such as "VOICE") plays one clip at a time.
    /// </summary>
    public class SoundManager : MonoBehaviour
    {
        static SoundManager _instance;

        readonly List<SoundClip> _sounds = new List<SoundClip>();

        public static SoundManager getInstance()
        {
            if (_instance == null)
            {
                var go = new GameObject("SoundManager");
                DontDestroyOnLoad(go);
                _instance = go.AddComponent<SoundManager>();
            }
            return _instance;
        }

        /// <summary>Stops every sound and drops the manager, so that the next game starts empty.</summary>
        public static void reset()
        {
            if (_instance != null)
            {
                _instance.StopAll();
                Destroy(_instance.gameObject);
            }
            _instance = null;
        }

        public SoundClip addSound(AudioClip clip, string group = null)
        {
            var sound = new SoundClip(clip, group);
            Attach(sound);
            return sound;
        }

        public List<SoundClip> addSounds(AudioClip[] clips, string group)
        {
            var sounds = new List<SoundClip>();
            foreach (AudioClip clip in clips)
            {
                sounds.Add(addSound(clip, group));
            }
            return sounds;
        }

        public void Play(SoundClip sound)
        {
            if (sound == null)
            {
                return;
            }
            if (!_sounds.Contains(sound))
            {
                Attach(sound);
            }
            foreach (SoundClip other in _sounds)
            {
                if (other != sound && sound.Group != null && other.Group == sound.Group)
                {
                    other.Source.Stop();
                }
            }
            sound.Source.Play();
        }

        public bool IsPlaying(SoundClip sound)
        {
            return sound != null && sound.Source != null && sound.Source.isPlaying;
        }

        public void StopAll()
        {
            foreach (SoundClip sound in _sounds)
            {
                sound.Source.Stop();
            }
        }

        /// <summary>Frees the sources of the sounds that are not playing; those still play on Play.</summary>
        public void CleanUp()
        {
            foreach (SoundClip sound in _sounds.FindAll(s => !s.Source.isPlaying))
            {
                Destroy(sound.Source);
                sound.Source = null;
                _sounds.Remove(sound);
            }
        }

        void Attach(SoundClip sound)
        {
            sound.Source = gameObject.AddComponent<AudioSource>();
            sound.Source.clip = sound.Clip;
            _sounds.Add(sound);
        }
    }
}
