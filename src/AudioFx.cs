using UnityEngine;

/// <summary>
/// Speaks the praise after a right answer or the nudge after a wrong one. Like QuestionAnswerAudio,
/// the calls are static and play on the AudioSource of the instance that woke last.
/// </summary>
public class AudioFx : MonoBehaviour {
	private static AudioSource audioPlayer;

	void Awake () {
		audioPlayer = gameObject.GetComponent<AudioSource> ();
	}

	public static void playCorrectAudio () {
		audioPlayer.clip = Resources.Load ("audio/fx/correct", typeof(AudioClip)) as AudioClip;
		audioPlayer.Play ();
	}

	public static void playWrongAudio () {
		audioPlayer.clip = Resources.Load ("audio/fx/wrong", typeof(AudioClip)) as AudioClip;
		audioPlayer.Play ();
	}
}
