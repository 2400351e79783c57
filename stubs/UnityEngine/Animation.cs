// Part of the engine stand-in: Animator (keeps its parameters and state) and Animation with its clip, states and events.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        /// <summary>
        /// The state Play was last asked for.
        /// </summary>
        public string playingState { get; private set; }

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            return bools.TryGetValue(name, out bool v) && v;
        }

        public void Play(string stateName)
        {
            playingState = stateName;
        }
    }

    public class AnimationEvent
    {
        public string functionName;
        public string stringParameter;
        public float time;
    }

    public class AnimationClip : Object
    {
        readonly List<AnimationEvent> eventList = new List<AnimationEvent>();

        public float length;

        public AnimationEvent[] events
        {
            get { return eventList.ToArray(); }
        }

        public void AddEvent(AnimationEvent evt)
        {
            eventList.Add(evt);
        }
    }

    public class AnimationState
    {
        public AnimationClip clip;
        public string name;
    }

    /// <summary>
    /// Holds its clip; it is never played here.
    /// </summary>
    public class Animation : Behaviour, IEnumerable
    {
        public AnimationClip clip;

        public IEnumerator GetEnumerator()
        {
            var states = new List<AnimationState>();
            if (clip != null) states.Add(new AnimationState { clip = clip, name = clip.name });
            return states.GetEnumerator();
        }
    }
}
