// Stand-in for the Unity engine (UnityEngine.Renderer): plain data, no rendering.
namespace UnityEngine;

public class Renderer : Component {
	public bool enabled { get; set; } = true;
	public Material material { get; set; }
}
