// Stand-in for the Unity engine (UnityEngine.AndroidJavaProxy): there is no Java VM, so nothing calls it.
namespace UnityEngine;

public class AndroidJavaProxy {
	string javaInterface;

	public AndroidJavaProxy(string javaInterface) {
		this.javaInterface = javaInterface;
	}

	public override string ToString() => javaInterface;
}
