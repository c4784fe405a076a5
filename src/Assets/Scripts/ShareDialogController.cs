/*
 * Share prompt: Yes starts a screenshot share with the current stage's share text and grants one
 * item, while No and later only close the dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShareDialogController : MonoBehaviour {

	public Text messageText;
	public Text yesButtonText;

	private UserData userData;

	void Start () {

		userData = UserData.instance;

		// Moved to last sibling so it draws above the rest of the UI.
		this.gameObject.transform.SetAsLastSibling ();

	}

	void Update () {
	
	}

	public void OnClickYes(){

		Screenshot.instance.scrMode = 1;
		Screenshot.instance.shareText = StageData.MasterByID (UserData.instance.data.stage).shareText;
		Screenshot.instance.SSStart (false);


		userData.data.itemNum++;
		Main.instance.UpdateExpArea();

		Destroy (gameObject);


	}
	public void OnClickNo(){
		
		Destroy (gameObject);

	}

	public void OnClickAfter(){
		
		Destroy (gameObject);

	}


}
