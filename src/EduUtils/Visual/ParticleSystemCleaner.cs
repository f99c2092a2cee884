using UnityEngine;
using UnityEngine.Events;

namespace EduUtils.Visual
{
    /// <summary>
    /// Raises ParticleSystemDone once its particle system is no longer alive, then destroys its
    /// object.
    /// </summary>
    public class ParticleSystemCleaner : MonoBehaviour
    {
        public event UnityAction<ParticleSystemEvent> ParticleSystemDone;

        ParticleSystem _particles;

        void Awake()
        {
            _particles = GetComponentInChildren<ParticleSystem>();
        }

        void Update()
        {
            if (_particles != null && _particles.IsAlive())
            {
                return;
            }
            ParticleSystemDone?.Invoke(new ParticleSystemEvent());
            Destroy(gameObject);
        }
    }

    /// <summary>What ParticleSystemDone sends; its handlers need nothing more than the call.</summary>
    public class ParticleSystemEvent
    {
    }
}
