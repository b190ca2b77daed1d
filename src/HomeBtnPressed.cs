/*
 * Pulses a home button between 0.85 and 0.75 scale; on tap it plays a pop sound, loads
 * LevelScreenScene, and sets the MusicManager object's audio volume to full if that object exists.
 */
using UnityEngine;

public class HomeBtnPressed : MonoBehaviour {

	public HomeBtnPressed()
	{}
    void Start()
    {
        transform.localScale = new Vector3(0.85f, 0.85f, 1);
        iTween.ScaleTo(gameObject, iTween.Hash("x", .75f, "y", .75f, "easetype", "linear", "looptype", "pingpong", "time", 0.6f));

    }
    void OnMouseDown()
    {
        AudioManager.playPopButton();
        Application.LoadLevel("LevelScreenScene");

        if (GameObject.Find("MusicManager"))
        {
            GameObject.Find("MusicManager").GetComponent<AudioSource>().volume = 1;
        }
    }
}
