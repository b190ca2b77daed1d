/*
 * Keeps one background-music player alive across scene loads, caps the frame rate at 30, and
 * starts or stops its AudioSource from the "music" PlayerPrefs value.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour
{

    private static MusicManager _instance;

    public static MusicManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<MusicManager>();
                DontDestroyOnLoad(_instance.gameObject);
            }
            return _instance;
        }
    }

    public bool musicStatus;
    // Use this for initialization

    //put me on a game object in the first scene of your game!
	void Awake () 
	{
		Application.targetFrameRate = 30;

		if (_instance == null)
		{
			_instance = this;
			DontDestroyOnLoad(this);
		}
		else
		{
			if (this != _instance)
				Destroy(this.gameObject);
		}
	}
	
	void Start () 
	{
		print (PlayerPrefs.GetInt("music"));
		// GetInt returns 0 when the key was never set, so on first run the code stores 1 and
		// plays. A stored 1 plays and a stored 2 stops. Any other value leaves the source and
		// musicStatus as they were.
		if (PlayerPrefs.GetInt("music") == 0)
		{
			PlayerPrefs.SetInt("music", 1);
			GetComponent<AudioSource>().Play();
			musicStatus = true;
		}
		else if (PlayerPrefs.GetInt("music") == 1)
		{
			GetComponent<AudioSource>().Play();
			musicStatus = true;
		}
		else if (PlayerPrefs.GetInt("music") == 2)
		{
			GetComponent<AudioSource>().Stop();
			musicStatus = false;
		}
	}
}
