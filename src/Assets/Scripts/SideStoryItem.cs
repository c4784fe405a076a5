/*
 * Tappable side story entry: a tap opens a SideStoryWin with this item's data and blocks further
 * taps until that window reports completion.
 */
using UnityEngine;
using System.Collections;

public class SideStoryItem : MonoBehaviour {

	public SideStoryData sideStoryData;
	public UnityEngine.UI.Text descriptionLabel;
	public bool tapDisableFlg;
	private int manageCount;

	void Start () {
		tapDisableFlg = false;
	}
	
	void Update () {
	
	}

	public void OnClick(){

		if (tapDisableFlg) {
			return;
		}

		if (sideStoryData == null) {
			return;
		}

		// Set before the window opens and cleared only in OnComplete, so a double tap cannot stack
		// two windows.
		tapDisableFlg = true;

		GameObject obj = UGUITools.LoadAndAddChild (Main.instance.uiroot, "SideStoryWin");
		obj.transform.localPosition = new Vector3 (0, 0, 0);
		obj.GetComponent<SideStoryWin> ().onComplete += new SideStoryWin.OnComplete (OnComplete);
		obj.GetComponent<SideStoryWin> ().sideStoryData = sideStoryData;
		obj.GetComponent<SideStoryWin> ().StartScroll ();

	}

	private void OnComplete(){

		tapDisableFlg = false;

	}


	private IEnumerator PlayStory(){
		
		yield return null;

	}


}
