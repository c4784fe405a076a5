using UnityEngine;

public class ShareButtonController : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	public void ShareButtonOnClick() {
		// scrMode is set first so the SSStart call sees it.
		Screenshot.instance.scrMode = 0;
		Screenshot.instance.SSStart (false);
				}
}
