/*
 * Loads the Target scene on a click of this object, a click anywhere, or after LoadTime seconds,
 * depending on the flags. Every trigger goes through _LoadScene, which does nothing until
 * AllowTime seconds have passed since Start.
 */
using UnityEngine;
using System.Collections;

public class LoadScene : MonoBehaviour {
	public string Target;
	public bool OnClickLoad;
	public bool OnScreenClickLoad;
	public bool OnTimeLoad;
	public float LoadTime;
	
	public float AllowTime;
	
	private float timer;
	private bool allowed;
	
	void Start(){
		if(AllowTime <=0.0f){
			allowed = true;
		}else{
			StartCoroutine(AllowWait());
		}
		if(OnTimeLoad){
			StartCoroutine(OnTimer());
		}
	}
	
	IEnumerator OnTimer(){
		yield return new WaitForSeconds(LoadTime);
		_LoadScene();
	}

	
	IEnumerator AllowWait(){
		yield return new WaitForSeconds(AllowTime);
		allowed = true;
	}

	void Update(){
		if(Input.GetMouseButtonDown(0) && OnScreenClickLoad){
			_LoadScene();
		}
	}
	void OnClick(){
		if(OnClickLoad){
			_LoadScene();
		}
	}
	
	void OnMouseUpAsButton(){
		if(OnClickLoad){
			_LoadScene();
		}
	}
	
	void _LoadScene(){
		// A blocked trigger is dropped rather than queued, so a timer that fires before AllowTime
		// loads nothing.
		if(allowed){
			Application.LoadLevel(Target);
		}
	}
}
