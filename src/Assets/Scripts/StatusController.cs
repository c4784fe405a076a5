/*
 * Singleton HUD for exp and tap life. Update restores one life every healTime seconds up to the
 * max and sets the tap button from Main.TapEnableFlg. OnClickNikukyu spends a life for exp,
 * advances text progress or flags a stage clear, and shows the CM dialog when no life is left.
 * UpdateExpArea redraws the numbers and the life ring.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class StatusController : MonoBehaviour {

	private UserData userData;
	public static StatusController instance;
	public GameObject TapLifeObj;
	public GameObject TapLifeNumObj;
	public GameObject TapLIfeMaxObj;
	public GameObject expObj;
	public GameObject nikukyuTapObj;
	public Image lifeCircle;
	public float tapTime;
	private bool animeFlag;
	public int n;

	/// <summary>
	/// Caching UserData in Awake makes it ready before Start and before other scripts use instance.
	/// </summary>
	void Awake(){

		instance = this;

		userData = UserData.instance;

	}


	public void UpdateExpArea(){

		expObj.GetComponent<NumText> ().SetText (userData.data.currentExp + "/" + StageData.MasterByID (userData.data.stage).clearpoint.ToString (),70,NumText.Align.Right);
		TapLifeNumObj.GetComponent<NumText> ().SetText (userData.data.tapLife.ToString(),90,NumText.Align.Center);
		TapLIfeMaxObj.GetComponent<NumText> ().SetText ("/"+userData.data.maxLife.ToString(),70,NumText.Align.Left);

		// Fill is tapLife over maxLife, e.g. 3 of 10 gives 0.3.
		lifeCircle.fillAmount = (float)userData.data.tapLife / (float)userData.data.maxLife;


	}

	void Start () {
		lifeCircle.fillAmount = (float)userData.data.tapLife / (float)userData.data.maxLife;
	}

	void Update () {


		tapTime += Time.deltaTime;
		// The timer resets every interval even at full life, but a life is added only below the
		// max; the display is refreshed either way.
		if (tapTime > Main.instance.healTime) {
			tapTime = 0;
			if (userData.data.tapLife < userData.data.maxLife) {
				userData.data.tapLife++;
				lifeCircle.fillAmount = (float)userData.data.tapLife / (float)userData.data.maxLife;

			}
			UpdateExpArea ();

		}

		if (Main.instance.TapEnableFlg == false) {
			nikukyuTapObj.GetComponent<Button> ().interactable = false;
		} else {
			nikukyuTapObj.GetComponent<Button> ().interactable = true;
		}

	}


	public void OnClickNikukyu() {

		Debug.Log ("OnClickNikukyu");
		//不正クリック防止
		if (Main.instance.TapEnableFlg == false) {
			return;
		}
			
		if (userData.data.tutoProgress == 6) {
			//タップチュートリアルの時だけの処理
			userData.data.tutoProgress = 10;

		}



		// Raises currentExp to at least the current text entry's point, so exp never trails the
		// shown progress.
		if (TextManageData.MasterByID (userData.data.textManageProgress).point > userData.data.currentExp) {
			userData.data.currentExp = TextManageData.MasterByID (userData.data.textManageProgress).point;
		}

		//ステージ1の時は、次がシーン違いならステージクリア判定にする。
		if (userData.data.stage == 1) {

			//ステージクリアしてなかったら
			if (TextManageData.MasterByID (userData.data.textManageProgress).point != userData.data.currentExp) {
				//現在表示しているシーンと次行くテキストのシーンが違ったらステージクリア判定にして飛ばす。
				if (TextManageData.MasterByID (userData.data.textManageProgress + 1).scene == 1) {
					// In this branch currentExp already exceeds the entry's point, so the tap
					// advances without spending life or exp.
					Main.instance.StageClear = true;
				} else {
					userData.data.textManageProgress += 1;
				}
				
			} else {

				//ステージクリア済みだったら

				//タップできなかったらcmだして終わり
				if (userData.data.tapLife <= 0) {
					//CM見せる
					Main.instance.ShowCmDialog ();
					return;
				}

				// When exp equals the point exactly, the tap costs one life and adds 1 exp, or 2
				// with doubleExp.
				userData.data.currentExp += 1;
				if (userData.data.doubleExp) {
					userData.data.currentExp += 1;
				}
				userData.data.tapLife -= 1;

				//現在表示しているシーンと次行くテキストのシーンが違ったらステージクリア判定にして飛ばす。
				if (TextManageData.MasterByID (userData.data.textManageProgress + 1).scene == 1) {
					Main.instance.StageClear = true;
				} else {
					userData.data.textManageProgress += 1;
				}

			}


			Main.instance.CheckExp ();

			AffterProcessNikukyuTap ();

			return;

		}


		//タップできなかったらcmだして終わり
		if (userData.data.tapLife <= 0) {
			//CM見せる
			Main.instance.ShowCmDialog();
			return;

		}


		userData.data.currentExp += 1;
		if (userData.data.doubleExp) {
			userData.data.currentExp += 1;
		}
		userData.data.tapLife -= 1;


			// With enough exp for the stage clearpoint and a next entry in scene 1, the stage is
			// flagged clear; otherwise progress steps once when exp reaches the next entry's
			// point. E.g. exp 50 with next point 50 and scene 2 moves to the next entry.
			if (userData.data.currentExp >= StageData.MasterByID (userData.data.stage).clearpoint && TextManageData.MasterByID (userData.data.textManageProgress + 1).scene == 1) {
				Main.instance.StageClear = true;
				Main.instance.CheckExp ();
			} else if (userData.data.currentExp >= TextManageData.MasterByID (userData.data.textManageProgress + 1).point && TextManageData.MasterByID (userData.data.textManageProgress + 1).scene != 1) {
				userData.data.textManageProgress += 1;
				Main.instance.CheckExp ();
			}


		// While tutoProgress is not 999 the tutorial hint is called, and any exception from it is
		// swallowed so the tap still finishes.
		if (userData.data.tutoProgress != 999) {

			try {
				TutorialController.instance.MoreTapGuide ();
			} catch (System.Exception) {
			}
		}

		AffterProcessNikukyuTap ();
	}

	private void AffterProcessNikukyuTap() {
		//タップ時のアクション
		expObj.GetComponent<BasicAnimeZenroTro> ().AnimeStart ();

		UpdateExpArea ();
	}

	public void TapLifeObjAnime() {
		TapLifeObj.GetComponent<BasicAnimeZenroTro> ().AnimeStart ();
	}

	public void TapLifeObjAnimeChild1() {
		expObj.GetComponent<BasicAnimeZenroTro> ().AnimeStart ();
	}
		
	private IEnumerator TapLifeObjAnimeCo() {

		Animator[] animators = TapLifeObj.GetComponentsInChildren<Animator>();

		foreach (Animator anime in animators) {
			anime.Play ("Pressed");
			
		}

		yield return new WaitForSeconds (0.3f);

		foreach (Animator anime in animators) {
			anime.Play ("Normal");

		}

	}

	/// <summary>
	/// On pause, the life object's scale and rotation are reset, dropping any transform left
	/// mid-animation.
	/// </summary>
	private void OnApplicationPause(bool pause){

		if (pause) {
			TapLifeObj.transform.localScale = new Vector3 (1, 1, 1);
			TapLifeObj.transform.localRotation = Quaternion.Euler (0, 0, 0);
		}


	}


}
