/*
 * Singleton that scales its own transform every frame by the current screen size over a 1024×768
 * reference, and sets the assigned camera's orthographic size from the screen height. A second
 * instance destroys its own GameObject.
 */
using UnityEngine;

public class ScreenScaler : MonoBehaviour {

	private static ScreenScaler _instance;

	public int screenWidth;
	public int screenHeight;
	int originalWidth;
	int originalHeight;
	public float widthRatio;
	public float heightRatio;
	public GameObject camera;
	private Camera c;

	//Static singleton property
	public static ScreenScaler Instance
	{ get { return _instance; } }

	void Awake()
	{
		//if the singleton hasn't been initialized yet
		if (_instance == null)
		{
			_instance = this;
		}
		else
		{
			Destroy(this.gameObject);
		}
	}
	// Use this for initialization
	void Start () {
		 
		screenWidth = Screen.width;
		screenHeight = Screen.height;
		originalWidth = 1024;
		originalHeight = 768; 
		c = camera.GetComponent<Camera> ();
		c.orthographicSize=3.84f;
	}

	// Update is called once per frame
	void Update () {
		 
		screenWidth = Screen.width;
		screenHeight = Screen.height;
		// At 2048×1536 both ratios are 2.0 and orthographicSize becomes 1536 / 2 / 100 = 7.68; at
		// a 768-pixel height it is 3.84, the same value Start sets.
		widthRatio = ((float)screenWidth / (float)originalWidth);
		heightRatio = ((float)screenHeight / (float)originalHeight);
 
		Transform camTran = gameObject.GetComponent<Transform> ();
 
		camTran.localScale = new Vector3 (widthRatio, heightRatio, 1.0f);

		c.orthographicSize = ((float)screenHeight / 2f )/ 100f;

	}

	public float provideWidthRatio(){
		return widthRatio;
	}
	public float provideHeightRatio(){
		return heightRatio;
	}
}
