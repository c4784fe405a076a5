/*
 * Slides arrivalText to local x -1500 over five seconds, then loads the Main scene after six
 * seconds in total.
 */
using UnityEngine;
using System.Collections;

public class ArrivalController : MonoBehaviour {

	public GameObject arrivalText;
	
	void Start () {
		StartCoroutine (nextScene());
	}
	
	IEnumerator nextScene(){
		iTween.MoveTo(arrivalText,iTween.Hash("x",-1500,"time",5f,"islocal",true,"easetype",iTween.EaseType.linear));
		yield return new WaitForSeconds (6f);
		Application.LoadLevel("Main");
	}
	
	void Update () {
	}
}
