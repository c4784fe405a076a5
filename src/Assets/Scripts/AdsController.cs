using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using NendUnityPlugin.AD;

public class AdsController : MonoBehaviour {

	public static AdsController instance;

	int AdsKindId;
	int VideoAdsKindId;
	GameObject BannerObj;
	GameObject InterstitialObj;

	public NendAdIcon nendIcon1;
	public NendAdIcon nendIcon2;

	public float zenroTroAdsSec = 0f;
	public bool zenroTroAdsBeing = false;

	bool doneSetUpBannerAndInterstitial = false;

	public bool checkShowAuthenticity = false;
	bool CheckingShowVideo = false;

	public bool LoadedAdstirVideoPrefab = false;
	public bool LoadedSmaAdVideoPrefab = false;
	List<int> errorVideoIds = new List<int>();

	bool firstResume = false;

	void Awake(){
		instance = this;
		DontDestroyOnLoad (this.gameObject);
	}

	private void Start()
	{
		StartCoroutine (AdsSettingData.loadFromWWW());
		StartCoroutine (ZenroTroStartAdData.LoadMasters ());
		StartCoroutine(SetUp ());
	}

	IEnumerator SetUp(){
		float timeout = 0f;
		while(true){
			if(AdsSettingData.Masters != null || timeout > 3f){
				break;
			}
			yield return new WaitForSeconds (0.1f);
			timeout+=0.1f;
		}

		SetUpNex8 ();
		SetUpBannerAndInterstitial ();
		SetUpVideoAds ();
		SetUpGoodAd ();
		SetUpOfferWall ();
	}

	void SetUpNex8(){
		#if UNITY_IPHONE
		TrackingHelper.Nex8InitTracking();
		#endif
	}

	void SetUpBannerAndInterstitial(){
		AdsKindId = AdsSettingData.RefreshBannerKind ();
		switch(AdsKindId){
		case 3:
			BannerObj=Instantiate(Resources.Load<GameObject>("NendBanner_normal"));
			InterstitialObj=Instantiate(Resources.Load<GameObject>("NendAdInterstitial_CustomVer"));
			break;
		
		case 4:
			ADGUnitySDK.initADG ();
			ADGUnitySDK.initInterADG ();
			break;
		
		case 5:
			BannerObj=Instantiate(Resources.Load<GameObject>("EballBanner"));
			InterstitialObj=Instantiate(Resources.Load<GameObject>("NendAdInterstitial_CustomVer"));
			break;

		default:
			BannerObj=Instantiate(Resources.Load<GameObject>("NendBanner_normal"));
			InterstitialObj=Instantiate(Resources.Load<GameObject>("NendAdInterstitial_CustomVer"));
			break;
		}

		doneSetUpBannerAndInterstitial = true;
		ShowBanner ();
	}

	public void ShowBanner(){
		if(!doneSetUpBannerAndInterstitial){return;}
		switch(AdsKindId){
		case 3:
			BannerObj.GetComponent<NendAdBanner>().Show ();
			break;
		
		case 4:
			ADGUnitySDK.showADG ();
			break;
		
		case 5:
			BannerObj.GetComponent<EballBannerViewObject>().SetVisibility (true);
			break;
		
		default:
			BannerObj.GetComponent<NendAdBanner>().Show ();
			break;
		}
	}

	public void HideBanner(){
		if(!doneSetUpBannerAndInterstitial){return;}
		switch(AdsKindId){
		case 3:
			BannerObj.GetComponent<NendAdBanner>().Hide ();
			break;
		
		case 4:
			ADGUnitySDK.hideADG ();
			break;
		
		case 5:
			BannerObj.GetComponent<EballBannerViewObject>().SetVisibility (false);
			break;
		
		default:
			BannerObj.GetComponent<NendAdBanner>().Hide ();
			break;
		}
	}

	public void ShowInterstitial(){
		if(!doneSetUpBannerAndInterstitial){return;}
		switch(AdsKindId){
		case 3:
			NendAdInterstitial.Instance.Show();
			break;
		
		case 4:
			ADGUnitySDK.showInterADG ();
			break;
		
		case 5:
			NendAdInterstitial.Instance.Show();							//変更点：Eball抜き
			break;
		
		default:
			NendAdInterstitial.Instance.Show();
			break;
		}
	}

	void SetUpVideoAds(){
		TapjoyIntegration.Init ();
		LoadNewVideoKind ();
	}

	public void LoadNewVideoKind(){
		if(AdsSettingData.Masters == null){
			TapjoyIntegration.LoadContent_video();
			StartCoroutine(AdsSettingData.loadFromWWW());
			return;
		}
		VideoAdsKindId = AdsSettingData.MasterByID (AdsSettingData.RefreshMovieKind()).id;
		LoadVideoAds ();
	}

	void LoadVideoAds(){
		switch(VideoAdsKindId){
		case 0:
			TapjoyIntegration.LoadContent_video ();
			break;
		
		case 1:
			if(LoadedAdstirVideoPrefab == false){
				LoadedAdstirVideoPrefab = true;
				Instantiate((GameObject)Resources.Load("AdstirVideo"));
			}else{
				AdStirIntegration.instance.Load ();
			}
			break;
		
		case 2:
			if(LoadedSmaAdVideoPrefab == false){
				LoadedSmaAdVideoPrefab = true;
				Instantiate((GameObject)Resources.Load("SmaAdVideo"));
			}
			break;

		default:
			TapjoyIntegration.LoadContent_video ();
			break;
		}
	}

