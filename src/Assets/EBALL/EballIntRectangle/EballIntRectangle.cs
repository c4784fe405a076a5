/*
 * Keeps this object across scene loads, initializes the attached rectangle view, and logs whether
 * the view reports that it can be displayed.
 */
using UnityEngine;
using System;

public class EballIntRectangle : MonoBehaviour {

	public EballIntRectangleViewObject rectangleView;
	private static Action<string> interRectangleCallback;

	void Start () {
		DontDestroyOnLoad (this.gameObject);
		rectangleView = this.GetComponent<EballIntRectangleViewObject> ();
		// Message "0" logs a failure, "1" logs a finished load, and any other string logs a
		// received ad.
		rectangleView.Init (msg => {
			if(msg.Equals("0")){
				Debug.Log("IntRectangleDidFailReceiveAd");
			}else if(msg.Equals("1")){
				Debug.Log("IntRectangleDidFinishLoad");
			}else{
				Debug.Log("IntRectangleDidReceiveAd");
			}
		}, 2);
		if (rectangleView.CanDisplayed ()) {
			Debug.Log ("can Displayed");
		} else {
			Debug.Log ("can't Displayed");
		}
	}
}
