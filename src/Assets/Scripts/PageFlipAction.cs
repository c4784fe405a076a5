using UnityEngine;
using System.Collections;

public class PageFlipAction : MonoBehaviour {

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}

    public void Flip()
    {
        StartCoroutine(FlipCo(-90.0f));
    }

    public void FlipReturn()
    {
        StartCoroutine (FlipCo(0f));
    }

    IEnumerator FlipCo(float dest)
    {

        // Flip turns to -90 degrees on y and FlipReturn turns back to 0, both over 1.5 seconds.
        iTween.RotateTo ( this.gameObject, iTween.Hash("y",dest, "time",1.5f));

        //他のオブジェクト更新をブロックするために実行する
        yield return new WaitForSeconds(0.5f);

    }
}
