/*
 * Runs a per-frame tutorial state machine keyed on UserData's tutoProgress. Update handles the
 * automatic steps, while MoreTapGuide advances progress in response to tap experience. A value of
 * 999 ends the tutorial and destroys this object.
 */
using UnityEngine;

public class TutorialController : MonoBehaviour {

	public static TutorialController instance;

	private UserData userData;

	private GameObject tutoWinObj;
	private float pursuitTime;
	
	private Vector2 firstMobPos=Vector2.zero;


	public GameObject menuButton;

	// Use this for initialization
	void Awake () {
		instance=this;
	}
	void Start () {
		userData=UserData.instance;
		if(userData.data.tutoProgress<=40){
			menuButton.SetActive(false);
		}
	}

	// Update is called once per frame
	void Update () {
		// Any clear count forces 999, which re-enables the menu and destroys this controller in
		// the same frame.
		if(userData.data.clearCount>0){
			UserData.instance.data.tutoProgress = 999;
		}

		if(userData.data.tutoProgress==999){
			menuButton.SetActive(true);
			Destroy(gameObject);
		}

		// Moving to 6 before saving makes the pursuit message appear only once.
		if(userData.data.tutoProgress==5){
			userData.data.tutoProgress=6;
			UserData.Save();
			GameObject pursuitMessage=UGUITools.LoadAndAddChild(Main.instance.uiroot, "PursuitImage");
			pursuitMessage.transform.localPosition=new Vector3(-118,-454,0);
		}


		if(userData.data.tutoProgress==6){
			pursuitTime+=Time.deltaTime;
			if(pursuitTime>5){
				pursuitTime=-99999;
			}
		}
		
		if(userData.data.tutoProgress==10){
			GameObjectHelper.DestroyByTag("finger");
			menuButton.SetActive(true);
			userData.data.tutoProgress=41;
			UserData.Save();
		}

		// Values of 51 or more become 999, which ends the tutorial on the next frame.
		if(userData.data.tutoProgress>=51){
			userData.data.tutoProgress=999;
			UserData.Save();
		}

		if(userData.data.tutoProgress==20){
			GameObjectHelper.DestroyByTag("finger");
			UserData.Save();
		}
	}

	/// <summary>
	/// Progress advances when currentExp equals the point value of the current text entry, or one
	/// above it with doubleExp. Otherwise, from step 42 on with any experience, the finger guides
	/// are replaced by a tap guide and progress advances.
	/// </summary>
	public void MoreTapGuide(){
		if(userData.data.currentExp==TextManageData.MasterByID(userData.data.textManageProgress).point ||
			(userData.data.doubleExp && userData.data.currentExp-1==TextManageData.MasterByID(userData.data.textManageProgress).point)){
			UserData.instance.data.tutoProgress++;
		}else if(userData.data.tutoProgress>=42 && userData.data.currentExp>=1){
			GameObjectHelper.DestroyByTag("finger");
			GameObject moreClickGuide=UGUITools.LoadAndAddChild(Main.instance.uiroot, "MoreTapGuide");
			moreClickGuide.transform.localPosition=new Vector3(-118,-454,0);
			UserData.instance.data.tutoProgress++;
		}
	}
}
