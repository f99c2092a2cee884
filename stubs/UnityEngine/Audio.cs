// Stand-in for UnityEngine's AudioClip and AudioSource (the Unity engine is not available here): no sound is made;
// a source plays its clip for the clip's length, and each start prints one line "[sound] <clip name>" to Host.Log.
using System;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        AudioClip() { }

        public int samples { get; private set; }
        public int frequency { get; private set; }
        public float length => samples / (float)frequency;

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, samples = lengthSamples, frequency = frequency };
    }

    public sealed class AudioSource : Behaviour
    {
        [NonSerialized] double _end = double.NegativeInfinity;

        public AudioClip clip { get; set; }
        public bool isPlaying => _live && Time._time < _end - 1e-4;

        public void Play()
        {
            if (!_live) { Debug.LogWarning("Can not play a disabled audio source"); return; }
            if (!clip) return;
            _end = Time._time + clip.length;
            Host.Log.WriteLine("[sound] " + clip.name);
        }

        public void Stop() => _end = double.NegativeInfinity;

        internal override void Live(bool on)
        {
            if (!on) Stop();
        }
    }
}
