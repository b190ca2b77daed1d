using UnityEngine;
using com.ootii.Messages;

/// <summary>
/// Sits beside SuperAwesomeKidoz on the ads object and tells it when to show ads: the banners when
/// it starts, an interstitial when a question ends ("QUESTIONOVER") and a video when a scene is
/// left ("OnSceneOver"). Like MainAppManager it is kept across scenes, so it hears the games'
/// messages, and a later copy destroys itself. Once a purchase is recorded (ES2 "RemoveAds", or the
/// "OnIAPBought" message) it raises nothing more.
/// </summary>
public class AdManager : MonoBehaviour {

	public static event SuperAwesomeKidoz.SAKidozAdsReturn kidozStartBanners;
	public static event SuperAwesomeKidoz.SAKidozAdsReturn ShowkidozInterstitual;
	public static event SuperAwesomeKidoz.SAKidozAdsReturn SAkidozDestroyBanners;
	public static event SuperAwesomeKidoz.SAKidozAdsReturn SuperAStartBanners;
	public static event SuperAwesomeKidoz.SAKidozAdsReturn ShowSuperAInterstitual;
	public static event SuperAwesomeKidoz.SAKidozAdsReturn ShowSuperAVideo;

	private static AdManager _instance;

	private bool adsRemoved;

	void Awake () {
		if (_instance == null) {
			_instance = this;
			DontDestroyOnLoad (this.gameObject);
		} else {
			Destroy (this.gameObject);
		}
		adsRemoved = ES2.Exists ("RemoveAds") && ES2.Load<int> ("RemoveAds") == 1;
	}

	void OnEnable () {
		MessageDispatcher.AddListener ("QUESTIONOVER", OnQuestionOver, true);
		MessageDispatcher.AddListener ("OnSceneOver", OnSceneOver, true);
		MessageDispatcher.AddListener ("OnIAPBought", OnIAPBought, true);
	}

	void OnDisable () {
		MessageDispatcher.RemoveListener ("QUESTIONOVER", OnQuestionOver, true);
		MessageDispatcher.RemoveListener ("OnSceneOver", OnSceneOver, true);
		MessageDispatcher.RemoveListener ("OnIAPBought", OnIAPBought, true);
	}

	void Start () {
		if (!adsRemoved) {
			if (kidozStartBanners != null) kidozStartBanners ();
			if (SuperAStartBanners != null) SuperAStartBanners ();
		}
	}

	void OnQuestionOver (IMessage rMessage) {
		if (!adsRemoved && ShowSuperAInterstitual != null) ShowSuperAInterstitual ();
	}

	void OnSceneOver (IMessage rMessage) {
		if (!adsRemoved && ShowSuperAVideo != null) ShowSuperAVideo ();
	}

	void OnIAPBought (IMessage rMessage) {
		adsRemoved = true;
	}
}
