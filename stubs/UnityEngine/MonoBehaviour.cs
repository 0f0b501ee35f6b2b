// Stand-in for the Unity engine (UnityEngine.MonoBehaviour): the host loop sends its messages by name.
namespace UnityEngine;

public class MonoBehaviour : Behaviour {
}
