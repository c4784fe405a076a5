using UnityEngine;

public class EndingDebug : MonoBehaviour {
	float timescale = 1.0f;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

	}

	void OnGUI(){
		GUILayout.BeginArea (new Rect (0, Screen.height*0.9f, Screen.width, Screen.height*0.1f));
		timescale = GUILayout.HorizontalSlider (timescale, 1, 10);
		GUILayout.EndArea ();

		// Applied on every OnGUI call. Audio pitch follows the 1x to 10x speed so sound keeps
		// pace.
		Time.timeScale = timescale;
		GetComponent<AudioSource> ().pitch = timescale;
	}
}
