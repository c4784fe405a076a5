/*
 * Runs the row of bottom menu buttons as toggles. Pressing a closed button opens its window
 * (dictionary, comeback, purchase, or none for the fourth), shows the pressed art and turns on the
 * UI backdrop; pressing it again closes it. status holds 0 or 1 per button, and every other button
 * is reset on each press, so at most one is open. Input is ignored unless tutoProgress is 999, and
 * Btn needs at least four entries because Awake and ShowAndHideShareButton index up to 3.
 */
using UnityEngine;
using UnityEngine.UI;

public class BottomButtonController : MonoBehaviour {
	public static BottomButtonController instance;
	public int[] status;

    public GameObject[] Btn;

    GameObject window;

	void Awake () {
		instance = this;

		Btn [0].GetComponent<Image> ().sprite = Resources.Load<Sprite> ("IF_button1");
		Btn [1].GetComponent<Image> ().sprite = Resources.Load<Sprite> ("IF_button2");
		Btn [2].GetComponent<Image> ().sprite = Resources.Load<Sprite> ("IF_button3");
		Btn [3].GetComponent<Image> ().sprite = Resources.Load<Sprite> ("IF_button4");
	}
	
	void Start () {
		// Sized from Btn so every button starts closed (0).
		status = new int[Btn.Length];
		for (int i = 0; i < status.Length; i++) {
			status [i] = 0;
		}
	}

	void Update () {
		
	}

	public void OnClickBtn1(int id) {
		//チュートリアル中は無効
		if(UserData.instance.data.tutoProgress!=999) return;

		// Any open window is removed first, so opening a different button replaces it.
		GameObjectHelper.DestroyByTag ("window");

		for (int i = 0; i < Btn.Length; i++) {
			//押されたList
			if (i == id) {
				// A closed button (0) opens here; an open one falls to the else branch and closes.
				if (status [i] == 0) {
					status [i] = 1;

					//出てくるときに広告をだす
					AdsController.instance.ShowInterstitial();

					Btn [i].GetComponent<Image>().sprite = Resources.Load<Sprite>("IF_button6png");
					Main.instance.UIBG.SetActive (true);
					SoundEffect.Play ("se_Button");

					ShowAndHideShareButton(true);
					switch (i) {
					    case 0:
						    window = UGUITools.LoadAndAddChild (Main.instance.uiroot, "DictWindow");
						    break;
					    case 1:
						    window = UGUITools.LoadAndAddChild (Main.instance.uiroot, "ComebackWindow");
                            UserData.Save();
						    break;
					    case 2:
						    window = UGUITools.LoadAndAddChild (Main.instance.uiroot, "PurchaseWindow");
						    break;
					    case 3:
						    // The fourth button has no window; window is cleared so the
						    // positioning below is skipped.
						    window = null;
						    break;
					    default:
						    break;
					}
					AdsController.instance.IconHide1();
					AdsController.instance.IconHide2();

					if (window != null) {
						window.transform.localPosition = Vector3.zero;
					}
				} else {
					SoundEffect.Play ("se_Cancel");
					status [i] = 0;
					// Restores the idle art by index, e.g. i 2 loads IF_button3, matching the
					// names loaded in Awake.
					Btn [i].GetComponent<Image> ().sprite = Resources.Load<Sprite> ("IF_button" + (i+1));
					Main.instance.UIBG.SetActive (false);
					AdsController.instance.IconShow1();
					AdsController.instance.IconShow2();
				}
			} else {
				//押されていない Listは戻す。
				status [i] = 0;
				Btn [i].GetComponent<Image> ().sprite = Resources.Load<Sprite> ("IF_button" + (i+1));
			}
		}
 


	}

	public void OnClickShop(){
		GameObjectHelper.DestroyByTag ("window");
		GameObject window = UGUITools.LoadAndAddChild (Main.instance.uiroot, "PurchaseWindow");
		window.transform.localPosition = Vector3.zero;
		Main.instance.UIBG.SetActive (false);

	}


	public void OnClickShare(){

		//チュートリアル中は無効
		if(UserData.instance.data.tutoProgress!=999) return;


		// Screenshot mode 1 and the current stage's share text are set before the capture starts.
		Screenshot.instance.scrMode = 1;//SSmode
		Screenshot.instance.shareText = StageData.MasterByID(UserData.instance.data.stage).shareText;
		Screenshot.instance.SSStart (false);

	}

	//Shareボタンを出し入れする
	public void ShowAndHideShareButton (bool flg){
		// Btn[3] is the button toggled here.
		Btn[3].SetActive(flg);
	}
		

}
