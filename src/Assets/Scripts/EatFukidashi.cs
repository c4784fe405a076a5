/*
 * Sets this object's Image sprite from a Resources path. It then uses iTween to move the object
 * over three seconds to the given local position, with exponential ease-out.
 */
using UnityEngine;

public class EatFukidashi : MonoBehaviour
{
	public float targetX;
	public float targetY;
	public string imageName;

	// Use this for initialization
	void Start ()
	{
		
	}
	
	public void Action(float x , float y , string imgName)
	{
		targetX = x;
		targetY = y;
		imageName = imgName;
		//画像をセット
		this.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load<Sprite>( imageName );

		// Because islocal is true, x and y are relative to the parent.
		iTween.MoveTo( this.gameObject , iTween.Hash(
			"x" , targetX ,
			"y" , targetY ,
			"islocal" , true ,
			"time" , 3 ,
			"easetype" , iTween.EaseType.easeOutExpo
		));
	}
	
	// Update is called once per frame
	void Update ()
	{
		 
	}
}
