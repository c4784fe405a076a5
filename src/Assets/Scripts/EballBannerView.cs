using UnityEngine;

public class EballBannerView : MonoBehaviour {
	public EballBannerViewObject banner;
	
	// Use this for initialization
	void Start () {
		//シーンが切中も流れる様に
		DontDestroyOnLoad (gameObject);
		
		banner = GetComponent<EballBannerViewObject>();
		//バナーの初期化パタン１
		banner.Init(false,"BOTTOM","CENTER_HORIZONTAL");			//EballBannerViewObject.SetPosition()と同様にスポット指定
		banner.Load(); 												//バナー広告のロード
		banner.SetVisibility(true);									//バナー広告の有効化
		
		if (banner.CanDisplayed()) {
			Debug.Log("can Displayed");
			
		} else {
			Debug.Log("can't Displayed");
		}
	}
	
	//pause && resume && adc update
	private void OnApplicationPause(bool pauseStatus){
		if (pauseStatus) {
			//applicationWillResignActive or onPause
			Debug.Log("applicationWillResignActive or onPause");
			banner.AdcOnPause();
			
		} else {
			//applicationDidBecomeActive or onResume
			Debug.Log("applicationDidBecomeActive or onResume");
			banner.AdcOnResume();
		}
	}
	
	
}
