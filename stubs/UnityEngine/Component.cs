// Stand-in for the Unity engine (UnityEngine.Component): plain work only, no rendering.
namespace UnityEngine;

public class Component : Object {
	internal bool awoken;
	internal bool started;

	public GameObject gameObject { get; internal set; }
	public Transform transform => gameObject.transform;
	public override string name { get => gameObject.name; set => gameObject.name = value; }
	public string tag { get => gameObject.tag; set => gameObject.tag = value; }
	public Renderer renderer => GetComponent<Renderer>();
	public Collider collider => GetComponent<Collider>();
	public Animation animation => GetComponent<Animation>();

	public T GetComponent<T>() => gameObject.GetComponent<T>();
}
