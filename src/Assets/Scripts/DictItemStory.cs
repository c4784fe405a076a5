/*
 * A single story-character cell in the collection grid. It follows the same obtained/unobtained
 * display rules as the friend cell. OnClick opens a DictStoryCharWin for obtained entries.
 */
using UnityEngine;
using UnityEngine.UI;

public class DictItemStory : MonoBehaviour
{
	public GameObject ImageObj;
	private Image ItemImage ;
	public StoryCharData storyCharData;
	public Image tapImage ;
	public Text description;


	void Awake()
	{
		ItemImage = ImageObj.GetComponent<Image>();
	}

	// Use this for initialization
	void Start ()
	{

	}
	
	public void Setup(int id)
	{
		storyCharData = StoryCharData.MasterByID(id);

		if( UserData.instance.data.gotStoryChar[ id - 1 ] == 1 ){
			description.text = storyCharData.subName;
		}else{
			description.text = "???";
		}
	
		// The sprite is chosen by the record's image field, not by its ID.
		ItemImage.sprite = Resources.Load<Sprite>( "player_" + storyCharData.image + "_0" );
	
		if(  UserData.instance.data.gotStoryChar[ id - 1 ] == 0  ){
			ItemImage.color = Color.black;
		}

	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	public void OnClick(){

		// This check reads storyCharData.id, which Setup assigns.
		if(  UserData.instance.data.gotStoryChar[ storyCharData.id - 1 ] == 0 ){
			return ;
		}
		SoundEffect.Play("se_Button");

		//キャラ情報画面表示
		GameObject win = UGUITools.LoadAndAddChild( Main.instance.uiroot , "DictStoryCharWin" );
		win.transform.localPosition = Vector3.zero;
		win.GetComponent<DictStoryCharWin>().storyCharData = storyCharData ;
		win.GetComponent<DictStoryCharWin>().Setup();
	}
}
