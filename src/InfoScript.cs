/*
 * Slides the settingGroup object up to y 0 or down to y -8 over one second on each tapSettings
 * call, and tracks whether it is open in the static showSetting; nothing happens while showCredit
 * is nonzero.
 */
using UnityEngine;

public class InfoScript : MonoBehaviour {

public static int showSetting = 0, showCredit;

public string BtnName;

private GameObject settingObject;
		// Use this for initialization
		void Start () {
			showSetting = 0;
			BtnName = "setting";

			settingObject = GameObject.Find("settingGroup");

		}
	
    public void tapSettings(string tapString)
    {
        if (showSetting == 0&&showCredit==0)
        {
			showSetting = 1;

			iTween.MoveTo(settingObject,iTween.Hash("y",0f,"time",1));
        }
        else if (showSetting == 1&&showCredit==0)
        {
			showSetting = 0;

			iTween.MoveTo(settingObject,iTween.Hash("y",-8f,"time",1));
        }

    }
}
