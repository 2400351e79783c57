using UnityEngine;
using System;

/// <summary>
/// Awake appends an event at the end of every clip on this Animation that has none yet, so any clip
/// that finishes raises OnFinishAnimation with that clip's name once.
/// </summary>
[RequireComponent (typeof(Animation))]
public class AnimationFinishEventTrigger : MonoBehaviour {
    public event Action<string> OnFinishAnimation;

    void Awake () {
        var anim = GetComponent<Animation>();

        foreach (AnimationState state in anim)
        {
            // Clips are shared assets: another object or an earlier scene load may have added it.
            if (Array.Exists(state.clip.events, e => e.functionName == "OnFinishAnimationTrigger")) continue;
            var _event = new AnimationEvent();
            // The event reaches the method by name, so renaming OnFinishAnimationTrigger silently
            // stops the notice.
            _event.functionName = "OnFinishAnimationTrigger";
            _event.stringParameter = state.clip.name;
            _event.time = state.clip.length;

            state.clip.AddEvent(_event);
        }
    }

    void OnFinishAnimationTrigger (string name)
    {
        Debug.Log("--" + this.gameObject.name + "-OnFinishAnimation: " + name);

        if(OnFinishAnimation != null)
            OnFinishAnimation (name);
    }

}
