/*
 * Cycles the Image's sprite through sprites[startElement..endElement] inclusive, waiting delay
 * seconds per frame and repeating while the array is not empty.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SplashPrefabAnime : MonoBehaviour {
    
	private Image mainImage;
	public Sprite[] sprites;
	void Start () {


        StartCoroutine(Animation());

	}
	
	void Update () {
	}

	public int startElement;
	public int endElement;
	public float delay = 1.0f;

	public IEnumerator Animation(){

		while (sprites.Length != 0) {
			for (int i = startElement; i <= endElement; i++) {
				ChangeSprite (i);
				yield return new WaitForSeconds (delay); 
			}
		}
	}




	private void ChangeSprite(int id){

        // The Image is fetched on each frame change; with none attached the sprite is left unset.
        mainImage = GetComponent<Image> ();

		if (mainImage != null) {
			mainImage.sprite = sprites [id];
		}
			
	}



}
