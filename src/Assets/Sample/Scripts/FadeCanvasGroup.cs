/*
 * Tweens the CanvasGroup's alpha from from to to over tweenDuration with iTween.ValueTo, which
 * calls OnColorUpdated by name with each value. The three-argument Fade stores its arguments in
 * the fields first, and autoStart fades once at Start.
 */
using UnityEngine;
using System.Collections;

public class FadeCanvasGroup : MonoBehaviour
{
	public float from;
	public float to;
	public bool autoStart;

	public float tweenDuration = 1f;

	// Use this for initialization
	void Start ()
	{
		
		if (autoStart)
			Fade ();
	}
	
	public void Fade ()
	{
		Hashtable ht = new Hashtable ();
		ht.Add ("from", from);
		ht.Add ("to", to);
		ht.Add ("time", tweenDuration);
		ht.Add ("onupdate", "OnColorUpdated");
		  

		iTween.ValueTo (gameObject, ht);
	}

	public void Fade (float paramFrom, float paramTo, float paramDuration)
	{

		from = paramFrom;
		to = paramTo;
		tweenDuration = paramDuration;
		Fade ();
	}

	void OnColorUpdated (float  a)
	{
		GetComponent<CanvasGroup>().alpha = a;
 	}
}
