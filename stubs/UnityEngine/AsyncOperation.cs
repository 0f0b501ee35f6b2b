// Stand-in for the Unity engine (UnityEngine.AsyncOperation): plain work only, no rendering.
namespace UnityEngine;

public class AsyncOperation {
	internal AsyncOperation() { }

	public bool isDone { get; internal set; }
}
