/*
 * Clicking this object's collider resets AdsController.zenroTroAdsSec to zero.
 */
using UnityEngine;

public class TapSencer : MonoBehaviour {

	void Start () {

	}
	
	void Update () {
	
	}

	void OnMouseDown(){
		
		AdsController.instance.zenroTroAdsSec = 0;

	}
}
