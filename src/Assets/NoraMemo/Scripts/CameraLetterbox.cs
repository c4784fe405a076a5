/*
 * Letterboxes or pillarboxes the camera to aspect, shifted by offset. It runs every frame unless
 * RunAtOnce removes the component after Start.
 */
using UnityEngine;

public class CameraLetterbox : MonoBehaviour {
	public Vector2 aspect;
	public Rect offset;
	public bool RunAtOnce;

	void Start(){
		SetCamera ();
		if (RunAtOnce) {
			Destroy(this);
		}
	}

	void Update(){
		SetCamera ();
	}

	void SetCamera(){
		float target_aspect = aspect.x/aspect.y;
		float window_aspect = (float)Screen.width/(float)Screen.height;
		// Below 1 the screen is narrower than the target, so bars go above and below. E.g. 9:16 on
		// a 1200x1920 screen gives 1.11, which yields width 0.9 at x 0.05 when offset is zero.
		float scale_height = window_aspect / target_aspect;
		
		if(scale_height<1.0f){
			Rect rect = GetComponent<Camera>().rect;
			
			rect.width = 1.0f-offset.width;
			rect.height = scale_height-offset.height;
			rect.x = 0+offset.x;
			rect.y = (1.0f - scale_height) / 2.0f+offset.y;
			
			GetComponent<Camera>().rect = rect;
		}else{
			float scale_width = 1.0f/scale_height;
			
			Rect rect = GetComponent<Camera>().rect;
			
			rect.width = scale_width-offset.width;
			rect.height = 1.0f-offset.height;
			rect.x = (1.0f - scale_width) / 2.0f+offset.x;
			rect.y = 0+offset.y;
			
			GetComponent<Camera>().rect = rect;
		}
	}
}
