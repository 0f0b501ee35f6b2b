// Stand-in for the Unity engine (UnityEngine.Rect): plain work only, no rendering.
namespace UnityEngine;

public struct Rect {
}
