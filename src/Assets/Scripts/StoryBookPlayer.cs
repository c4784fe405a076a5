/*
 * Builds and advances storybook pages under elementRoot. SceneBuild replays one stage and scene's
 * entries up to dispPoint, spawning the images still on screen and the latest text; ShowPage shows
 * a single entry as text or an image change with its BGM and sound effect. Elements are named so
 * that later entries can find them.
 */
using UnityEngine;
using System.Collections;

public class StoryBookPlayer : MonoBehaviour {

	public int stage;
	private UserData userData;
	public GameObject elementRoot;
	public int dispPoint;
	private TextManageData manage;

	public delegate void OnComplete ();
	public event OnComplete onComplete;


	void Awake(){

		userData = UserData.instance;

	}

	void Start () {
	}


	public void SceneBuild(int paramStage ,int scene , int paramPoint){

		stage = paramStage;
		dispPoint = paramPoint;

		Debug.Log ("******************* SceneBuild stage:" + stage + " scene:" + scene + " dispPoint:" + dispPoint);

		//該当箇所とその前の情報を出力する
		System.Collections.Generic.List<TextManageData> manageList = new System.Collections.Generic.List<TextManageData>();

		TextManageData[] manages = TextManageData.GetByStageAndScene (stage, scene);
		foreach (TextManageData l in manages) {

			// The scan stops at the first entry whose point exceeds dispPoint, so no entry after
			// it is considered even if its point is lower.
			if (dispPoint < l.point) {
				break;
			}

			if (l.prefab != string.Empty) {
				manageList.Add (l);
			}

			// An entry naming destroyPrefab removes each earlier listed image with that prefab, so
			// only images still shown at dispPoint are spawned; i-- keeps the index right after
			// RemoveAt.
			if (l.destroyPrefab != string.Empty) {
				for (int i = 0; i < manageList.Count; i++) {
					if (manageList [i].prefab == l.destroyPrefab) {
						manageList.RemoveAt (i--);
					}
				}
			}
		}


		Debug.Log ("manageList.len:" + manageList.Count);
		foreach (TextManageData ml in manageList) {
			Debug.Log ("id:" + ml.id + ml.prefab + " " + ml.destroyPrefab);
			StartCoroutine (ManageDataImageProcess (ml));
		}

		TextManageData manageData = null;
		// The second pass keeps the last entry with text at or before dispPoint, so only the
		// current text is shown.
		foreach (TextManageData l in manages) {
			if (dispPoint < l.point) {
				break;
			}
			if (l.text != string.Empty) {
				manageData = l;
			}
		}
		if (manageData != null) {
			StartCoroutine (ManageDataTextProcess (manageData));
		}

	}


	private IEnumerator ManageDataTextProcess(TextManageData manage){

		BGMManager.instance.playBGM (manage.bgm);


		//テキスト消してから
		TextHideAndDestroy();

		GameObject obj = UGUITools.LoadAndAddChild (elementRoot, "BookTextElement");
		// This fixed name is what TextHideAndDestroy looks for.
		obj.name = "BookTextElement";

		if (manage.nonOutLine != string.Empty && manage.nonOutLine != null) {
			obj.GetComponent<UnityEngine.UI.Outline> ().enabled = false;
		}

		obj.transform.localPosition = new Vector3 (0, 207, 0);
		obj.GetComponent<BookTextElement> ().Show (manage);

		yield return new WaitForSeconds (1.5f);

	}

	public void TextHideAndDestroy(){

		Transform childList = elementRoot.GetComponentInChildren<Transform> ();
		// Enumerating the Transform visits its direct children, hiding each text element found by
		// name.
		foreach (Transform obj in childList) {

			if (obj.gameObject.name == "BookTextElement") {
				obj.GetComponent<BookTextElement> ().HideAndDestroy ();
			}

		}
	}


	private IEnumerator ManageDataImageProcess(TextManageData manage){

		Debug.Log ("ManageDataImageProcess");

		if (manage.prefab != string.Empty) {
			GameObject obj = UGUITools.LoadAndAddChild (elementRoot, "BookImage/" + manage.prefab);
			// Named after the prefab so that a later entry's destroyPrefab can locate it with
			// Find.
			obj.name = manage.prefab;
			obj.transform.localPosition = new Vector3 (0, -116, 0);
			StartCoroutine( obj.GetComponent<BookImageElement> ().Show (manage));
			StartCoroutine (obj.GetComponent<BookImageElement> ().Animation ());

		} else if (manage.destroyPrefab != string.Empty) {
			Debug.Log (manage.destroyPrefab);
			// Find searches only the direct children for that name.
			GameObject obj = elementRoot.transform.Find (manage.destroyPrefab).gameObject;
			obj.GetComponent<BookImageElement> ().HideAndDestroy ();
		}


		yield return new WaitForSeconds (1.5f);

	}



	public void ShowPage(TextManageData manage){

		BGMManager.instance.playBGM (manage.bgm);

		//テキスト表示
		if (manage.text != string.Empty) {
			StartCoroutine (ManageDataTextProcess (manage));
		} else {
			//画像表示
			StartCoroutine (ManageDataImageProcess (manage));
		}

		if (manage.se != string.Empty && manage.se != null) {
			SoundEffect.Play (manage.se);
			Debug.Log ("効果音：" + manage.se);

		}

	}

	void Update () {
	
	}





	public void OnClickNextPage(){

	}
}
