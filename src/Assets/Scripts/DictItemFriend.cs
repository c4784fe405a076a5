/*
 * A single friend-character cell in the collection grid. Setup shows the name for obtained entries
 * and a black "???" silhouette for the rest. OnClick opens a DictFriendCharWin under the UI root
 * for obtained entries only.
 */
using UnityEngine;
using UnityEngine.UI;

public class DictItemFriend : MonoBehaviour
{
	public GameObject ImageObj;
	private Image ItemImage ;
	public FriendCharData friendCharData;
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
		friendCharData = FriendCharData.MasterByID(id);

		// The name needs a count of exactly 1. Blacking out happens only at 0, so a count of 2
		// shows "???" with a normal-colored image.
		if( UserData.instance.data.gotFriendChar[ id - 1 ] == 1 ){
			description.text = friendCharData.subName;
		}else{
			description.text = "???";
		}
		
		// The sprite uses the zero-based index, so ID 1 loads "friend_0_0".
		ItemImage.sprite = Resources.Load<Sprite>( "friend_" + ( id - 1 ) + "_0" );
		
		if(  UserData.instance.data.gotFriendChar[ id - 1 ] == 0  ){
			ItemImage.color = Color.black;
		}
		
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	public void OnClick(){
		
		// Unobtained entries return before the sound plays, so tapping them is silent.
		if(  UserData.instance.data.gotFriendChar[ friendCharData.id - 1 ] == 0 ){
			return ;
		}

		SoundEffect.Play("se_Button");
		//キャラ情報画面表示
		GameObject win = UGUITools.LoadAndAddChild( Main.instance.uiroot , "DictFriendCharWin" );
		win.transform.localPosition = Vector3.zero;
		win.GetComponent<DictFriendCharWin>().friendCharData = friendCharData ;
		win.GetComponent<DictFriendCharWin>().Setup();
	}
}
