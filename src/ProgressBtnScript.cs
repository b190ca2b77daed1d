using UnityEngine;

public class ProgressBtnScript : MonoBehaviour
{
    public int buttonNumber;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// The argument shadows the buttonNumber field. The level comes from the argument.
    /// </summary>
    public void goToGame(int buttonNumber)
    {
        Debug.Log("Button " + buttonNumber + " Pressed");
        AudioManager.playPopButton();
		// Set before loading so GameScene reads it from the persistent MainAppManager.
		MainAppManager.Instance.setLevel (buttonNumber);
		Application.LoadLevel("GameScene");
    }

}
