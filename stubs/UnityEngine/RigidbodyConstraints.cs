// Stand-in for the Unity engine (UnityEngine.RigidbodyConstraints): Unity's names and values.
namespace UnityEngine;

public enum RigidbodyConstraints {
	None = 0,
	FreezeAll = 126,
}
