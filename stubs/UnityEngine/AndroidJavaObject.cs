// Stand-in for the Unity engine (UnityEngine.AndroidJavaObject): there is no Java VM, so each call is logged and gives the default value.
namespace UnityEngine;

public class AndroidJavaObject {
	internal string className;

	internal AndroidJavaObject() { }

	public AndroidJavaObject(string className, params object[] args) {
		this.className = className;
		log("new " + className, args);
	}

	public void Call(string methodName, params object[] args) => log(className + "." + methodName, args);
	public T Call<T>(string methodName, params object[] args) => reply<T>(className + "." + methodName, args);
	public T CallStatic<T>(string methodName, params object[] args) => reply<T>(className + "." + methodName, args);
	public T GetStatic<T>(string fieldName) => reply<T>(className + "." + fieldName, null);

	public override string ToString() => className;

	static void log(string what, object[] args) => Debug.Log("Android: " + what + (args == null ? "" : "(" + string.Join(", ", args) + ")"));

	static T reply<T>(string what, object[] args) {
		log(what, args);
		if (typeof(T) == typeof(AndroidJavaClass)) return (T)(object)new AndroidJavaClass(what);
		if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject { className = what };
		return default(T);
	}
}
