/*
 * Plays each clip through its own AudioSource, added to this object the first time the clip is
 * used and reused after that. pauseAll and unPauseAll reach every clip that has played at least
 * once.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundHandler : MonoBehaviour {
	public static SoundHandler self;

	public AudioClip clip_water_external;
	public AudioClip clip_touch;
	public AudioClip clip_gear_up;
	public AudioClip clip_gear_down;
	public AudioClip clip_stall;
	public AudioClip[] clip_chatter;

	Dictionary<AudioClip, AudioSource> sources = new Dictionary<AudioClip, AudioSource>();

	void Awake() {
		self = this;
	}

	static AudioSource sourceFor(AudioClip inClip) {
		AudioSource source;
		// A replayed clip restarts on its own source instead of overlapping a second copy.
		if(!self.sources.TryGetValue(inClip, out source)) {
			source = self.gameObject.AddComponent<AudioSource>();
			source.clip = inClip;
			self.sources[inClip] = source;
		}
		return source;
	}

	public static void playClip(AudioClip inClip, bool inPlay, float inVolume = 1) {
		AudioSource source = sourceFor(inClip);
		if(inPlay) {
			source.volume = inVolume;
			source.Play();
		}
		else {
			source.Stop();
		}
	}

	public static void pauseAll() {
		foreach(AudioSource source in self.sources.Values) {
			source.Pause();
		}
	}

	public static void unPauseAll() {
		foreach(AudioSource source in self.sources.Values) {
			source.UnPause();
		}
	}

	public static void playChatter() {
		// Picks a chatter clip by scaling the random value by the number of clips.
		playClip(self.clip_chatter[(int)(Random.value * self.clip_chatter.Length)], true);
	}
}
