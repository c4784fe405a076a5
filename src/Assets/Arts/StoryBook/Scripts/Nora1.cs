/*
 * A picture element whose Animation coroutine swaps the Image between sprites 0 and 1 every
 * second, repeating for as long as the coroutine runs.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class Nora1 : BookImageElement
{
    public Sprite[] sprites;

    Image mainImage;

    // Use this for initialization
    void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public override IEnumerator Animation()
    {
        while (true)
        {
            ChangeSprite(0);
            yield return new WaitForSeconds(1f);
            ChangeSprite(1);
            yield return new WaitForSeconds(1f);
        }
    }

    void ChangeSprite(int id)
    {
        // After HideAndDestroy clears animFlg, the loop keeps ticking but leaves the sprite alone.
        // sprites must hold at least two entries.
        if (!animFlg)
            return;

        mainImage = GetComponent<Image>();
        if (mainImage != null)
            mainImage.sprite = sprites[id];
    }
}
