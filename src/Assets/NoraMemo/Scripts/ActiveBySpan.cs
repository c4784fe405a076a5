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
		return null;
	}
}
