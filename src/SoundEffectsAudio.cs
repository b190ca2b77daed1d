using UnityEngine;

/// <summary>
/// Plays the chime for a right answer or the buzz for a wrong one, on its own AudioSource so it can
/// sound over AudioFx's voice. The calls are static, as in AudioFx.
/// </summary>
public class SoundEffectsAudio : MonoBehaviour {
	private static AudioSource audioPlayer;

	void Awake () {
		audioPlayer = gameObject.GetComponent<AudioSource> ();
	}

	public static void playPositiveAudio () {
		audioPlayer.clip = Resources.Load ("audio/effects/positive", typeof(AudioClip)) as AudioClip;
		audioPlayer.Play ();
	}

	public static void playNegativeAudio () {
		audioPlayer.clip = Resources.Load ("audio/effects/negative", typeof(AudioClip)) as AudioClip;
		audioPlayer.Play ();
	}
}