	public void LoadVideoAdsReserve(){		//広告読み込みエラーの際、未だエラーが出てない他の動画広告を読み込む
		if(AdsSettingData.Masters == null){return;}

		errorVideoIds.Add (VideoAdsKindId);
		if(errorVideoIds.Count >= AdsSettingData.loadByType(0).Length){
			Debug.Log ("全部エラーだったのでリターンしたよ！！！！！！！！！！！！！");
			return;
		}

		List<int> ids = new List<int> ();
		foreach(AdsSettingData asd in AdsSettingData.loadByType(0)){
			bool isCheck = true;
			for(int i=0; i<errorVideoIds.Count; i++){
				if(asd.id == errorVideoIds[i]){
					isCheck = false;
				}
			}
			if(isCheck){
				ids.Add (asd.id);
			}
		}

		VideoAdsKindId = ids[Random.Range(0,ids.Count)];		//次の広告候補をランダムに取り出す
		LoadVideoAds ();
	}

	public void ShowVideoAds(){
		checkShowAuthenticity = true;
		BGMManager.instance.audioSource.Pause ();
		switch(VideoAdsKindId){
		case 0:
			TapjoyIntegration.showContent_video ();
			break;
		
		case 1:
			AdStirIntegration.instance.Show ();
			break;
		
		case 2:
			SmaAdVideoIntegration.instance.showVideo ();
			break;
		default:
			TapjoyIntegration.showContent_video ();
			break;
		}

		StartCoroutine (CheckShowVideo ());
	}

	public void VideoAdsComplete(){
		UserData.instance.data.maxLife += 5;
		UserData.instance.data.tapLife = UserData.instance.data.maxLife;
		UserData.instance.data.videoViewCounts++;
		UserData.Save ();

		StatusController.instance.lifeCircle.fillAmount = (float)UserData.instance.data.tapLife / (float)UserData.instance.data.maxLife;
		Main.instance.UpdateExpArea ();

		LoadNewVideoKind ();
	}

	IEnumerator CheckShowVideo(){
		if(CheckingShowVideo){yield break;}
		CheckingShowVideo = true;

		float count = 0f;

		while(true){
			if(checkShowAuthenticity == false){		//動画広告が再生された状態を表すフラグが獲得されていたらループを抜ける
				break;								
			}
			
			if(count > 10f){						//10秒経過しても動画が再生されていなければリターンさせる
				LoadVideoAdsReserve ();
				BGMManager.instance.audioSource.Play ();
				DialogManager.Instance.SetLabel (string.Empty, string.Empty, "とじる");
				DialogManager.Instance.ShowSubmitDialog ("動画の読み込みに失敗しました。10秒ほどお待ちいただき、改めて視聴ボタンを押してください", result => {});
				Debug.Log ("動画再生確認できず。保険処理を行いました");
				break;
			}
			yield return new WaitForSeconds (1f);
			count++;
			Debug.Log ("動画再生されたか確認待ち。現在の経過時間" + count);
		}
		CheckingShowVideo = false;
	}

	void SetUpGoodAd(){
		if (UserData.instance == null) {
			return;
		}
		#if UNITY_IPHONE
		RemoteNotificationsToolkit.AddNotifIos(60*60*24,"新しいグッとくるニュースが届いているよ！","みる");
		#endif
	}

	public void IconShow1(){
		if(nendIcon1 != null){
			nendIcon1.Show ();
		}
	}

	public void IconHide1(){
		if(nendIcon1 != null){
			nendIcon1.Hide ();
		}
	}

	public void IconShow2(){
		if(nendIcon2 != null){
			nendIcon2.Show ();
		}
	}

	public void IconHide2(){
		if(nendIcon2 != null){
			nendIcon2.Hide ();
		}
	}

	void SetUpOfferWall(){
	}

	public void ZenroTroAds(){			//自社広告を出す
		if(zenroTroAdsBeing){			//まだ出ている状態だったらスルー
			return;
		}

		if(GameObject.Find("Controller") && UserData.instance.data.storyComplete){		//ゲーム画面にいて、ストーリーが終了していたら
			GameObject o = Instantiate(Resources.Load<GameObject>("ZenroTroStartAd"));
			o.transform.SetParent (Main.instance.uiroot.transform,false);
			zenroTroAdsBeing = true;
		}
	}

	void Update(){
		zenroTroAdsSec += Time.deltaTime;
		if(zenroTroAdsSec > 60f){
			zenroTroAdsSec = 0f;
			ZenroTroAds ();
		}
	}

	void OnApplicationPause(bool pause){
		if(pause){
			#if UNITY_IPHONE
			RemoteNotificationsToolkit.AddNotifIos(60*60*24,"新しいグッとくるニュースが届いているよ！","みる");
			#endif
			errorVideoIds = new List<int>();
		}else{
			if(firstResume){
				GoodAdHelper.LoadShowGoodAd ();
			}
			firstResume = true;
		}
	}

	void OnApplicationQuit(){
		if(AdsKindId == 4){
			ADGUnitySDK.finishADG ();
		}
	}

}
