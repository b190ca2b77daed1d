using UnityEngine;

/// <summary>
/// Plays the pop of a pressed button. Every scene holds one, since buttons call it in each scene;
/// the call is static and plays on the AudioSource of the instance that woke last.
/// </summary>
public class AudioManager : MonoBehaviour {
	private static AudioSource audioPlayer;

	void Awake () {
		audioPlayer = gameObject.GetComponent<AudioSource> ();
	}

	public static void playPopButton () {
		audioPlayer.clip = Resources.Load ("audio/effects/pop-button", typeof(AudioClip)) as AudioClip;
		audioPlayer.Play ();
	}
}
