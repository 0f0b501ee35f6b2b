// Stand-in for the Unity engine (UnityEngine.GUIText): plain data, no rendering.
namespace UnityEngine;

public class GUIText : Behaviour {
	public string text { get; set; } = "";
}
