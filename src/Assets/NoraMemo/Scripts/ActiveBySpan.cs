/*
 * Toggles target by the time elapsed since Start, polling every 0.1 s against the list spans, with
 * inclusive bounds. SetActive is called only when the result changes; e.g. spans (1,2) and (5,6)
 * show it twice.
 */
using UnityEngine;
using System.Collections;

public class ActiveBySpan : MonoBehaviour {
	public GameObject target;
	public Vector2[] list;

	private bool last;

	// Use this for initialization
	void Start () {
		StartCoroutine (Update01sec());
	}

	IEnumerator Update01sec () {
		float startAt = Time.time;
		last = target.activeSelf;
		while (true) {
			//いずれかの期間（x:開始 y:終了）の間だけ表示する
			float now = Time.time - startAt;
			bool inSpan = false;
			foreach (Vector2 span in list) {
				if (span.x <= now && now <= span.y) {
					inSpan = true;
				}
			}
			if (inSpan != last) {
				last = inSpan;
				target.SetActive (inSpan);
			}
			yield return new WaitForSeconds (0.1f);
		}
	}
}
