/*
 * Debug menu and FPS readout. Its public handlers edit UserData directly for testing (experience,
 * items, life, stage jumps), trigger ads, and reload Main when progress must be rebuilt. Update
 * turns frame counts into a per-second FPS with a running average, minimum and maximum, and OnGUI
 * draws the FPS and average in a strip along the top.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

[Serializable]
public class DebugWindow : MonoBehaviour
{
	private int fps;
	private int lastFps;
	private int checksec;
	private int avg;
	private int sum;
	private int max;
	private int min;
	private int score;
	private float lastCheck;
	
	private UserData userData;
	public GameObject menuObj;
	public Text StageLabel;
	/// <summary>
	/// Stage picked with StageChange; only JumpStage applies it, and no bounds are checked.
	/// </summary>
	private int stage = 1;
	private bool dispFlg;
	public int tutoProgress;
	public InputField expInputField;
	public static DebugWindow instance;
	
	void Awake(){
		instance = this;
	}
	// Use this for initialization
	void Start ()
	{
		userData = UserData.instance;
		lastCheck = 0;

	}

	public void ResetButtonOnClick() {
		UserData.ResetData ();
		Caching.CleanCache ();
	}

	public void MenuOnClick() {
		// Opening or closing the menu also removes SplashCanvas if it is still present.
		dispFlg = !dispFlg;
		menuObj.SetActive(dispFlg);
		if (GameObject.Find ("SplashCanvas")) {
			Destroy(GameObject.Find ("SplashCanvas"));
		}
	}

	public void BeforeClearButton(){
		// Puts experience one short of the stage's clearpoint, e.g. 100 becomes 99, so a single
		// upbuttonOnClick reaches it.
		userData.data.currentExp = StageData.MasterByID (userData.data.stage).clearpoint - 1;
		Main.instance.UpdateExpArea ();

		Main.instance.CheckExp ();
	}
	public void ItemButtonOnClick() {
		userData.data.itemNum += 1;
		Main.instance.UpdateExpArea ();
	}

	public void ItemExp2ButtonOnClick() {
		userData.data.doubleExp = true;
	}

	public void upbuttonOnClick() {
		userData.data.currentExp += 1;
		Main.instance.UpdateExpArea ();

		Main.instance.CheckExp ();
	}

	public void MaxHPButtonOnClick() {
		userData.data.maxLife = 10000;
		userData.data.tapLife = 10000;
		Main.instance.UpdateExpArea ();
	}

	public void StageChange(int val) {
		if (val == 0) {
			stage++;
		} else {
			stage--;

		}
		StageLabel.text = stage.ToString ();
	}

	public void JumpStage() {
		userData.data.stage = stage;
		// Both branches reset scene, experience and story progress the same way. Only later stages
		// also set tutoProgress to 999, the value AdsControllerOldver needs before it shows icons.
		if (userData.data.stage == 1) {
			userData.data.scene = 2;
			userData.data.currentExp = 0;
			userData.data.textManageProgress = TextManageData.GetLastByStageAndSceneAndPoints (stage, 2, 0).id;
			userData.data.storyComplete = false;
			userData.data.stageInitFlg = false;
		} else {
			userData.data.tutoProgress = 999;
			userData.data.scene = 2;
			userData.data.currentExp = 0;
			userData.data.textManageProgress = TextManageData.GetLastByStageAndSceneAndPoints (stage, 2, 0).id;
			userData.data.storyComplete = false;
			userData.data.stageInitFlg = false;

		}
		UserData.Save ();
		Application.LoadLevel ("Main");
	}

	public void OnInputFieldAddExp(){
		int addexp;
		// Parses the displayed text; non-numeric input returns without any change.
		if (!int.TryParse(expInputField.textComponent.text, out addexp)) {
			return;
		}
		userData.data.currentExp += addexp;
		// Recomputes story progress for the new experience so it matches, then saves and reloads
		// Main.
		userData.data.textManageProgress = TextManageData.GetLastByStageAndSceneAndPoints (userData.data.stage, 2, userData.data.currentExp).id;
		UserData.Save ();
		Application.LoadLevel ("Main");
	}
	public void TapjoyMovieShow(){
		TapjoyIntegration.showContent_video ();
	}
	public void AdstirMovieShow(){
		AdStirIntegration.instance.Show ();
	}
	public void NendIconShow(){
		AdsController.instance.nendIcon1.Show ();
		AdsController.instance.nendIcon2.Show ();
	}
	public void NendIntersticial(){
	}

	public void ShowBanner(){
		AdsController.instance.ShowBanner ();
	}
	public void AdgeneIntersticial(){
		ADGUnitySDK.showInterADG ();
	}
	public void EballRectangle(){
		NendUnityPlugin.AD.NendAdInterstitial.Instance.Show ();
	}

	public void ShowCurrentVideoAds(){
		AdsController.instance.ShowVideoAds ();
	}
	public void LoadVideoAds(){
		AdsController.instance.LoadNewVideoKind ();
	}
	public void LoadAdstirVideo(){
		AdStirIntegration.instance.Load ();
	}
	public void LoadVideoAdsReserve(){
		AdsController.instance.LoadVideoAdsReserve ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		fps++;

		lastCheck += Time.deltaTime;

		if (lastCheck >= 1) {
			// Subtracting 1 instead of resetting carries the leftover time into the next second.
			lastCheck -= 1;

			lastFps = fps;
			fps = 0;

			// The first second seeds sum, avg, max and min. After that avg is sum over checksec,
			// rounded; e.g. 30, 28 and 32 fps give averages 30, 29 and 30.
			if (checksec > 0) {
				sum += lastFps;
				checksec++;

				avg = Mathf.RoundToInt(((float)sum / checksec));

				max = Mathf.Max (lastFps, max);
				min = Mathf.Min (lastFps, min );

				// Fires when checksec first reaches 61, so score keeps the sum of the first 61
				// samples and never changes afterwards.
				if (checksec > 60 && score == 0) {
					score = sum;
				}
			} else {
				checksec++;
				sum = lastFps;

				avg = lastFps;
				max = lastFps;
				min = lastFps;
			}

		}

		tutoProgress = userData.data.tutoProgress;
	}
	
	void OnGUI(){

		// Font size is 2% of the screen height rounded up, e.g. 1920 gives 38.4, which becomes 39.
		GUI.skin.label.fontSize = Mathf.CeilToInt (Screen.height * 0.02f);
		GUI.skin.button.fontSize = Mathf.CeilToInt (Screen.height * 0.02f);
		
		GUILayout.BeginArea (new Rect (0, 0, Screen.width, 40));
		GUI.color = Color.blue;
		GUILayout.Label("FPS: " + lastFps + ", Avg: " + avg);

		GUILayout.EndArea ();
	}

}
