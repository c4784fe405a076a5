/*
 * Drives banner, interstitial, icon and rewarded video ads from one persistent singleton. setup
 * waits up to about 3 s for AdsSettingData to choose bannerKind, prepares that network and shows
 * its banner. CheckVideoAds then picks a video network, and each network's load loop falls back to
 * the other on error. Show_VideoAds plays whatever is ready, videoAdsComplete grants the reward
 * and reloads, and Update offers the ZenroTroStartAd once a minute.
 */
using UnityEngine;
using NendUnityPlugin.AD;
using System.Collections;

public class AdsControllerOldver : MonoBehaviour {
	public static AdsControllerOldver instance;
	//nend
	public NendUnityPlugin.AD.NendAdIcon nendIcon1, nendIcon2;
	public GameObject nendBannerObj;
	public GameObject nendBigBannerObj;
	public GameObject nendInterstitialObj;

	//AdGeneBanner
	private bool ADGBannerInitFlg;

	//Eball
	public EballBannerViewObject EBallBanner;
	public EballIntRectangleViewObject rectangleView;

	//tapjoy動画
	public bool videoLoadError;

	//最新バナーの種類
	public AdsSettingData movieData;
	/// <summary>
	/// Selects the network for banner and interstitial calls: 0 and 2 use the nend objects, 3 uses
	/// ADGUnitySDK, and 4 uses the Eball banner with the nend interstitial. Any other value makes
	/// the banner calls do nothing.
	/// </summary>
	public int bannerKind;
	/// <summary>
	/// Update sets this the first time a second has passed, so Update starts CheckVideoAds just
	/// once; setup and videoAdsComplete start it separately.
	/// </summary>
	public bool checkVideoFlg;
	float sec;

	//ハッピーゲーマーの広告
	public float zenroTroAdsSec;
	/// <summary>
	/// Once true, ZenroTroAds adds nothing more; this class never clears it.
	/// </summary>
	public bool zenroTroAdsBeing;

