using UnityEngine;
using System;

/// <summary>
/// Awake appends an event at the end of every clip on this Animation, so any clip that finishes
/// raises OnFinishAnimation with that clip's name.
/// </summary>
[RequireComponent (typeof(Animation))]
public class AnimationFinishEventTrigger : MonoBehaviour {
    public event Action<string> OnFinishAnimation;

    void Awake () {
        var anim = GetComponent<Animation>();

        foreach (AnimationState state in anim)
        {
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
