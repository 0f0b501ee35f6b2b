// Stand-in for the Unity engine (UnityEngine.MeshRenderer): plain data, no rendering.
namespace UnityEngine;

public class MeshRenderer : Renderer {
}
