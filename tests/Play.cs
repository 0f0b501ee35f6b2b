/*
 * Drives the game headlessly for tests, one frame at a time. The static constructor snapshots each
 * non-const, non-readonly static field of the non-generic types in the two game assemblies, once.
 * boot writes that snapshot back and loads the first scene, so each test calls boot before
 * stepping frames. Because all tests share this static state, parallel test runs are turned off.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public static class Play {
	static List<(FieldInfo, object)> fresh = new List<(FieldInfo, object)>();

	static Play() {
		foreach(Assembly assembly in new Assembly[] {typeof(Host).Assembly, typeof(Persistent).Assembly}) {
			foreach(Type type in assembly.GetTypes()) {
				if(!type.ContainsGenericParameters) {
					// Running the class constructor first means the snapshot holds initialised
					// values, not defaults.
					RuntimeHelpers.RunClassConstructor(type.TypeHandle);
					foreach(FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)) {
						if(!field.IsLiteral && !field.IsInitOnly) {
							fresh.Add((field, field.GetValue(null)));
						}
					}
				}
			}
		}
	}

	public static void boot(RuntimePlatform platform = RuntimePlatform.LinuxPlayer) {
		foreach((FieldInfo field, object value) in fresh) {
			// Arrays are cloned, and other non-string collections are replaced by a new empty
			// instance of their type, so a test's changes don't reach the snapshot.
			field.SetValue(null, value is Array array ? array.Clone() : value is IEnumerable && !(value is string) ? Activator.CreateInstance(value.GetType()) : value);
		}
		Application.platform = platform;
		Scenes.register();
		Application.LoadLevel(0);
		frames(2);
	}

	public static void frames(int count, params KeyCode[] keys) {
		for(int i = 0; i < count; i++) {
			Host.frame(keys);
		}
	}

	public static Motorcycle_Controller startLevel(int level = 0) {
		LevelManager.currentLevelID = level;
		frames(1, KeyCode.Return);
		frames(5);
		return Motorcycle_Controller.self;
	}

	public static void throttle(float amount) {
		ControlHandler.self.throttleStick.pos = new Vector2(0, amount);
	}

	public static void hoverAt(Motorcycle_Controller plane, Vector3 position) {
		plane.transform.position = position;
		plane.body.velocity = Vector3.zero;
		throttle(0.45f);
	}

	public static void takeOff() {
		throttle(1);
		frames(150);
	}

	public static void climbToAeroplaneMode() {
		frames(40, KeyCode.W);
		frames(300);
		frames(1, KeyCode.Space);
	}

	public static void rescue(Motorcycle_Controller plane, int saved) {
		hoverAt(plane, new Vector3(-0.5f, 1.6f, 45));
		// Stops after 1000 frames without failing; callers assert the count themselves.
		for(int i = 0; i < 1000 && plane.passengersCollected < saved; i++) {
			frames(1);
		}
	}
}
