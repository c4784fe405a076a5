/*
 * Switches a SpriteRenderer between sprites[0] and sprites[1] once per second forever, so the
 * array needs at least two entries.
 */
using UnityEngine;
using System.Collections;

public class SpriteAnimation : MonoBehaviour {
	private SpriteRenderer mainSprite;
	public Sprite[] sprites;
	void Start () {
		mainSprite = GetComponent<SpriteRenderer> ();

		StartCoroutine (MainAnime ());

	}



	private IEnumerator MainAnime(){


		while (true) {
			mainSprite.sprite = sprites[0];
			yield return new WaitForSeconds (1.0f);
			mainSprite.sprite = sprites[1];
			yield return new WaitForSeconds (1.0f);
		}
	}


	void Update () {
	
	}
}
