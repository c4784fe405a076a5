/*
 * Shows the detail window for one rare character. It displays the name, text, sprite, meet count
 * and five rarity stars. The arrows cycle through met characters. OnClickDetail opens the
 * encounter window for the current ID. The share button is hidden while this window is open and
 * restored on close.
 */
using UnityEngine;
using UnityEngine.UI;

public class DictRareCharWin : MonoBehaviour
{
	public RareCharData rareCharData;
	
	public Image charImg;
	public Text titleText;
	public Text MeetCountText;
	public Text RareLabel;
	public Text CloseButtonText;
	public Image[] RareStars;
	public Text Description;
	
	// Use this for initialization
	void Start ()
	{
	}

	public void Setup ()
	{
		BottomButtonController.instance.ShowAndHideShareButton (false); 

		titleText.text = rareCharData.name;
		Description.text = rareCharData.text;

		// The sprite uses the zero-based index, so ID 5 loads "mob_4_0".
		charImg.sprite = Resources.Load<Sprite>( "mob_" + ( rareCharData.id - 1 ) + "_0" );
		titleText.text = rareCharData.name ;

		//遭遇回数取得
		MeetCountText.text = UserData.instance.data.gotRareChar[ rareCharData.id - 1 ].ToString();

		for( int i = 0 ; i< 5 ; i++ )
		{
			// Unfilled stars use star1 here, whereas the friend and story windows use star0.
			RareStars[i].sprite = Resources.Load<Sprite>("IF_dictionary_star1");
			if( i < rareCharData.rare )
			{
				RareStars[i].sprite = Resources.Load<Sprite>("IF_dictionary_star2");
			}
		}

		
	}
	
	// Update is called once per frame
	void Update ()
	{
		 
	}
	
	public void OnClickRButton()
	{
		Debug.Log("-----------RButon--------");
		SoundEffect.Play("se_Button");
		int searchID = rareCharData.id;
		// The search increments the ID and wraps past Masters.Length to 1. It stops at the first
		// character met at least once.
		while( true ){
			searchID ++;
			if( searchID == RareCharData.Masters.Length + 1 ){
				searchID = 1;
			}
			if( UserData.instance.data.gotRareChar[searchID - 1] > 0 ){
				rareCharData = RareCharData.MasterByID( searchID );
				break;
			}
			
		}
		Setup ();
	}
	public void OnClickLButton()
	{
		SoundEffect.Play("se_Button");
		int searchID = rareCharData.id;
		while( true ){
			// The search decrements the ID and wraps at 0 to Masters.Length.
			searchID --;
			if( searchID == 0 ){
				searchID = RareCharData.Masters.Length ;
			}
			if( UserData.instance.data.gotRareChar[searchID - 1] > 0 ){
				rareCharData = RareCharData.MasterByID( searchID );
				break;
			}
			
		}
		Setup ();
	}

	//出会い履歴からの詳細表示
	public void OnClickDetail()
	{
		SoundEffect.Play("se_Button");
		// The encounter window is positioned by Show, with no localPosition reset here.
		GameObject win = UGUITools.LoadAndAddChild( Main.instance.uiroot , "AruAruWin" );
		win.GetComponent<AruAruWinController>().Show( rareCharData.id );
	}


	//閉じるクリック
	public void OnClickClose()
	{
		BottomButtonController.instance.ShowAndHideShareButton (true); 
		SoundEffect.Play("se_Cancel");
		Destroy (this.gameObject);
	}

}
