/*
 * Shows one character's full-body sprite as a UI Image and animates it with iTween. setChar stores
 * the ids and places the sprite; ChangeFace swaps the expression using the stored charId. Move,
 * Scale, Shake and Remove each start a coroutine that launches a tween and then waits for its
 * duration; only Remove destroys the object at the end.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class FullCharactor : MonoBehaviour
{
    public int charId;   //キャラクターID
    public int targetId;  //対象キャラクターID
    public int stage;     //参加ステージ

    void Start()
    {
    }

    public void setChar(int paramStage, int id, int target, float startx){
        charId = id;
        targetId = target;
        stage = paramStage;

        // Sprite names follow "full_char_{charId}_{faceId}", and face 0 is the starting face; for
        // example, charId 3 loads "full_char_3_0".
        GetComponent<Image>().sprite = Resources.Load<Sprite>("full_char_" + charId + "_0");

        // Only x comes from the caller; y is always -9 in local space, so every character stands
        // on the same line.
        transform.localPosition = new Vector3(startx, -9f, 0);

    }

	public void ChangeFace(int paramStage, int faceId){
        stage = paramStage;
        Debug.Log("CharId:" + charId + "   faceId:"+ faceId);
		// Depends on charId from an earlier setChar; with charId 3 and faceId 2 this loads
		// "full_char_3_2", and without setChar it looks for charId 0.
		GetComponent<Image>().sprite = Resources.Load<Sprite>("full_char_" + charId + "_" + faceId);
	}

	public void Scale(float endX, float t)
	{
		StartCoroutine(scaleAction(endX, t));
	}

    private IEnumerator scaleAction(float endx, float time)
    {
		// endx is applied to both x and y, so the scale stays uniform.
		iTween.ScaleTo(gameObject,  iTween.Hash("x", endx, "y", endx, 
                                                "time", time , "easetype", iTween.EaseType.easeOutBack, "islocal", true));
       
        yield return new WaitForSeconds(time);

    }

    public void Move(float endX, float t)
    {
        StartCoroutine(moveAction(endX, t, false));
    }

    private IEnumerator moveAction(float endx, float time, bool destroyFlg)
    {
        iTween.MoveTo(gameObject,  iTween.Hash("x", endx, "time", time , "easetype", iTween.EaseType.easeOutBack, "islocal", true));


        // Waits the tween's length so that a destroy happens only after the motion has finished.
        yield return new WaitForSeconds(time);

        if (destroyFlg)
        {
            Destroy(gameObject);
        }
    }

    public void Shake(float time)
    {
        StartCoroutine(ShakeAction(time));
    }

    private IEnumerator ShakeAction(float time)
    {
        iTween.ShakePosition(gameObject, iTween.Hash("x", 20f, "y", 20f, "time", time));

        yield return new WaitForSeconds(time);
    }

    public void Remove(float endX, float t)
    {
        // Uses the same move routine as Move but with the destroy flag set, so the character
        // slides to endX and is then removed.
        StartCoroutine(moveAction(endX, t, true));
    }

    void Update()
    {
    }



}
