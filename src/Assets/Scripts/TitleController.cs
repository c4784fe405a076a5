/*
 * Shows the title image for the saved stage and waits six seconds. It then sets scene to 1, clears
 * currentExp and loads the Main scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class TitleController : MonoBehaviour {
	
	public Image TitleImage;

	void Start () {
		StartCoroutine(nextScene());
	}


	IEnumerator nextScene(){
		TitleImage.sprite = Resources.Load<Sprite>("IF_title"+UserData.instance.data.stage);
		yield return new WaitForSeconds (6);
		UserData.instance.data.scene = 1;
		UserData.instance.data.currentExp = 0;
		Application.LoadLevel("Main");
	}


	// Update is called once per frame
	void Update () {
	}
}
