/*
 * A bonus popup. It plays an item sound when it appears, and its button opens a dialog that
 * reloads the Main scene.
 */
using UnityEngine;

public class ClearBonusWinController : MonoBehaviour {

	// Use this for initialization
	void Start () {
		SoundEffect.Play("se_Item");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OnClickButton()
    {
        SoundEffect.Play("se_Cancel");
        DialogManager.Instance.SetLabel("Ok", "Cancel", "Close");
        DialogManager.Instance.ShowSubmitDialog(TextData.MasterByID(2205).text,
            delegate(bool result) {
                    // result is ignored, so both Ok and Cancel reload the scene.
                    Application.LoadLevel("Main");
            }
        );
    }
}
