// Stand-in for the Unity engine (UnityEngine.GameObject): plain work only, no rendering.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public class GameObject : Object {
	internal List<Component> components = new List<Component>();
	internal bool kept;

	public GameObject(string name) {
		this.name = name;
		Host.objects.Add(this);
		transform = new Transform();
		attach(transform);
	}

	public bool activeSelf { get; private set; } = true;
	public bool activeInHierarchy => activeSelf && ((object)transform.parent == null || transform.parent.gameObject.activeInHierarchy);
	public string tag { get; set; } = "Untagged";
	public int layer { get; set; }
	public Transform transform { get; private set; }
	public GameObject gameObject => this;
	public Renderer renderer => GetComponent<Renderer>();
	public Collider collider => GetComponent<Collider>();

	public void SetActive(bool value) {
		bool waking = value && !activeSelf;
		activeSelf = value;
		if (waking) Host.awakePending();
	}

	public T AddComponent<T>() where T : Component {
		T component = (T)Activator.CreateInstance(typeof(T), true);
		attach(component);
		return component;
	}

	void attach(Component component) {
		component.gameObject = this;
		components.Add(component);
		Host.components.Add(component);
		if (activeInHierarchy) Host.awake(component);
	}

	public T GetComponent<T>() {
		foreach (Component component in components)
			if (component is T found) return found;
		return default(T);
	}

	public T[] GetComponentsInChildren<T>() {
		List<T> found = new List<T>();
		collect(found);
		return found.ToArray();
	}

	void collect<T>(List<T> found) {
		if (!activeInHierarchy) return;
		foreach (Component component in components)
			if (component is T match) found.Add(match);
		foreach (Transform child in transform.children) child.gameObject.collect(found);
	}

	/// <summary>
	/// Names are compared whole here, while Unity reads a name containing '/' as a hierarchy path.
	/// </summary>
	public static GameObject Find(string name) {
		foreach (GameObject obj in Host.objects)
			if (obj.name == name && !obj.destroyed && obj.activeInHierarchy) return obj;
		return null;
	}
}
