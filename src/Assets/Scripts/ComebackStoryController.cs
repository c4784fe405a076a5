/*
 * Builds the scrolling story review list. Mode 0 lists 11 main stages from stageComp and mode 1
 * lists 11 side stories from sideStoryOpen; each row shows its text when unlocked and question
 * marks otherwise. Setup destroys objects tagged dictitem, rebuilds the rows, and writes the
 * unlocked share as a whole percent. OnClickChangeMode toggles the mode only after at least one
 * clear, swaps the button art, and rebuilds.
 */
using UnityEngine;
using UnityEngine.UI;

public class ComebackStoryController : MonoBehaviour {
	public static ComebackStoryController instance;
	public GameObject CBWinBG;
	public GameObject content;
	public Text CompNumText;
	public int mode; //0:ストーリー 1:サイドストーリー
	public GameObject Scrollview;
	public Image BG;
	public Text title;
	public Image sideChangeButton;
	public GameObject lockImage;
	

	void Awake() {
		instance = this;
	}

	void Start () {
		Setup ();
	}

	public void OnClickChangeMode() {
		//ストーリーをクリアしないと解放できない。
		if (UserData.instance.data.clearCount == 0) {
			SoundEffect.Play("se_Cancel");
            DialogManager.Instance.SetLabel("Ok", "Cancel", "Close");
            DialogManager.Instance.ShowSubmitDialog(TextData.MasterByID(2204).text,
                delegate(bool result) {
                    
                }
            );
			return;
		} 
		SoundEffect.Play("se_Button");
		//切り替え
		if (mode == 0) {
			mode = 1;
			sideChangeButton.sprite = Resources.Load <Sprite>("IF_story_button2");
		} else {
			mode = 0;
			sideChangeButton.sprite = Resources.Load <Sprite>("IF_story_button1");
		}

		// Rebuilds so the list, background and title match the new mode.
		Setup ();
	}

	public void Setup () {

		//サイドストーリー解放
		if (UserData.instance.data.clearCount > 0) {
			// Unlock visuals are applied only when clearCount is positive; Setup never re-locks
			// them.
			lockImage.SetActive(false);
			sideChangeButton.color = Color.white;
		}

		if (mode == 0) {
			BG.sprite = Resources.Load <Sprite>("IF_story_back1");
			title.text = TextData.MasterByID(2202).text;
		} else {
			BG.sprite = Resources.Load <Sprite>("IF_story_back2");
			title.text = TextData.MasterByID(2203).text;
		}


		// Objects tagged dictitem are cleared before rows are added again.
		GameObjectHelper.DestroyByTag ("dictitem");

		RectTransform rect = Scrollview.GetComponent<RectTransform>();

		// scrollPos is used only in the log line below.
		float scrollPos = Scrollview.transform.parent.GetComponent<ScrollRect>().verticalNormalizedPosition;
		Debug.Log("scrollPos:"+scrollPos);
		rect.position = new Vector2(rect.position.x,1f);

		//クリア数
		float next = 0f;
		float complete = 0f;
		
		if (mode == 0)
		{
			for (int i = 0; i < 11; i++)
			{
				GameObject go = UGUITools.LoadAndAddChild (content, "ComebackRow");
				go.transform.localPosition = new Vector3(34f,next,0f);
				// Rows stack 147 units apart going down: row 0 at y 0, row 1 at -147, row 10 at
				// -1470.
				next = next - 147f;
				ComebackStoryItem cb = go.GetComponent<ComebackStoryItem> ();
				// stageComp[i] stands for stage i+1; a locked row gets stage -1.
				if (UserData.instance.data.stageComp[i] == 1)
				{
					cb.descriptionLabel.text = StageData.MasterByID(i+1).description;
					cb.stage = (i + 1);
					complete++;
				}
				else
				{
					cb.descriptionLabel.text = "???????";
					cb.stage = -1;
				}
			}
		}
		else
		{
			for (int i = 0; i < 11; i++)
			{
				GameObject go = UGUITools.LoadAndAddChild (content, "SideStoryRow");
				go.transform.localPosition = new Vector3(34f,next,0f);
				next = next - 147f;
				SideStoryItem cb = go.GetComponent<SideStoryItem> ();
				if (UserData.instance.data.sideStoryOpen[i] == 1)
				{
					SideStoryData data = SideStoryData.MasterByID(i+1);
					cb.descriptionLabel.text = data.title;
					cb.sideStoryData = data;
					complete++;
				}
				else
				{
					cb.descriptionLabel.text = "???????";
					// A locked side story row holds no data.
					cb.sideStoryData = null;
				}
			}
		}

		// complete is a float, so the division keeps its fraction: 4 of 11 gives 36.36, which the
		// cast cuts to 36%.
		CompNumText.text = ((int)((complete/11)*100)).ToString() + "%";
	}

	void Update () {
	
	}
}
