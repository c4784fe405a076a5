/*
 * A message entry: SetImage loads a sprite and tint, SetGray dims it, LoadHeight waits for a real
 * height, and scroll moves it down or destroys it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SPMsgController : MonoBehaviour {

	public Text msgTextObj;
	public GameObject imgObj;
	public float height;
	bool grayFlg;

	void Start () {

	}

	public void SetGray()
	{
		// The flag makes the dimming happen once; without it, each call would divide the color by
		// 3 again.
		if (!grayFlg)
		{
			grayFlg = true;
			Color c = imgObj.GetComponent<Image>().color;
			imgObj.GetComponent<Image>().color = new Color(c.r / 3, c.g / 3, c.b / 3);
		}
	}

	public void scroll(float val){


		if (gameObject.transform.localPosition.y < -608) {

			Destroy(gameObject);

		}else{

			// Moves down by val plus 25 over 0.15 s; e.g. val 100 from y -200 ends at -325.
			iTween.MoveTo(gameObject,iTween.Hash("y",gameObject.transform.localPosition.y - (val + 25),"time",0.15f,"easetype",iTween.EaseType.linear,"islocal",true));	

		}
	}

	public void SetImage(string imageName, Color c) {

		imgObj.GetComponent<Image>().sprite = (Sprite)Resources.Load(imageName, typeof(Sprite));
		imgObj.GetComponent<Image>().color = c;

	}

	public IEnumerator LoadHeight() {

		while (true) {

			height = imgObj.GetComponent<RectTransform> ().sizeDelta.y;
			if (height > 0) {
				yield break;
			}
			yield return new WaitForSeconds(0.05f);

		}

	}

	void Update () {
	
	}
}
