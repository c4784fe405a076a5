/*
 * Every frame, resizes a GUITexture to a fraction of the screen height or width while keeping the
 * texture's aspect ratio. It then shifts pixelInset so that the chosen horizontal and vertical
 * anchors sit at the object's position.
 */
using UnityEngine;

public class guiTextureSizeFixer : MonoBehaviour
{
	public enum ANCHOR_X	//横の揃え
	{
		LEFT    ,
		CENTER  ,
		RIGHT   ,
	};
	public enum ANCHOR_Y	//縦の揃え
	{
		TOP     ,	
		CENTER  ,
		BOTTOM  ,
	};
	public enum SIZEFIX		//高さか幅どちらの値にあわせるかを選ぶ
	{
		HEIGHT,
		WIDTH,
	}

	public ANCHOR_X anchorX;
	public ANCHOR_Y anchorY;
	public SIZEFIX fixTo;
	public float size;


	// Use this for initialization
	void Start () 
	{
		Resize();
	}
	
	// Update is called once per frame
	void Update () 
	{
		Resize();
	}

	private void Resize()
	{
		//エラー処理
		if(this.GetComponent<GUITexture>() == null) Debug.LogError("guiTextureSizeFixer Error : No guiTexture exists.");

		float x,y;
		float w,h;

		float fixSize = fixTo == SIZEFIX.HEIGHT ? Screen.height : Screen.width;
		// This is the texture side matched to the screen: its height for HEIGHT, its width for
		// WIDTH.
		float Image_fixSize = fixTo == SIZEFIX.HEIGHT ? this.GetComponent<GUITexture>().texture.height : this.GetComponent<GUITexture>().texture.width;
		
		h = fixSize * size;
		// For example, with HEIGHT, screen height 800, size 0.25 and a 100×50 texture: h = 200,
		// mag = 200/50 = 4, and w = 100×4 = 400.
		float mag = h / Image_fixSize ;
		
		w = fixTo == SIZEFIX.HEIGHT ? (this.GetComponent<GUITexture>().texture.width * mag) : h;
		h = fixTo == SIZEFIX.HEIGHT ? h : (this.GetComponent<GUITexture>().texture.height * mag);

		//Xの位置設定
		switch (anchorX)
		{
		case ANCHOR_X.LEFT:
			x = 0;
			break;
		case ANCHOR_X.CENTER:
			// CENTER shifts the rect left by half its width, so it is centered on the object's
			// position.
			x = -w/2;
			break;
		case ANCHOR_X.RIGHT:
			x = -w;
			break;
		default:
			x = 0;
			break;
		}
		
		//Yの位置設定
		switch (anchorY)
		{
		case ANCHOR_Y.TOP:
			// TOP shifts the rect down by its full height, so its top edge sits at the object's
			// position.
			y = -h;
			break;
		case ANCHOR_Y.CENTER:
			y = -h/2;
			break;
		case ANCHOR_Y.BOTTOM:
			y = 0;
			break;
		default:
			y = 0;
			break;
		}
		
		this.GetComponent<GUITexture>().pixelInset = new Rect (x, y, w, h);
	}
}
