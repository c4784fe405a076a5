/*
 * Full-screen side story: StartScroll sets the text and runs Scroll, which fades in, switches the
 * BGM and scrolls the text up. When the tween ends or close is tapped, EndCo fades out, restores
 * the BGM of the current story progress, fires onComplete and destroys the window.
 */
using UnityEngine;
using System.Collections;

public class SideStoryWin : MonoBehaviour {

	public delegate void OnComplete();
	public event OnComplete onComplete;

	public GameObject scrollArea;
	public UnityEngine.UI.Text storyText;
	public SideStoryData sideStoryData;
	private bool closing = false;


	void Start () {
	}

	public void StartScroll(){
		
		storyText.text = sideStoryData.text;

		float textHeight = scrollArea.GetComponent<RectTransform>().sizeDelta.y;
		Debug.Log ("textHeight:" + textHeight);

		StartCoroutine (Scroll ());
	}


	private IEnumerator Scroll(){

		GetComponent<FadeCanvasGroup>().Fade(0, 1, 1.0f);

		BGMManager.instance.playBGM (sideStoryData.bgm);

		yield return new WaitForSeconds (1.0f);

		float textHeight = scrollArea.GetComponent<RectTransform>().sizeDelta.y;
		// The target y is the text height plus 800, so the whole text passes off screen at a
		// steady 95 units per second.
		iTween.MoveTo(scrollArea,iTween.Hash("y",textHeight + 800,"speed",95,"oncomplete","OnCompleteHandler","oncompletetarget",gameObject,"islocal",true,"easetype",iTween.EaseType.linear));

		yield return null;
	}

	private void OnCompleteHandler(){

		OnClickClose ();

	}


	public void OnClickClose(){
		// Keeps the tween callback and a tap from both running EndCo.
		if (closing) {
			return;
		}
		closing = true;
		StartCoroutine (EndCo ());
	}

	private IEnumerator EndCo(){

		GetComponent<FadeCanvasGroup>().Fade(1, 0, 0.3f);

		yield return new WaitForSeconds (0.3f);

		BGMManager.instance.playBGM (TextManageData.MasterByID(UserData.instance.data.textManageProgress).bgm);

		onComplete ();

		Destroy (gameObject);

		yield return null;
	}



	void Update () {
	
	}
}
