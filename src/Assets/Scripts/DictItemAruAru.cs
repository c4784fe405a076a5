/*
 * A single rare-character cell in the collection grid. Setup loads the sprite by ID. It shows
 * subName when the entry has been met, or a black silhouette with "???" when it has not. OnClick
 * opens DictRareCharWin under the UI root, but only for met entries.
 */
using UnityEngine;
using UnityEngine.UI;

public class DictItemAruAru : MonoBehaviour
{
	public GameObject ImageObj;
	private Image ItemImage ;
	public RareCharData rareCharData;
	public Image tapImage ;
	public Text dictDescription;


	void Awake()
	{
		// The Image is cached here because Setup writes its sprite and color.
		ItemImage = ImageObj.GetComponent<Image>();
	}

	// Use this for initialization
	void Start ()
	{

	}
	
	public void Setup(int id)
	{
		ItemImage.sprite = Resources.Load<Sprite>( "mob_" + ( id - 1 ) + "_0" );
		rareCharData = RareCharData.MasterByID(id);

		// A count of zero means the character was never met. Any positive count shows the name.
		if( UserData.instance.data.gotRareChar[ id - 1 ] == 0 ){
			ItemImage.color = Color.black;
			dictDescription.text = "???";
		}else{
			dictDescription.text = rareCharData.subName;

		}
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		 
	}
	
	public void OnClick(){
		SoundEffect.Play("se_Button");
		// The button sound plays even for unmet entries, before this early return.
		if( UserData.instance.data.gotRareChar[ rareCharData.id - 1 ] == 0 ){
			return ;
		}
		
		//キャラ情報画面表示
		GameObject win = UGUITools.LoadAndAddChild( Main.instance.uiroot , "DictRareCharWin" );
		win.transform.localPosition = Vector3.zero;
		win.GetComponent<DictRareCharWin>().rareCharData = rareCharData ;
		win.GetComponent<DictRareCharWin>().Setup();
	}
}
