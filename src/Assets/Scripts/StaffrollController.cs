/*
 * Credits: plays bgm2, fades the background in, scrolls the credits, fades out, then opens the
 * ending review dialog and hides the scroller.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class StaffrollController : MonoBehaviour {

	public GameObject scr;
	public Image BGImage;

	void Start () {
		Show ();
	}

	public string param1 {get;set;}
	public string param2 {get;set;}
	public string param3 {get;set;}

	public void Show(){
		BGMManager.instance.playBGM ("bgm2");

		StartCoroutine (StaffRollStart ());
	}

	private IEnumerator StaffRollStart(){
		
		BGImage.GetComponent<FadeUIImage> ().Fade (0, 0.5f, 3);
		// Each wait matches the length of the fade or tween before it, so the steps run one after
		// another; changing a duration means changing its wait too.
		yield return new WaitForSeconds (3);
		iTween.MoveTo(scr,iTween.Hash("y",5483,"time",107,"islocal",true,"easetype",iTween.EaseType.linear));
		yield return new WaitForSeconds (107);
		BGImage.GetComponent<FadeUIImage> ().Fade (0.5f, 0, 10);
		yield return new WaitForSeconds (10);
		//スタッフロール終わった
		GameObject uiPrefab = (GameObject)Instantiate(Resources.Load("ReviewDialogForEnding", typeof(GameObject)));
		uiPrefab.transform.SetParent(Main.instance.uiroot.transform, false);

        scr.SetActive(false);

	}

	void Update () {
	
	}
}
