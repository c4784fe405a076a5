/*
 * Builds the collection screen for one of three character lists, chosen by tabIndex. Each Setup
 * first destroys the items tagged "dictitem" that it built before. It then adds one prefab per
 * master entry under DictContent, gives each item its master record and its 1-based ID, and writes
 * the percentage of entries the user has obtained. ChangeTab switches the list and rebuilds it.
 * Index n in the user's got arrays and master ID n+1 refer to the same entry.
 */
using UnityEngine;
using UnityEngine.UI;

public class DictController : MonoBehaviour {
	public GameObject DictContent;
	public Image BGIamge;
	public Text completeNumText;

	/// <summary>
	/// The values 0, 1 and 2 select the story, friend and rare lists. Any other value leaves
	/// dictNum at 0, so no items are built.
	/// </summary>
	private int tabIndex = 0;

	// Use this for initialization
	void Start () {
		Setup();
	}

	//表示更新
	public void Setup () {
		Debug.Log(TextData.MasterByID(31).text);		

		GameObjectHelper.DestroyByTag("dictitem");

		string prefabName = string.Empty;
		int dictNum = 0;
		if( tabIndex == 0 ){
			prefabName = "DictItemStory";
			dictNum = StoryCharData.Masters.Length;		
		}else if(tabIndex == 1){
			prefabName = "DictItemFriend";
			dictNum = FriendCharData.Masters.Length;		
		}else if(tabIndex == 2){
			prefabName = "DictItemAruAru";
			dictNum = RareCharData.Masters.Length;		
		}
		
		Debug.Log("num:" + dictNum );

		//完成度
		int countGot = 0;
		float countNum = 0;

		//行追加
		int x = 0;
		GameObject DictRow = UGUITools.LoadAndAddChild( DictContent , "DictRow" );
		for (int n = 0; n < dictNum; n++) {

			// x becomes 1 after the first item, so every later item starts a fresh DictRow. The
			// result is one item per row.
			if( x > 0 ){
				x = 0;
				DictRow =  UGUITools.LoadAndAddChild( DictContent , "DictRow" );
			}

			GameObject DictItem;

			DictItem = UGUITools.LoadAndAddChild( DictRow , prefabName ); 
			if( tabIndex == 0 ){

				// The denominator comes from the length of the user's got array, not from dictNum.
				countNum = UserData.instance.data.gotStoryChar.Length;

				if( UserData.instance.data.gotStoryChar[n] > 0  ){
					countGot ++;
				}

				int id = n + 1 ;
				DictItem.GetComponent<DictItemStory>().storyCharData = StoryCharData.MasterByID(id);	
				DictItem.GetComponent<DictItemStory>().Setup( id );


			}else if(tabIndex == 1){
				
				countNum = UserData.instance.data.gotFriendChar.Length;

				if( UserData.instance.data.gotFriendChar[n] > 0  ){
					countGot ++;
				}

				int id = n + 1 ;
				DictItem.GetComponent<DictItemFriend>().friendCharData = FriendCharData.MasterByID(id);
				DictItem.GetComponent<DictItemFriend>().Setup( id );
				
			}else if(tabIndex == 2){
				
				countNum = UserData.instance.data.gotRareChar.Length;

				if( UserData.instance.data.gotRareChar[n] > 0  ){
					countGot ++;
				}

				int id = n + 1 ;
				DictItem.GetComponent<DictItemAruAru>().rareCharData = RareCharData.MasterByID(id);
				DictItem.GetComponent<DictItemAruAru>().Setup( id );
				
			}	
			DictItem.transform.localPosition = new Vector3( 0 ,0 ,0 );

			x++;
		}

		//達成度表示
		completeNumText.text = ((int)( (float)countGot / countNum * 100.0f) ).ToString() + "%" ;
	}

	//ボタンクリック
	public void ChangeTab(int index) {
		SoundEffect.Play("se_Button");
		tabIndex = index;
		Setup ();
	}

	// Update is called once per frame
	void Update () {
	
	}
}
