// Stand-in for the Unity engine (UnityEngine.AudioClip): a blank placeholder with a name, no sound.
namespace UnityEngine;

/// <summary>
/// Unity gives AudioClip no public constructor; this stub takes a name instead.
/// </summary>
public class AudioClip : Object {
	public AudioClip(string name) { this.name = name; }
}
