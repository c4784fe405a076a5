using UnityEngine;
using System.Collections;

public class PursuitController : MonoBehaviour {

	public GameObject targetObj;

	// Use this for initialization
	void Start () {
		StartCoroutine (Blinking ());
	}

	/// <summary>
	/// Repeats while the coroutine runs: the target is shown for 1.5 s, hidden for 0.5 s, then one
	/// more frame passes.
	/// </summary>
	IEnumerator Blinking(){
		while (true) {

			targetObj.SetActive (true);

			yield return new WaitForSeconds (1.5f);

			targetObj.SetActive (false);

			yield return new WaitForSeconds (0.5f);

			yield return null;
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
