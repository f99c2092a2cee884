// Stand-in for UnityEngine's Animator and animation data (the Unity engine is not available here): no pose is
// animated; an animator plays one clip at a time from its start, and when the clip's time passes an event's time the
// event's function is sent to the animator's GameObject (SendMessage). A clip plays once and holds its end.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AnimationEvent
    {
        public string functionName { get; set; }
        public float time { get; set; }
    }

    public class AnimationClip : Object
    {
        readonly List<AnimationEvent> _events = new List<AnimationEvent>();

        public float length { get; set; }

        // Events are kept in time order.
        public void AddEvent(AnimationEvent evt)
        {
            _events.Add(evt);
            _events.Sort((a, b) => a.time.CompareTo(b.time));
        }

        internal AnimationEvent Event(int i) => i < _events.Count ? _events[i] : null;
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
    }

    public struct AnimatorStateInfo
    {
        public float length { get; internal set; }
    }

    public class Animator : Behaviour
    {
        [NonSerialized] AnimationClip _clip;
        [NonSerialized] float _time;
        [NonSerialized] bool _fresh;

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        public void Play(string stateName)
        {
            AnimationClip clip = runtimeAnimatorController?.animationClips.FirstOrDefault(c => c.name == stateName);
            if (clip == null) Debug.LogWarning("Animator.GotoState: State could not be found: " + stateName);
            else Begin(clip);
        }

        // Back to the default state: the first clip, from its start.
        public void Rebind() => Begin(runtimeAnimatorController?.animationClips.FirstOrDefault());

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { length = _clip?.length ?? 0 };

        internal override void Live(bool on)
        {
            if (on) Rebind();
        }

        void Begin(AnimationClip clip)
        {
            _clip = clip;
            _time = 0;
            _fresh = true;
        }

        // Sends the events whose time falls in the step (an event at 0 fires on the first step); a hair of slack lets
        // summed frame times reach an event at exactly the clip's end.
        internal void Advance(float dt)
        {
            AnimationClip clip = _clip;
            if (clip == null) return;
            float from = _time;
            bool fresh = _fresh;
            _time = clip.length - (_time + dt) < 1e-4f ? clip.length : _time + dt;
            _fresh = false;
            AnimationEvent e;
            for (int i = 0; _live && _clip == clip && (e = clip.Event(i)) != null; i++)
                if ((e.time > from + 1e-4f || fresh && e.time <= from) && e.time <= _time + 1e-4f) gameObject.SendMessage(e.functionName);
        }
    }
}
