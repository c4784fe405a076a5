using UnityEngine;

public class ActiveByTimer : MonoBehaviour {
	public float StartAt;
	public float EndAt;
	public GameObject target;

	private bool started;

	// Use this for initialization
	void Start () {
		target.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () {
		// Both fields count down from component start, so EndAt is not measured from StartAt.
		StartAt -= Time.deltaTime;
		EndAt -= Time.deltaTime;

		if (started == false && StartAt <= 0) {
			target.SetActive(true);
			started = true;
		}
		// This destroys the object holding this component, not target.
		if (started == true && EndAt <= 0) {
			Destroy(this.gameObject);
			return;
		}
	}
}
