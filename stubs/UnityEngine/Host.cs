// The host program's side of the engine stand-in (not Unity API): scene builders by index and the frame loop.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine;

public static class Host {
	internal static List<GameObject> objects = new List<GameObject>();
	internal static List<Component> components = new List<Component>();
	internal static int levelToLoad = -1;
	internal static List<(int, AsyncOperation)> additiveLoads = new List<(int, AsyncOperation)>();
	internal static bool inFixedStep;
	static bool building;
	static float fixedTime;
	static List<Object> doomed = new List<Object>();
	static Dictionary<int, Action> scenes = new Dictionary<int, Action>();
	static Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

	public static void addScene(int index, Action build) => scenes[index] = build;

	public static void frame(params KeyCode[] held) {
		Input.heldBefore = Input.held;
		Input.held = new HashSet<KeyCode>(held);
		Time.frameCount++;
		Time.frameDelta = 0.02f * Time.timeScale;
		Time.time += Time.frameDelta;
		endFrame();
		foreach (Component c in components.ToArray()) {
			if (c.awoken && !c.started && live(c)) {
				c.started = true;
				send(c, "Start");
			}
		}
		fixedTime += Time.frameDelta;
		while (fixedTime >= 0.0199999f) {
			inFixedStep = true;
			sendAll("FixedUpdate");
			Physics.step();
			inFixedStep = false;
			fixedTime -= 0.02f;
		}
		sendAll("Update");
		sendAll("LateUpdate");
		endFrame();
	}

	static bool live(Component c) => c is MonoBehaviour m && m.enabled && !c.pending && c.gameObject.activeInHierarchy;

	static void sendAll(string message) {
		foreach (Component c in components.ToArray())
			if (c.started && live(c)) send(c, message);
	}

	static void send(Component c, string message) {
		if (!messages.TryGetValue((c.GetType(), message), out MethodInfo method)) {
			for (Type t = c.GetType(); method == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
				method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			messages[(c.GetType(), message)] = method;
		}
		try {
			method?.Invoke(c, null);
		}
		catch (TargetInvocationException e) {
			Debug.LogError(e.InnerException);
		}
	}

	internal static void awake(Component c) {
		if (building) return;
		c.awoken = true;
		send(c, "Awake");
	}

	internal static void awakePending() {
		if (building) return;
		foreach (Component c in components.ToArray())
			if (!c.awoken && !c.pending && c.gameObject.activeInHierarchy) awake(c);
	}

	internal static void doom(Object obj) {
		doomed.Add(obj);
		mark(obj);
	}

	static void mark(Object obj) {
		obj.pending = true;
		if (obj is GameObject g) {
			foreach (Component c in g.components) c.pending = true;
			foreach (Transform child in g.transform.children) mark(child.gameObject);
		}
	}

	static void kill(Object obj) {
		obj.destroyed = true;
		if (obj is Component c) {
			c.gameObject.components.Remove(c);
			components.Remove(c);
		}
		if (obj is GameObject g) {
			objects.Remove(g);
			g.transform.parentTransform?.children.Remove(g.transform);
			foreach (Transform child in g.transform.children.ToArray()) kill(child.gameObject);
			foreach (Component k in g.components.ToArray()) kill(k);
		}
	}

	static void flush() {
		Object[] list = doomed.ToArray();
		doomed.Clear();
		foreach (Object obj in list) kill(obj);
	}

	static void build(int index) {
		building = true;
		scenes[index]();
		building = false;
		awakePending();
	}

	static void endFrame() {
		flush();
		if (levelToLoad >= 0) {
			int index = levelToLoad;
			levelToLoad = -1;
			if (!scenes.ContainsKey(index)) Debug.LogError("Level " + index + " couldn't be loaded: no scene builder for it");
			else {
				foreach (GameObject g in objects.ToArray())
					if ((object)g.transform.parent == null && !g.kept) doom(g);
				flush();
				build(index);
			}
		}
		(int, AsyncOperation)[] additive = additiveLoads.ToArray();
		additiveLoads.Clear();
		// Queued additive loads are built and marked done at the next endFrame, within the host
		// frame that queued them, unlike Unity, where an async load's isDone stays false for at
		// least a frame.
		foreach ((int index, AsyncOperation operation) in additive) {
			build(index);
			operation.isDone = true;
		}
	}
}
