// Stand-in for UnityEngine's SpriteRenderer, Material and ParticleSystem (the Unity engine is not available here):
// nothing is drawn, only the data is kept (colour, material, sorting); a particle system is alive for its duration
// after it starts (when its object becomes active), or until Stop when it loops.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Material : Object
    {
    }

    public sealed class SpriteRenderer : Component
    {
        static readonly Material SpritesDefault = new Material { name = "Sprites-Default" };

        public Color color { get; set; } = Color.white;
        public Material material { get; set; } = SpritesDefault;
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
    }

    public sealed class ParticleSystem : Component
    {
        [NonSerialized] double _start;
        [NonSerialized] bool _playing;

        // Unity sets these through main; here the scene builder sets them directly.
        public float duration { get; set; } = 5f;
        public bool loop { get; set; }

        public bool isPlaying => _live && _playing && (loop || Time._time < _start + duration - 1e-4);

        public void Stop(bool withChildren = true)
        {
            foreach (ParticleSystem p in Systems(withChildren)) p._playing = false;
        }

        public bool IsAlive(bool withChildren = true) => Systems(withChildren).Any(p => p.isPlaying);

        internal override void Live(bool on)
        {
            if (on) Begin();
            else _playing = false;
        }

        void Begin()
        {
            _playing = true;
            _start = Time._time;
        }

        ParticleSystem[] Systems(bool withChildren) => withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this };
    }
}
