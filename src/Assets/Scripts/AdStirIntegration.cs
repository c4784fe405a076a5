/*
 * Drives one rewarded-video spot through AdstirVideoReward. Start registers the SDK callbacks and
 * requests a load, Show plays the ad once it is loaded, and the callbacks update the loaded flag
 * and report back to AdsController. Load and Start deactivate the game object, and OnLoad
 * reactivates it.
 */
using UnityEngine;
using System.Collections;

public class AdStirIntegration : MonoBehaviour
{
	const string media = "YOUR_MEDIA_ID";
	const int spot = 1;
	public static AdStirIntegration instance;

	AdstirVideoReward videoReward;
	public bool loaded = false;

	public bool loadError = false;

	public bool videoCompleteFlg = false;

	void Awake()
	{
		instance = this;
		DontDestroyOnLoad (this.gameObject);
	}

	public void Start()
	{
		gameObject.SetActive (false);
		AdstirVideoReward.SetMediaUserID("Please Set Unique User Identifier");
		AdstirVideoReward.Init(media, new int[]{spot});

		AdstirVideoReward.OnLoad = OnLoad;
		AdstirVideoReward.OnFailToLoad = OnFailToLoad;
		AdstirVideoReward.OnStart = OnStart;
		AdstirVideoReward.OnComplete = OnComplete;
		AdstirVideoReward.OnCancel = OnCancel;
		AdstirVideoReward.OnClose = OnClose;

		Load ();
	}

	public void Load()
	{
		Debug.Log ("############### AdStir Load");
		if(loaded == false){
			AdstirVideoReward.Load(spot);
			videoCompleteFlg = false;
			gameObject.SetActive (false);
		}
	}

	public void Show()
	{
		if (loaded) {
			BGMManager.instance.gameObject.GetComponent<AudioSource> ().Pause ();
			InterstitialCompatibilityPlugin.InterstitialCompat ();
			// This runs only when loaded is true, and OnLoad activated the object when it set that
			// flag. StartCoroutine needs an active object, because Unity will not start coroutines
			// on inactive objects.
			StartCoroutine(BeforeShowWait());
		}
	}

	IEnumerator BeforeShowWait(){
		yield return new WaitForSeconds (1f);
		AdstirVideoReward.Show(spot);
	}

	public void OnLoad(int spot)
	{
		Debug.Log("AdStir Loaded.");
		loaded = true;
		gameObject.SetActive (true);
	}

	public void OnFailToLoad(int spot)
	{
		Debug.Log("AdStir Failed to load.");
		loadError = true;
		loaded = false;
		AdsController.instance.LoadVideoAdsReserve ();
	}

	public void OnStart(int spot)
	{
		// Clearing this flag tells AdsController's CheckShowVideo loop that playback began, so it
		// stops waiting before its 10-second fallback.
		AdsController.instance.checkShowAuthenticity = false;
		Debug.Log("AdStir Video Start.");
	}

	public void OnComplete(int spot)
	{
		Debug.Log("Rewarded");
		//動画再生完了時に報酬を付与する
		videoCompleteFlg = true;
		loaded =false;

		// Completion goes through OnClose, so the reward is granted there only when
		// videoCompleteFlg is set. A cancel only restarts the music.
		OnClose (spot);
	}

	public void OnCancel(int spot)
	{
		Debug.Log("Canceld.");
		loaded = false;
		BGMManager.instance.gameObject.GetComponent<AudioSource> ().Play ();
	}

	public void OnClose(int spot)
	{
		Debug.Log("Interstitial Closed.");
		BGMManager.instance.gameObject.GetComponent<AudioSource> ().Play ();

		if(videoCompleteFlg){
			AdsController.instance.VideoAdsComplete ();
		}
	}
}
