/*
 * Lays out a string as a row of sprite child objects, one per character, each loaded from
 * Resources by character with "/" spelled Slash.
 */
using UnityEngine;

public class NumText: MonoBehaviour {
	public enum Align{
		Left,
		Center,
		Right
	}


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SetText(string s, float size = 90, Align align = Align.Left){
		float w = size/1.4f;
		float px = 0;
		if (align == Align.Center){
			// Example with size 90 and three characters: w ≈ 64.3, so Center places them at −64.3,
			// 0 and 64.3, and Right starts at −128.6 so the last ends at 0.
			px = ((s.Length / 2.0f) * w - w / 2) * -1;
		}else if (align == Align.Right){
			px = (s.Length-1) * w * -1;
		}


		foreach (Transform child in transform) {
			Destroy (child.gameObject);
		}
				foreach (var t in s) {
						GameObject g = UGUITools.LoadAndAddChild (gameObject, "NumChar");
			    g.transform.localPosition = new Vector3(px,0,0);
						g.GetComponent<RectTransform> ().sizeDelta = new Vector2 (size, size);
						// 画像をセット
						g.GetComponent<UnityEngine.UI.Image> ().sprite = Resources.Load<Sprite> ("IFbr_" + t.ToString ().Replace ("/", "Slash")); 
			
						px += w;
				}
		}
}
