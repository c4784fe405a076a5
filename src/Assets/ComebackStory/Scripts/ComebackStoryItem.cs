/*
 * Plays a stage's story entries page by page on tap. OnClick loads the entries and starts
 * PlayStory, which shows one page for each run of consecutive entries sharing scene and point.
 * OnComplete then either ends playback after the last run or lets CompleteCo play the next one.
 * manageCount, the current entry index, is shared by all of them.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class ComebackStoryItem : MonoBehaviour {
	public int stage;
	public Text descriptionLabel;
	/// <summary>
	/// Set by the first accepted tap and cleared only after the last page ends, so taps during
	/// playback are ignored.
	/// </summary>
	public bool tapDisableFlg;
	TextManageData[] textManage;
	int manageCount;
	// Use this for initialization
	void Start () {
		tapDisableFlg = false;
	}
	
	// Update is called once per frame
	void Update () { 

	}
	public void OnClick () {
		if (tapDisableFlg) {
			return;
		}
		if (stage == -1) {
			return;
		}
		tapDisableFlg = true;
		manageCount = 0;
		textManage = TextManageData.GetByStage (stage);
		StartCoroutine (PlayStory());
	}
	IEnumerator PlayStory (){
		//同じページ（scene・point）のデータはまとめて「story」で再生する
		TextManageData manage = textManage [manageCount];
		// Advances manageCount to the last entry of the current page. E.g. entries with (scene,
		// point) (1,0),(1,0),(2,0) play (1,0) with manageCount 1, then (2,0) with manageCount 2,
		// which is the last entry.
		while (manageCount < textManage.Length - 1 && textManage [manageCount + 1].scene == manage.scene && textManage [manageCount + 1].point == manage.point) {
			manageCount++;
		}
		ComebackStoryController.instance.CBWinBG.SetActive (true);
		Main.instance.frontFadeMain.SetActive (true);
		Main.instance.frontFadeMain.GetComponent<FadeUIImage> ().Fade (1f, 0f, 0.5f);
		GameObject story = UGUITools.LoadAndAddChild (Main.instance.uiroot, "StoryBookPlayer");
		story.name = "story";
		story.GetComponent<StoryBookPlayer> ().SceneBuild (manage.stage, manage.scene, manage.point);
		yield return new WaitForSeconds (3f);
		Destroy (story);
		OnComplete (manageCount == textManage.Length - 1);
	}
	private void OnComplete (bool stageLastFlg){
 		Main.instance.frontFadeMain.SetActive (false);
		if (stageLastFlg == true) {
			tapDisableFlg = false;
			BGMManager.instance.playBGM(TextManageData.MasterByID(UserData.instance.data.textManageProgress).bgm);
			ComebackStoryController.instance.CBWinBG.SetActive(false);
		} else {
			StartCoroutine(CompleteCo ());
		}
	}
	IEnumerator CompleteCo (){
		Debug.Log ("manageCount:" + manageCount + "  len" + textManage.Length);
		if (manageCount < textManage.Length - 1) {
			while (true) {
				// Destroy takes effect at the end of the frame, so this waits until the old page
				// object really disappears before the next one is built under the same name.
				if(GameObject.Find("story") == null){
					break;
				}
				yield return null;
			}
			manageCount++;
			yield return new WaitForSeconds (0.2f);
			StartCoroutine (PlayStory ());
		} else {
			BGMManager.instance.playBGM(TextManageData.MasterByID(UserData.instance.data.textManageProgress).bgm);
			ComebackStoryController.instance.CBWinBG.SetActive(false);
		}
		yield return null;
	}
}
