/*
 * Steps through the stage's scene-1 story pages: ShowOpening builds the book, and each tap shows
 * the next page's text entries. When no entries remain, the page is flipped away and story
 * completion is recorded. On stage 10 a staff roll sequence runs instead and resets progress to
 * stage 1.
 */
using UnityEngine;
using System.Collections;

public class OpeningScene1 : MonoBehaviour {
	StoryBookPlayer openingStoryBookPlayer;
	int currentPage;
	public GameObject tapArea;
	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// Must run before OnClick, which uses the player it stores here.
	/// </summary>
	public void ShowOpening(){
		openingStoryBookPlayer = gameObject.GetComponent<StoryBookPlayer>();
		openingStoryBookPlayer.SceneBuild(UserData.instance.data.stage,1,0);
	}

	// Update is called once per frame
	void Update () {
	
	}

	public void OnClick(){
		// Disables the tap button for 1.5 seconds, so taps within that time are ignored.
		StartCoroutine (TapWait());

		// currentPage starts at 0, so the first tap asks for page 1.
		currentPage = currentPage + 1;
		TextManageData[] tm = TextManageData.GetByStageAndSceneAndPage(UserData.instance.data.stage,1,currentPage);
		if (tm.Length == 0 && UserData.instance.data.stage == 10) {
			StartCoroutine (ShowStaffRoll());
			return;

		} else if (tm.Length == 0) {
			
			tapArea.SetActive (false);
			GetComponent<PageFlipAction> ().Flip ();  
			UserData.instance.data.storyComplete = true;
			// Music for the next scene comes from the first scene-2 entry's bgm, if there is one.
			TextManageData[] tmb = TextManageData.GetByStageAndScene (UserData.instance.data.stage, 2);
			if (tmb.Length > 0) {
				BGMManager.instance.playBGM (tmb [0].bgm);
			}
			
			if (UserData.instance.data.tutoProgress < 40)
				UserData.instance.data.tutoProgress = 5;   
		}else{		
			foreach (TextManageData t in tm) {
			Debug.Log (t.text);
				openingStoryBookPlayer.ShowPage (t);
			}
		}
	}

	IEnumerator TapWait(){

		tapArea.GetComponent<UnityEngine.UI.Button>().interactable = false;

		yield return new WaitForSeconds(1.5f);    

		tapArea.GetComponent<UnityEngine.UI.Button>().interactable = true;
	}
	
	IEnumerator ShowStaffRoll(){

		tapArea.SetActive(false);

		// Progress is reset to stage 1 and saved before the 10-second screen and music fade-out
		// begins.
		UserData.instance.data.stage = 1;
		UserData.instance.data.storyComplete = false;
		UserData.Save();

		Main.instance.frontFadeMain.SetActive(true);
		Main.instance.frontFadeMain.GetComponent<FadeUIImage>().Fade(0.0f ,1.0f ,10.0f);

		BGMManager.instance.Fade(1.0f, 0.0f, 10.0f);

		yield return new WaitForSeconds(10);

		GetComponent<PageFlipAction> ().Flip ();  
		BGMManager.instance.Fade(0.0f, 1.0f, 1.0f);

		// After the fade, the StaffRoll prefab is loaded and parented to the UI root without
		// keeping its world position.
		GameObject res = (GameObject)Resources.Load("StaffRoll");

		GameObject obj = Instantiate(res);
		obj.transform.SetParent(Main.instance.uiroot.transform, false);

	}


}
