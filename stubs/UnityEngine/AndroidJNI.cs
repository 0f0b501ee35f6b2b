// Stand-in for the Unity engine (UnityEngine.AndroidJNI): there is no Java VM to attach to.
namespace UnityEngine;

public static class AndroidJNI {
	public static int AttachCurrentThread() => 0;
}
