/*
 * Boot scene. Start loads the save, and if loading throws it shows a corrupted-save dialog and
 * resets the data. initGame then sets a 20 fps target and windowed mode, resets data when there is
 * no UserData or tutoProgress is 0, saves, and loads Main.
 */
using UnityEngine;
using System.Collections;
using System;
using Parse;
using UnityEngine.SceneManagement;

public class InitGame : MonoBehaviour {
	
	private UserData userData;
	public GameObject splashImage;
    
    // Use this for initialization
	void Start () {
		userData = UserData.instance;
		// Keeps the splash image alive across the switch to Main.
		DontDestroyOnLoad (splashImage);
	
		try {
			UserData.Load ();
		} catch (Exception) {

			DialogManager.Instance.SetLabel (string.Empty,string.Empty,"とじる");
			DialogManager.Instance.ShowSubmitDialog ( "「ひとりぼっちのノラ」のセーブデータが破損しています。",  delegate (bool result) {
				return ;
			});

			UserData.ResetData ();
		}
		StartCoroutine (initGame ());
	}
	
	IEnumerator initGame () {
        
        Application.targetFrameRate = 20;
		Screen.fullScreen = false;


		if (userData == null || userData.data.tutoProgress == 0) {
			UserData.ResetData ();
		}
        
		Debug.Log ("InitGame 111111");
		Debug.Log ("InitGame 3333333333333");
		UserData.Save ();
		Debug.Log ("InitGame 444444444444444");

		SceneManager.LoadScene("Main");
		
		yield return null;
	}

	private static Action<bool> ek;
	
	// Update is called once per frame
	void Update () {
		
	}
}
