/*
 * A flipbook picture. Animation steps the Image through sprites startElement to endElement
 * inclusive, holding each for delay seconds, then starts over.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class NoraParaPara : BookImageElement
{
    public Sprite[] sprites;

    Image mainImage;

    public int startElement;

    public int endElement;

    public float delay = 1f;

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
        // An empty sprites array skips the loop entirely. For example, start 0, end 2 and delay 1
        // shows frames 0, 1, 2 for one second each and then repeats.
        while (sprites.Length != 0)
        {
            for (var i = startElement; i <= endElement; i++)
            {
                ChangeSprite(i);
                yield return new WaitForSeconds(delay);
            }
        }
    }

    void ChangeSprite(int id)
    {
        if (!animFlg)
            return;

        mainImage = GetComponent<Image>();
        if (mainImage != null)
            mainImage.sprite = sprites[id];
    }
}
