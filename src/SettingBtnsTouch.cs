/*
 * Handles taps on the settings buttons, where btnNumber picks the action: 2 slides the credits
 * group in, 5 toggles background music, 3, 4 and 6 open web pages, and 1, 7 and 8 only log. Start
 * finds the objects that buttons 2 and 5 use, so the MusicManager object has to exist when button
 * 5 starts. The music choice is kept in PlayerPrefs under "music".
 */
using UnityEngine;
using TMPro;

public class SettingBtnsTouch : MonoBehaviour {
	public int btnNumber;
	private GameObject musicManager;
	private GameObject musicText;
	private GameObject callCredits;

	void Start () {
		if (btnNumber == 2) {
			callCredits = GameObject.Find ("CreditGroup");
		} else if(btnNumber==5){
			musicManager = GameObject.Find("MusicManager");
			AudioSource child = musicManager.GetComponent<AudioSource>();

			musicText = GameObject.Find ("settingGroup/blackBg/gameboard/musicon-off-btn/musicText");
			musicText.GetComponent<TextMeshPro> ().text = "On";

			// 1 is on and 2 is off, as MusicManager reads them. Any other value, such as 0 before
			// MusicManager's first Start, leaves the text "On" and does not touch playback.
			if(PlayerPrefs.GetInt("music")==1){
				musicText.GetComponent<TextMeshPro> ().text = "On";
				child.Play();
			}else if(PlayerPrefs.GetInt("music")==2){
				musicText.GetComponent<TextMeshPro> ().text = "Off";
				child.Stop();
			}
		}
	}

	void OnMouseDown(){
		if (btnNumber == 5) {
			AudioSource child = musicManager.GetComponent<AudioSource>();

			print(PlayerPrefs.GetInt("music"));
			// A tap swaps the stored 1 and 2 and updates the text and playback together; any other
			// stored value makes the tap do nothing.
			if(PlayerPrefs.GetInt("music")==1){ // an
				PlayerPrefs.SetInt("music", 2);
				musicText.GetComponent<TextMeshPro> ().text = "Off";
				child.Stop();
			}else if(PlayerPrefs.GetInt("music")==2){ // aus
				PlayerPrefs.SetInt("music", 1);
				child.Play();
				musicText.GetComponent<TextMeshPro> ().text = "On";
			}
		}else if (btnNumber == 2) {
			// showCredit keeps the group from sliding in twice; iTween moves it to x 0 over one
			// second, and hideCredits sets the flag back to 0.
			if (InfoScript.showCredit == 0) {
				InfoScript.showCredit = 1;
				iTween.MoveTo (callCredits, iTween.Hash ("x", 0f, "time", 1));
			}
		} else if (btnNumber == 1) {
				Debug.Log("RESTORE IAP");
			} else if (btnNumber == 3) {
						Application.OpenURL ("https://social.example/studio-apps");
				} else if (btnNumber == 4) {
						if (KeySettings.platform == "iOS") {
								Application.OpenURL ("https://apps.example/us/artist/studio/id000000000");
						} else if (KeySettings.platform == "Gplay") {
								Application.OpenURL ("https://store.example/developer?id=studio&hl=en");
						}
				} else if (btnNumber == 6) {
					Application.OpenURL ("http://studio.example/privacy-policy/");
				} else if (btnNumber == 7) {
					if (KeySettings.platform == "iOS") {
						Debug.Log ("RATE ME IOS");
					} else if (KeySettings.platform == "GPlay") {			
						Debug.Log ("RATE ME GPlay");
					}
				} else if (btnNumber == 8) {
					Debug.Log ("CONTACT US");
				} 
	}

	/// <summary>
	/// Looks CreditGroup up again because callCredits is set in Start only for button 2; it moves
	/// the group back to x -10.5 over one second.
	/// </summary>
	public void hideCredits(){
		
		if (InfoScript.showCredit == 1) {
			InfoScript.showCredit = 0;
			callCredits = GameObject.Find ("CreditGroup");

			iTween.MoveTo (callCredits, iTween.Hash ("x", -10.5f, "time", 1));
		}
	}

}
