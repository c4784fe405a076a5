/*
 * Places and sizes a text block from a TextManageData record, fills in its text and fades it in;
 * HideAndDestroy fades it out and removes the object.
 */
using UnityEngine;
using UnityEngine.UI;

public class BookTextElement : MonoBehaviour {

    public TextManageData manage;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Show(TextManageData param)
    {
        manage = param;

        Vector2 pos = new Vector2(manage.x, manage.y);
        gameObject.GetComponent<RectTransform>().anchoredPosition = pos;

        Vector2 size = new Vector2(manage.width, manage.height);
        gameObject.GetComponent<RectTransform>().sizeDelta = size;

        // Each colon in the stored text becomes a CRLF line break, so "a:b" shows as two lines.
        gameObject.GetComponent<Text>().text = manage.text.Replace(":", "\r\n");

        gameObject.GetComponent<FadeCanvasGroup>().Fade(0f, 1f, 0.5f);
    }

    public void HideAndDestroy()
    {
        // The 1.2 second delay outlasts the 0.5 second fade below.
        Destroy(gameObject, 1.2f);

        gameObject.GetComponent<FadeCanvasGroup>().Fade(1f, 0f, 0.5f);
    }
}
