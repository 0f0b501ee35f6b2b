// Stand-in for the Unity engine (UnityEngine.AudioSource): plain data, no sound.
namespace UnityEngine;

public class AudioSource : Behaviour {
	bool paused;

	public AudioClip clip { get; set; }
	public float volume { get; set; } = 1;
	public float pitch { get; set; } = 1;
	/// <summary>
	/// Unlike Unity, a finished clip never clears isPlaying here.
	/// </summary>
	public bool isPlaying { get; private set; }
	public AudioRolloffMode rolloffMode { get; set; }
	public bool playOnAwake { get; set; } = true;

	public void Play() { isPlaying = true; paused = false; }
	public void Stop() { isPlaying = false; paused = false; }

	public void Pause() {
		if (isPlaying) { isPlaying = false; paused = true; }
	}

	public void UnPause() {
		if (paused) Play();
	}
}
