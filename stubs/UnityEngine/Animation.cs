// Stand-in for the Unity engine (UnityEngine.Animation): remembers what plays, animates nothing.
using System.Collections.Generic;

namespace UnityEngine;

public class Animation : Behaviour {
	Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
	string playing;

	public AnimationState this[string name] {
		get {
			if (!states.TryGetValue(name, out AnimationState state)) states[name] = state = new AnimationState();
			return state;
		}
	}

	public bool Play() => Play("");

	public bool Play(string animation) {
		playing = animation;
		return true;
	}

	public void Stop() => playing = null;

	public bool IsPlaying(string name) => playing == name;
}
