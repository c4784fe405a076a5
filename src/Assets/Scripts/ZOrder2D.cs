using UnityEngine;

public class ZOrder2D : MonoBehaviour {
	public float offset;

	// Use this for initialization
	void Start () {
		
		
	}
	
	// Update is called once per frame
	void Update () {
		// Higher y draws behind. For example, y = 2 with offset 0 gives order 800.
		GetComponent<SpriteRenderer> ().sortingOrder = (int)((transform.position.y+offset) * -1.0f *100 )+1000;
	}
}
