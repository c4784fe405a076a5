/*
 * A picture element whose Animation coroutine swaps the Image between sprites 1 and 2 every 0.3
 * seconds; this loop never shows index 0.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class Nora2 : BookImageElement
{
    public Sprite[] sprites;

    Image mainImage;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public override IEnumerator Animation()
    {
        while (true)
        {
            ChangeSprite(1);
            yield return new WaitForSeconds(0.3f);
            ChangeSprite(2);
            yield return new WaitForSeconds(0.3f);
        }
    }

    void ChangeSprite(int id)
    {
        // After animFlg is cleared, the sprite stays as it is. Index 2 is used, so sprites must
        // hold at least three entries.
        if (!animFlg)
            return;

        mainImage = GetComponent<Image>();
        if (mainImage != null)
            mainImage.sprite = sprites[id];
    }
}
