// Stand-in for the Unity engine (UnityEngine.Material): plain data, no rendering.
namespace UnityEngine;

/// <summary>
/// The string here becomes the name, unlike Unity, where it is shader source.
/// </summary>
public class Material : Object {
	public Material(string name) { this.name = name; }

	public Vector2 mainTextureOffset { get; set; }
}
