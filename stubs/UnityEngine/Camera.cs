// Stand-in for the Unity engine (UnityEngine.Camera): a plain orthographic mapping, no rendering.
namespace UnityEngine;

public class Camera : Behaviour {
	public float orthographicSize { get; set; } = 1;

	public Vector3 ScreenToWorldPoint(Vector3 position) {
		float aspect = (float)Screen.width / Screen.height;
		return transform.position
			+ transform.right * ((position.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect)
			+ transform.up * ((position.y / Screen.height - 0.5f) * 2 * orthographicSize)
			+ transform.forward * position.z;
	}
}
