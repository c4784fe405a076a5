/*
 * Opens and closes a window with animation. StartingAnime records the current scale, collapses the
 * window to zero and makes every child Image and Text transparent. It then tweens the scale back
 * and attaches a fader to each child that raises alpha from alphaFade to alphaOriginal over
 * animeTime. OnCloseButton runs both tweens in reverse and destroys the window when the scale
 * tween completes.
 */
using UnityEngine;
using UnityEngine.UI;

public class BasicWindowCtrlZenroTro : MonoBehaviour {

	public bool autoStartAnime = true;
	public iTween.EaseType easeType = iTween.EaseType.easeOutExpo;
	/// <summary>
	/// The target to grow back to; it must be captured before the scale is zeroed below.
	/// </summary>
	private Vector3 localScale;
	public float alphaFade;
	public float alphaOriginal = 1.0f;
	public float animeTime = 0.7f;
	
	// Use this for initialization
	void Start () {
		if(autoStartAnime)StartingAnime();
	}

	public void StartingAnime(){
		// Initial Setting
		localScale = gameObject.transform.localScale;
		gameObject.transform.localScale = new Vector3(0f,0f,0f);

		Image[] imgArrayStart = gameObject.transform.GetComponentsInChildren<Image>();
		foreach(Image img in imgArrayStart){
			// Only alpha changes; the RGB channels are kept.
			img.color = new Color(img.color.r,img.color.g,img.color.b,(0f));
		}

		Text[] txtArrayStart = gameObject.transform.GetComponentsInChildren<Text>();
		foreach(Text txt in txtArrayStart){
			txt.color = new Color(txt.color.r,txt.color.g,txt.color.b,(0f));
		}
		// Sound Effect
		SoundEffect.Play("se_WindowOpen");
		// Animation
		iTween.ScaleTo(this.gameObject,
		               iTween.Hash(
			"scale"		,localScale,
			"time"		,animeTime,
			"easetype"	,easeType
			)
		               );
		
		//子のオブジェクトに対してIMAGEの色を変えるアニメーションをアタッチ
		foreach(Image img in imgArrayStart){
			// Each call adds a fresh fader component to the child, running alpha from alphaFade to
			// alphaOriginal.
			img.transform.gameObject.AddComponent<AttachForUIChildrenZenroTro>().AnimeStart(alphaFade,alphaOriginal,animeTime);
		}

		foreach(Text txt in txtArrayStart){
			txt.transform.gameObject.AddComponent<AttachForUIChildrenZenroTro>().AnimeStart(alphaFade,alphaOriginal,animeTime);
		}


	}

	public void OnCloseButton(){
		// Sound
		SoundEffect.Play("se_WindowClose");
		//-------------------------------------
		// ウィンドウ、閉じる。
		iTween.ScaleTo(this.gameObject, iTween.Hash(
			"scale",new Vector3(0f,0f,0f),
			"time",animeTime,
			"oncomplete","DestroyButton",
			"oncompletetarget",this.gameObject)
		               );

		Image[] imgArray = gameObject.transform.GetComponentsInChildren<Image>();
		foreach(Image img in imgArray){
			// The fades run the other way, alphaOriginal to alphaFade, in step with the shrink.
			img.transform.gameObject.AddComponent<AttachForUIChildrenZenroTro>().AnimeStart(alphaOriginal,alphaFade,animeTime);
		}
		Text[] txtArray = gameObject.transform.GetComponentsInChildren<Text>();
		foreach(Text txt in txtArray){
			txt.transform.gameObject.AddComponent<AttachForUIChildrenZenroTro>().AnimeStart(alphaOriginal,alphaFade,animeTime);
		}
	
	
	}

	/// <summary>
	/// Named by string in the oncomplete hash, so renaming it breaks closing.
	/// </summary>
	void DestroyButton(){
		Destroy(this.gameObject);
	}

	// Update is called once per frame
	void Update () {
	
	}
}
