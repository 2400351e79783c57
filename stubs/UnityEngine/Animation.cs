// Part of the engine stand-in: Animator (keeps its parameters and state) and Animation with its clips, states and events.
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
        internal readonly List<AnimationEvent> events = new List<AnimationEvent>();

        public float length;

        public void AddEvent(AnimationEvent evt)
        {
            events.Add(evt);
        }
    }

    public class AnimationState
    {
        public AnimationClip clip;
        public string name;
    }

    /// <summary>
    /// Plays its clip when asked (never by itself): each frame the clip's time moves on and the
    /// events it passes are sent to the object; at the clip's length it stops.
    /// </summary>
    public class Animation : Behaviour, IEnumerable
    {
        public AnimationClip clip;

        AnimationClip playing;
        float time;
        readonly HashSet<AnimationEvent> fired = new HashSet<AnimationEvent>();

        public bool isPlaying
        {
            get { return playing != null; }
        }

        public bool Play()
        {
            return Play(clip);
        }

        public bool Play(string animation)
        {
            if (clip == null || clip.name != animation)
            {
                Debug.LogError("The animation state " + animation + " could not be played because it couldn't be found!");
                return false;
            }
            return Play(clip);
        }

        bool Play(AnimationClip c)
        {
            if (c == null) return false;
            playing = c;
            time = 0f;
            fired.Clear();
            return true;
        }

        public void Stop()
        {
            playing = null;
        }

        void Update()
        {
            if (playing == null) return;
            AnimationClip c = playing;
            time += Time.deltaTime;
            bool end = time >= c.length;
            foreach (AnimationEvent e in c.events.ToArray())
            {
                if (playing != c) return;
                if (e.time <= time && fired.Add(e)) gameObject.SendMessage(e.functionName, e.stringParameter);
            }
            if (end && playing == c) playing = null;
        }

        public IEnumerator GetEnumerator()
        {
            var states = new List<AnimationState>();
            if (clip != null) states.Add(new AnimationState { clip = clip, name = clip.name });
            return states.GetEnumerator();
        }
    }
}
