/*
 * Shows the detail window for one story character. It displays the name, subtitle, sprite, text
 * and two five-star rows, one driven by rare and one by star2. The arrows cycle through obtained
 * story characters. Share passes this character's share text to the Screenshot singleton.
 */
using UnityEngine;
using UnityEngine.UI;

public class DictStoryCharWin : MonoBehaviour
{
	public StoryCharData storyCharData;

	public Image charImg;
	public Text titleText;
	public Text RareLabel;
	public Text SubLabel;
	public Image[] RareStars;
	public Image[] SubStars;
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

		titleText.text = storyCharData.name;
		SubLabel.text = storyCharData.title2;
		// The sprite uses the record's image field, matching DictItemStory.
		charImg.sprite = Resources.Load<Sprite>( "player_" + storyCharData.image + "_0" );
		Description.text = storyCharData.text;


		for( int i = 0 ; i< 5 ; i++ )
		{
			RareStars[i].sprite = Resources.Load<Sprite>("IF_dictionary_star0");
			if( i < storyCharData.rare )
			{
				RareStars[i].sprite = Resources.Load<Sprite>("IF_dictionary_star2");
			}
		}
		// The second row fills star2 stars. For example, star2 2 gives two star2 sprites then
		// three star0 sprites.
		for( int i = 0 ; i< 5 ; i++ )
		{
			SubStars[i].sprite = Resources.Load<Sprite>("IF_dictionary_star0");
			if( i < storyCharData.star2 )
			{
				SubStars[i].sprite = Resources.Load<Sprite>("IF_dictionary_star2");
			}
		}
	}
	
	public void OnClickRButton()
	{
		Debug.Log("-----------RButon--------");
		SoundEffect.Play("se_Button");
		int searchID = storyCharData.id;
		// The search steps upward and wraps from Masters.Length to 1. It stops at the first
		// obtained ID.
		while( true ){
			searchID ++;
			if( searchID == StoryCharData.Masters.Length + 1 ){
				searchID = 1;
			}
			if( UserData.instance.data.gotStoryChar[searchID - 1] > 0 ){
				storyCharData = StoryCharData.MasterByID( searchID );
				break;
			}

		}
		Setup ();
	}
	public void OnClickLButton()
	{
		SoundEffect.Play("se_Button");
		int searchID = storyCharData.id;
		while( true ){
			// The search steps downward and wraps from 0 to Masters.Length.
			searchID --;
			if( searchID == 0 ){
				searchID = StoryCharData.Masters.Length ;
			}
			if( UserData.instance.data.gotStoryChar[searchID - 1] > 0 ){
				storyCharData = StoryCharData.MasterByID( searchID );
				break;
			}
			
		}
		Setup ();
	}


	// Update is called once per frame
	void Update ()
	{
		 
	}

	//	シェアボタンが押された
	public void ShareButtonOnClick()
	{
		// The mode and share text are assigned before SSStart is called.
		Screenshot.instance.scrMode = 1;
		Screenshot.instance.shareText = storyCharData.shareText;
		Screenshot.instance.SSStart(false);
	}

	//閉じるクリック
	public void OnClickClose()
	{
		// The sound plays and the share button is restored before this window is destroyed.
		SoundEffect.Play("se_Cancel");
		BottomButtonController.instance.ShowAndHideShareButton (true); 
		Destroy (this.gameObject);
	}
}
