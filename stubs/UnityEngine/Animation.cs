// Stand-in for the Unity engine (UnityEngine.Animation): keeps each clip's speed, animates nothing.
using System.Collections.Generic;

namespace UnityEngine;

public class Animation : Behaviour {
	Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

	public AnimationState this[string name] {
		get {
			if (!states.TryGetValue(name, out AnimationState state)) states[name] = state = new AnimationState();
			return state;
		}
	}

	public bool Play(string animation) => true;

	public void Stop() { }
}
