/*
 * A per-child fader. AnimeStart runs an iTween value tween, and SetAlpha writes each value into
 * the alpha of the Image and Text on the same object, leaving the colour channels unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class AttachForUIChildrenZenroTro : MonoBehaviour {

	void Start () {

	}

	public void AnimeStart(float from, float to, float time){

		// iTween finds SetAlpha by name through onupdate, so the method must keep that name.
		iTween.ValueTo(gameObject, iTween.Hash("from",from, 
		                                       "to",to,
		                                       "time",time,
		                                       "onupdate","SetAlpha"));

	}

	void SetAlpha(float value){

		// Both checks run, so an object with both an Image and a Text fades both.
		if(gameObject.GetComponent<Image>()){
			gameObject.GetComponent<Image>().color = new Color(
				gameObject.GetComponent<Image>().color.r,
				gameObject.GetComponent<Image>().color.g,
				gameObject.GetComponent<Image>().color.b,
				value);
		}

		if(gameObject.GetComponent<Text>()){
			gameObject.GetComponent<Text>().color = new Color(
				gameObject.GetComponent<Text>().color.r,
				gameObject.GetComponent<Text>().color.g,
				gameObject.GetComponent<Text>().color.b,
				value);
		}

	}
	
	void Update () {
	
	}
}
