/*
 * Squashes and stretches a play button in a looping pulse, and on tap loads ProgressScene unless
 * InfoScript reports the settings panel open.
 */
using UnityEngine;

public class PlayBtn : MonoBehaviour {

	public PlayBtn()
	{}
    void Start()
    {
        transform.localScale = new Vector3(1.05f, 0.95f, 1);
        iTween.ScaleTo(gameObject, iTween.Hash("x", 0.95f, "y", 1.05f, "easetype", "linear", "looptype", "pingpong", "time", 0.6f));
    } 

    void OnMouseDown()
    {
        if (InfoScript.showSetting == 0)
        {
            AudioManager.playPopButton();
            Application.LoadLevel("ProgressScene");
        }
    }
}
