/*
 * Shows the detail window for one friend character. Setup hides the share button and fills the
 * name, sprite, text and five rarity stars from friendCharData. The arrow handlers step cyclically
 * to the next or previous obtained friend and call Setup again. OnClickClose shows the share
 * button again and destroys the window.
 */
using UnityEngine;
using UnityEngine.UI;

public class DictFriendCharWin : MonoBehaviour
{
	public FriendCharData friendCharData;

	public Image charImg;
	public Text titleText;
	public Image[] RareStars;
	public Text Description;

	public GameObject arrowR;
	public GameObject arrowL;

	// Use this for initialization
	void Start ()
	{

	}
	
	public void Setup ()
	{
		BottomButtonController.instance.ShowAndHideShareButton (false); 

		titleText.text = friendCharData.name;
		// Sprite names use the zero-based index, so ID 3 loads "friend_2_0".
		charImg.sprite = Resources.Load<Sprite>( "friend_" + ( friendCharData.id - 1 ) + "_0" );
		Description.text = friendCharData.text;


		for( int i = 0 ; i< 5 ; i++ )
		{
			RareStars[i].sprite = Resources.Load<Sprite>("IF_dictionary_star0");
			// Stars below rare get the filled sprite. For example, rare 3 gives three star2
			// sprites followed by two star0 sprites.
			if( i < friendCharData.rare )
			{
				RareStars[i].sprite = Resources.Load<Sprite>("IF_dictionary_star2");
			}
		}


	}
	
	public void OnClickRButton()
	{
		Debug.Log("-----------RButon--------");
		SoundEffect.Play("se_Button");
		int searchID = friendCharData.id;
		// The search walks IDs upward and wraps from Masters.Length back to 1. It stops at the
		// first ID whose got count is above zero. For example, with 10 masters and current ID 10,
		// it checks 1, then 2, and so on.
		while( true ){
			searchID ++;
			if( searchID == FriendCharData.Masters.Length + 1 ){
				searchID = 1;
			}
			if( UserData.instance.data.gotFriendChar[searchID - 1] > 0 ){
				friendCharData = FriendCharData.MasterByID( searchID );
				break;
			}

		}
		Setup ();
	}
	public void OnClickLButton()
	{
		SoundEffect.Play("se_Button");
		int searchID = friendCharData.id;
		while( true ){
			// This is the mirror of the right-arrow search: stepping below 1 wraps to
			// Masters.Length.
			searchID --;
			if( searchID == 0 ){
				searchID = FriendCharData.Masters.Length ;
			}
			if( UserData.instance.data.gotFriendChar[searchID - 1] > 0 ){
				friendCharData = FriendCharData.MasterByID( searchID );
				break;
			}
			
		}
		Setup ();
	}


	// Update is called once per frame
	void Update ()
	{
		 
	}

	//閉じるクリック
	public void OnClickClose()
	{
		BottomButtonController.instance.ShowAndHideShareButton (true); 
		SoundEffect.Play("se_Cancel");
		Destroy (this.gameObject);
	}
}
