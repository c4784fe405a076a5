/*
 * Dialog offering a reward video and showing how many views are left today; Yes asks AdsController
 * to show a video, and both buttons close through the base window.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowCMDialogController : BasicWindowCtrlZenroTro {

	public Text messageText;
	public Text yesButtonText;
	public Text noButtonText;
	public Text videoViewLimits;
	public Image bgImage;



	void Start () {
		if (autoStartAnime) {
			StartingAnime ();
		}

		//★知らない間に、明日になっていた時は、リミットを初期化する★
		if (System.DateTime.Today != UserData.instance.data.videoBoostLastDay) {
			UserData.instance.data.videoViewCounts = 0;
			UserData.instance.data.videoBoostLastDay = System.DateTime.Today;
			UserData.Save ();
		}

		// Counts above the limit are clamped so the remaining number never goes negative; e.g.
		// limit 5 and count 7 becomes 5 and shows 0.
		if(UserData.instance.data.videoViewCounts > Main.instance.viewVideoLimits){
			UserData.instance.data.videoViewCounts = Main.instance.viewVideoLimits;
		}

		int zanki = Main.instance.viewVideoLimits - UserData.instance.data.videoViewCounts;
		videoViewLimits.text = "今日はあと" + zanki.ToString() + "回まで";


	}

	void Update () {
		// Every frame, any iTween on the background is disabled and its alpha is held at 0.95.
		if (bgImage.GetComponent<iTween> ()) {
			bgImage.GetComponent<iTween> ().enabled = false;
		}

		bgImage.color = new Color (bgImage.color.r, bgImage.color.g, bgImage.color.b, 0.95f);
	}

	public void OnClickYes(){


		Debug.Log("**************** ShowCMDialog OnClickYes****************");

		AdsController.instance.ShowVideoAds ();
		OnCloseButton ();

	}

	public void OnClickNo(){
		

		OnCloseButton ();
	}


}
