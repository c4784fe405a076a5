/*
 * Base behaviour for story-book pictures. Awake hides the CanvasGroup, Show places the element
 * from a TextManageData record and fades it in over half a second, and HideAndDestroy fades it out
 * and removes it. Show sets animFlg to true and HideAndDestroy sets it to false; subclasses check
 * animFlg before they swap sprites in their Animation coroutines.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class BookImageElement : MonoBehaviour {

    protected bool animFlg = false;
    TextManageData manage;

	// Use this for initialization
    void Awake()
    {
        // Starts fully transparent so nothing shows before Show fades it in.
        GetComponent<CanvasGroup>().alpha = 0f;
    }

	void Start ()
    {

	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public IEnumerator Show(TextManageData param)
    {
        animFlg = true;
        manage = param;

        Vector2 pos = new Vector2(manage.x, manage.y);
        gameObject.GetComponent<RectTransform>().anchoredPosition = pos;

        gameObject.GetComponent<FadeCanvasGroup>().Fade(0f, 1f, 0.5f);

        yield return null;
    }

    public virtual IEnumerator Animation()
    {
        yield return null;
    }

    public virtual void HideAndDestroy()
    {
        animFlg = false;
        // Destruction waits one second so the 0.5 second fade-out below can finish first.
        Destroy(gameObject, 1f);

        gameObject.GetComponent<FadeCanvasGroup>().Fade(1f, 0f, 0.5f);
    }
}