	//任意
	void Awake() {
		instance = this;
		DontDestroyOnLoad (gameObject);
	}
	//任意
	void Start () {
		StartCoroutine (setup ());
		StartCoroutine (ZenroTroStartAdData.LoadMasters ());
	}
	//任意
	IEnumerator setup (){
		StartCoroutine (AdsSettingData.loadFromWWW ());
		TapjoyIntegration.Init();
		// Polls every 0.1 s until Masters arrives or timeout passes 3. If Masters stays null,
		// bannerKind keeps its current value, 0 by default, which selects nend.
		float timeout = 0.0f;
		while (true) {
			if(AdsSettingData.Masters != null || 3.0f < timeout){
				break;
			}
			yield return new WaitForSeconds(0.1f);
			timeout += 0.1f;
		}
		if(AdsSettingData.Masters != null){
			bannerKind = AdsSettingData.RefreshBannerKind();
		}

		// The ADG interstitial is prepared only for kind 3, the only kind whose showInterstitial
		// uses it.
		if (bannerKind == 3) {
			ADGUnitySDK.initInterADG ();
		}
		if(bannerKind == 4){
			// The Eball banner must exist before bannerShow, which calls SetVisibility on it for
			// kind 4.
			GameObject EballBannerObj = Instantiate(Resources.Load<GameObject>("EballBanner"));
			EBallBanner = EballBannerObj.GetComponent<EballBannerViewObject>();
		}
		bannerShow();



		NendAdInterstitial.Instance.Load("YOUR_NEND_API_KEY", "YOUR_NEND_SPOT_ID");

		StartCoroutine(CheckVideoAds ());
	}
	//任意
	public void showInterstitial(){
		if (bannerKind == 2 || bannerKind == 0) {
			NendAdInterstitial.Instance.Show ();
		} else if (bannerKind == 3) {
			ADGUnitySDK.showInterADG ();
		} else if (bannerKind == 4) {
			NendAdInterstitial.Instance.Show ();
		}
	}
	//任意
	public void bannerShow(){
		if(bannerKind == 2 || bannerKind == 0){
			nendBannerObj.GetComponent<NendAdBanner>().Show();
		}else if(bannerKind == 3){
			// initADG runs only on the first show; later calls just show the banner again.
			if (!ADGBannerInitFlg) {
				ADGBannerInitFlg = true;
				ADGUnitySDK.initADG();
				ADGUnitySDK.showADG();
			} else {
				ADGUnitySDK.showADG();
			}
		} else if(bannerKind == 4){
			EBallBanner.SetVisibility(true);
		}
	}
	//任意
	public void bannerHide(){
		if(bannerKind == 2 || bannerKind == 0){
			nendBannerObj.GetComponent<NendAdBanner>().Hide();
		}else if(bannerKind == 3){
			ADGUnitySDK.hideADG();
		} else if(bannerKind == 4){
			EBallBanner.SetVisibility(false);
		}
	}
	//WIN後　スペシャルイベント用
	public void bigBannerShow(){
		nendBigBannerObj.GetComponent<NendAdBanner>().Show();
	}
	//WIN後　スペシャルイベント用
	public void bigBannerHide(){
		nendBigBannerObj.GetComponent<NendAdBanner>().Hide();
	}
	//任意　IconShowとIconHideは6面以降には書かない！タイトルとメインで作動しない場合があるので念の為IconのNullチェックで判定
	public void IconShow1(){
		// Icons appear only once tutoProgress equals 999, while hiding has no such condition.
		if (UserData.instance.data.tutoProgress == 999 && nendIcon1 != null) {
			nendIcon1.Show ();
		}
	}
	public void IconHide1(){
		if (nendIcon1 != null) {
			nendIcon1.Hide ();
		}
	}
	public void IconShow2(){
		if (UserData.instance.data.tutoProgress == 999 && nendIcon2 != null) {
			nendIcon2.Show ();
		}
	}
	public void IconHide2(){
		if (nendIcon2 != null) {
			nendIcon2.Hide ();
		}
	}
	/// <summary>
	/// Masters choose the video network: movie id 0 starts TapjoyLoad and id 1 starts AdStirLoad,
	/// with any other id loading nothing. Without masters it falls back to TapjoyLoad. The
	/// coroutine returns without waiting for the load.
	/// </summary>
	public IEnumerator CheckVideoAds ()
	{
		Debug.Log ("#################AdsController.CheckVideoAds呼ばれた！！！！！");
		if (AdsSettingData.Masters != null) {
			instance.movieData = AdsSettingData.MasterByID (AdsSettingData.RefreshMovieKind ());
			Debug.Log ("#################AdsController.instance.movieData.id:" + instance.movieData.id);
			if (instance.movieData.id == 0) {
				StartCoroutine(TapjoyLoad());
			} else if (instance.movieData.id == 1) {
				StartCoroutine(AdStirLoad());
			}
		} else {
			StartCoroutine (TapjoyLoad ());
			Debug.Log ("#################AdsController.CheckVideoAdsでURL取れなかったからTapjoyロードしたよ！！！！！");
		}
		yield return null;
	}
	/// <summary>
	/// Requests a video about every 3 s (a 2 s wait, a check, then a 1 s wait) until content is
	/// ready. On a load error it switches movieData to id 1 and starts AdStirLoad, unless AdStir
	/// has also failed, in which case it stops with nothing loaded.
	/// </summary>
	IEnumerator TapjoyLoad (){
		while (true) {
			TapjoyIntegration.LoadContent_video ();
			yield return new WaitForSeconds (2);
			if (TapjoyIntegration.placement_Video.IsContentReady ()) {
				break;
			} else {
				if (TapjoyIntegration.loadError_Video) {
					if(AdStirIntegration.instance.loadError){
						yield break;
					}
					instance.movieData = AdsSettingData.MasterByID(1);
					StartCoroutine(AdStirLoad());
					break;
				}
			}
			yield return new WaitForSeconds (1);
		}
	}
	/// <summary>
	/// Mirrors TapjoyLoad: success needs loaded without loadError. On error it switches back to
	/// TapjoyLoad with movieData id 0, unless the Tapjoy video has also failed.
	/// </summary>
	IEnumerator AdStirLoad (){
		Debug.Log ("########### AdStir Load");
		while (true) {
			AdStirIntegration.instance.Load ();
			Debug.Log ("########### AdStir Loading");
			yield return new WaitForSeconds (2);
			if(!AdStirIntegration.instance.loadError && AdStirIntegration.instance.loaded){
				Debug.Log ("########### AdStir Load Success");
				break;
			}else
			{
				if (AdStirIntegration.instance.loadError){
					Debug.Log ("########### AdStir Load Error");
					if (TapjoyIntegration.loadError_Video) {
						yield break;
					}
					instance.movieData = AdsSettingData.MasterByID(0);
					StartCoroutine(TapjoyLoad());
					break;
				}
			}
			yield return new WaitForSeconds (1);
		}
	}
	/// <summary>
	/// Plays the chosen network's video if it is ready and otherwise the other network's. With no
	/// masters it tries Tapjoy, then AdStir, and if neither is ready it grants the reward through
	/// videoAdsComplete anyway.
	/// </summary>
	public void Show_VideoAds ()
	{
		Debug.Log ("########### AdsContllerのShow_videoAds呼ばれた！");
		if (AdsSettingData.Masters != null) {
			if (instance.movieData.id == 0) {
				Debug.Log ("########### AdsContllerのShow_videoAds、ID=0の処理呼ばれた！");
				if (TapjoyIntegration.placement_Video.IsContentReady ()) {
					TapjoyIntegration.showContent_video ();
				} else {
					AdStirIntegration.instance.Show ();
				}
			} else if (instance.movieData.id == 1) {
				Debug.Log ("########### AdsContllerのShow_videoAds、ID=1の処理呼ばれた！");
				if (AdStirIntegration.instance.loaded) {
					AdStirIntegration.instance.Show ();
				} else {
					TapjoyIntegration.showContent_video ();
				}
			}
		} else {
				if (TapjoyIntegration.placement_Video.IsContentReady ()) {
				Debug.Log ("########### AdsContllerのShow_videoAds、Tapjoy保険showの処理呼ばれた！");
					//TapjoyでVideoの再生準備ができていればそのまま再生
						TapjoyIntegration.showContent_video ();

				} else {
					if (AdStirIntegration.instance.loaded) {
						Debug.Log ("########### AdsContllerのShow_videoAds、アドステア保険showの処理呼ばれた！");
						//Tapjoyで再生準備ができず、Adstirで再生準備ができていればAdstirで再生
							AdStirIntegration.instance.Show ();

					} else {
						Debug.Log ("########### AdsContllerのShow_videoAds、最終保険処理（complete扱い）呼ばれた！");
					//どちらのVideo広告アドも取れなかった場合は、Completeメソッドを強制的に呼ぶ
							videoAdsComplete ();
							instance.setup ();
						}
				}
			}
	}
	/// <summary>
	/// Reward: maxLife grows by 5 and tapLife is refilled to it, e.g. 20 becomes 25 and 25, so the
	/// life ring fill is 25/25 = 1. The data is then saved and the next video starts loading.
	/// </summary>
	public void videoAdsComplete ()
	{
			UserData.instance.data.maxLife += 5;
			UserData.instance.data.tapLife = UserData.instance.data.maxLife;
			UserData.instance.data.videoViewCounts += 1;
			UserData.Save ();
			StatusController.instance.lifeCircle.fillAmount = (float)UserData.instance.data.tapLife / UserData.instance.data.maxLife;
			Main.instance.UpdateExpArea ();
			StartCoroutine (CheckVideoAds ());
	}

	public void ZenroTroAds(){

		// The start ad needs an object named Controller and a completed story, and it is added at
		// most once.
		if (GameObject.Find ("Controller") && UserData.instance.data.storyComplete) {
			if(zenroTroAdsBeing == true){
				return;
			}
			UGUITools.LoadAndAddChild (Main.instance.uiroot, "ZenroTroStartAd");
			zenroTroAdsBeing = true;
		}
	}

	void OnApplicationQuit(){
		ADGUnitySDK.finishADG ();
	}
	void Update (){
		sec += Time.deltaTime;
		if (sec > 1) {
			sec = 0;
			if(checkVideoFlg == false){
				checkVideoFlg = true;
				StartCoroutine(CheckVideoAds());
			}
		}

		// Every 60 s of play it tries ZenroTroAds; the conditions there decide whether anything
		// appears.
		zenroTroAdsSec += Time.deltaTime;
		if (zenroTroAdsSec > 60) {
			zenroTroAdsSec = 0;
			ZenroTroAds();
		}
	}
}
