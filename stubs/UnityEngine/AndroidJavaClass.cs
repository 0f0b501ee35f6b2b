// Stand-in for the Unity engine (UnityEngine.AndroidJavaClass): there is no Java VM, calls are logged (see AndroidJavaObject).
namespace UnityEngine;

public class AndroidJavaClass : AndroidJavaObject {
	public AndroidJavaClass(string className) {
		this.className = className;
	}
}
