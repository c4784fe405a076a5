/*
 * Destroys its GameObject time seconds after Start.
 */
using UnityEngine;

public class DestroyByTime : MonoBehaviour {
	public float time;
	
	/// <summary>
	/// 呼び出し時に初期化
	/// </summary>
	void Start(){
		Destroy(this.gameObject, time);
	}
}
