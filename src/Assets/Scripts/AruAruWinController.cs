/*
 * Shows a rare-character result window. Show picks the character's image, fills or hides the two
 * speech objects from RareCharData, slides the window in and hides the ad icons. Images for ids
 * above 1 come from a downloaded asset bundle, which the close path unloads before destroying the
 * window.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class AruAruWinController : MonoBehaviour {

	public Image mainImage;
	public GameObject win;
	public Text description;
	public Text chihiroText;
	public Text akariText;

	public GameObject chihiroObj;
	public GameObject akariObj;

	AssetBundle assetBundleAruaru;

	// Use this for initialization
	void Start () {
	
	}

	public void Show(int aruaruId){
		SoundEffect.Play ("se_Rare");
		var rareCharData = RareCharData.MasterByID (aruaruId);

		if(aruaruId>1){
			StartCoroutine (loadAruAruImg(aruaruId));
		}else{
			mainImage.sprite = Resources.Load<Sprite>("Chara_rare_Image"+aruaruId);
		}
		this.gameObject.transform.localPosition = new Vector3(0,0,0);
		description.text = rareCharData.name;

		if(rareCharData.chihiro != string.Empty){
			chihiroText.text = rareCharData.chihiro;
		}else{
			chihiroObj.SetActive (false);
		}

		if(rareCharData.akari != string.Empty){
			akariText.text = rareCharData.akari;
		}else{
			akariObj.SetActive (false);
		}

		// When akariObj is the only speech object shown, it moves to chihiroObj's position, which
		// would otherwise be left empty.
		if(rareCharData.akari != string.Empty && rareCharData.chihiro == string.Empty){
			akariObj.transform.localPosition = chihiroObj.transform.localPosition;
		}

		iTween.MoveTo (win, iTween.Hash("x",0,"islocal",true,"time",0.5,"easetype",iTween.EaseType.easeOutBack));

		AdsController.instance.IconHide1 ();
		AdsController.instance.IconHide2 ();
	}

	IEnumerator loadAruAruImg(int id){
		string OSName = "android";
		
		Debug.Log ("Start loadAruAruImg");
		Debug.Log ("OSName:" + OSName);

		using(WWW www = WWW.LoadFromCacheOrDownload ("https://cdn.example/gkgirl/assets/" + OSName + "/aruaru_" + id + "?" + TimeHelper.TickSec(), 1)){
			yield return StartCoroutine (ResponceCheckForTimeOutWWW (www, 10.0f));
			
			if(www.error != null){
				Debug.Log(www.error.ToString ());
				yield break;
			}
			
			if(www.isDone){
				Debug.Log ("DownLoaded AruAru Image");
				assetBundleAruaru = www.assetBundle;
				mainImage.sprite = assetBundleAruaru.LoadAsset<Sprite>("Chara_rare_Image"+id);
			}
		}
		yield return null;
	}

	
	IEnumerator ResponceCheckForTimeOutWWW (WWW www, float timeout){
		float requestTime = Time.time;
		while (!www.isDone){
			if (Time.time - requestTime < timeout)
				yield return null;
			else {
				Debug.LogWarning("TimeOut");
				break;
			}
		}
		yield return null;
	}


	
	// Update is called once per frame
	void Update () {
	}


	public void onClickClose(){
		// The ad icons come back only when no other "window"-tagged object is still open.
		if(GameObject.FindGameObjectsWithTag("window").Length == 0){
			AdsController.instance.IconShow1 ();
			AdsController.instance.IconShow2 ();
		}
		StartCoroutine (CloseAction());
	}

	IEnumerator CloseAction(){
		SoundEffect.Play ("se_Cancel");
		if(assetBundleAruaru != null){
			// Unload(true) also frees the assets loaded from the bundle, including the sprite on
			// display, so it runs only as the window is destroyed.
			assetBundleAruaru.Unload (true);
		}
		Destroy(this.gameObject);
		yield return null;
	}

}
