/*
 * Fades the SpriteRenderer's alpha with iTween.ValueTo, which passes each value to OnColorUpdated
 * by name while red, green and blue are kept. Nothing starts it on its own: callers use Fade,
 * whose three-argument form overwrites the fields first.
 */
using UnityEngine;
using System.Collections;

public class FadeSpriteRenderer : MonoBehaviour
{

	public float from;
	public float to;
 
	public float tweenDuration = 1f;

	// Use this for initialization
	void Start ()
	{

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
		Color c = GetComponent<SpriteRenderer>().color;
		GetComponent<SpriteRenderer>().color = new Color (c.r, c.g, c.b, a);
	}
}
