/*
 * Drives a stage-transition screen. Start fills the button and loading texts from master data, and
 * SetProgress moves the progress bar either at once or through an iTween value tween. The next
 * button fades the foreground in and then loads the Main scene, and TapFlg makes that sequence run
 * only once.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class NextStageProcess : MonoBehaviour {

	public Image ProgressImg;
	public GameObject FGImage;
	public Text nextButtonText;
	public GameObject nextButton;
	public Text loadingText;
	private bool TapFlg;
	public GameObject waitText;

	// Use this for initialization
	void Start () {
		nextButtonText.text = TextData.MasterByID(36).text;
		// Each colon in the stage's loading text becomes a line break.
		loadingText.text = StageData.MasterByID(UserData.instance.data.stage).loadingText.Replace(":","\n");

	}
	
	public void SetProgress(float from, float to,float duration){
		// iTween calls OnProgressUpdated by name on this object every frame with the interpolated
		// value.
		iTween.ValueTo(gameObject, iTween.Hash(
			"from" , from,
			"to" , to,
			"time" , duration,
			"onupdate" , "OnProgressUpdated"
		));
	}

	public void SetProgress(float v){
		ProgressImg.fillAmount = v;
	}

	public void FadeOut(float time){
		FadeUIImage fa = FGImage.GetComponent<FadeUIImage>();
		fa.from = 0;
		fa.to = 1;
		fa.tweenDuration = time;
		fa.Fade();
	}

	void OnProgressUpdated(float v){
		ProgressImg.fillAmount = v;
	}

	public void nextButtonOnClick(){
		if (TapFlg)
			return;


		TapFlg = true;
		nextButton.SetActive (false);
		StartCoroutine (NextStageCo ());
	}

	IEnumerator NextStageCo(){
		FadeOut (1);
		yield return new WaitForSeconds (1.2f);
		Application.LoadLevel ("Main");

		yield return null;
	}

	// Update is called once per frame
	void Update () {
	
	}
}
