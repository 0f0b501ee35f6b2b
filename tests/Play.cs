using System;
using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public static class Play {
	public static void boot(RuntimePlatform platform = RuntimePlatform.LinuxPlayer) {
		reset(typeof(Host).Assembly);
		reset(typeof(Persistent).Assembly);
		Application.platform = platform;
		Scenes.register();
		Application.LoadLevel(0);
		frames(2);
	}

	static void reset(Assembly assembly) {
		foreach(Type type in assembly.GetTypes()) {
			if(type.ContainsGenericParameters) {
				continue;
			}
			foreach(FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)) {
				if(!field.IsLiteral && !field.IsInitOnly) {
					field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
				}
			}
			type.TypeInitializer?.Invoke(null, null);
		}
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
}
