/*
 * Plays three independent keyframe chains with iTween: local position, rotation and scale, each
 * walking its own array. AnimeStart resets the indices, splits totalTime evenly over each array's
 * entries, and starts all three. Each tween's oncomplete calls the matching next method, which
 * tweens to the following entry until that array is used up. With autoStart the sequence begins in
 * Start.
 */
using UnityEngine;

public class BasicAnimeZenroTro : MonoBehaviour {
	//Local Variables
	private float	movingTime;
	private float	rotatingTime;
	private float	scalingTime;
	//User Seeting Variables
	public float 	totalTime = 1.0f;
	public iTween.EaseType easeType = iTween.EaseType.easeOutExpo;
	public	Vector3[]	positionArray;	//Array Point
	public	Vector3[]	rotationArray;
	public	Vector3[]	scaleArray;
	public	bool	startScaleZero;
	private int	positionArrayNo = 0;
	private int	rotationArrayNo = 0;
	private int	scaleArrayNo = 0;
	public bool autoStart;

	// Use this for initialization
	void Start () {
		if(autoStart)AnimeStart();
	}
	
	public void AnimeStart(){
		positionArrayNo = 0;
		rotationArrayNo = 0;
		scaleArrayNo = 0;
		// For example, totalTime 1 with four positions gives 0.25 seconds per hop. This is float
		// division, so an empty array yields infinity, but that chain never starts because its
		// next method finds no entry.
		movingTime	= totalTime/positionArray.Length;
		rotatingTime = totalTime/rotationArray.Length;
		scalingTime = totalTime/scaleArray.Length;
		nextAnimeMove();
		nextAnimeRotate();
		nextAnimeScale();
	}

	void nextAnimeMove()
	{
		if (positionArrayNo < positionArray.Length) {
			AnimationMove (positionArray [positionArrayNo]);
			// The index advances after the tween is queued, so the oncomplete call picks up the
			// next entry.
			positionArrayNo++;
		}

	}

	void AnimationMove(Vector3 pos){
		iTween.MoveTo (
			gameObject, 
			iTween.Hash (
				"position"	,pos,
				"time"		,movingTime,
				"easeType"	,easeType,
				"oncomplete","nextAnimeMove",
				"oncompletetarget",gameObject,
				"islocal",true
				) 
			);
	}

	void nextAnimeRotate()
	{
		if (rotationArrayNo < rotationArray.Length) {
			AnimationRotate (rotationArray [rotationArrayNo]);
			rotationArrayNo++;
		}

	}

	void AnimationRotate(Vector3 rtt){
		// Unlike the move tween, this one sets no islocal, so iTween uses its default rotation
		// space.
		iTween.RotateTo (
			gameObject, 
			iTween.Hash (
				"rotation"	,rtt,
				"time"		,rotatingTime,
				"easeType"	,easeType,
				"oncomplete","nextAnimeRotate",
				"oncompletetarget",gameObject
				) 
			);
	}

	void nextAnimeScale()
	{
		//startScaleZeroがあるとここで縮小する。
		if (startScaleZero) {
			// startScaleZero takes effect once: the first call shrinks the object to zero and
			// clears the flag, so later steps scale from wherever the previous tween left it.
			gameObject.transform.localScale = new Vector3 (0f, 0f, 0f);
			startScaleZero = false;
		}

		if (scaleArrayNo < scaleArray.Length) {
			AnimationScale (scaleArray [scaleArrayNo]);
			scaleArrayNo++;
		}

	}

	void AnimationScale(Vector3 scl){
		iTween.ScaleTo (
			gameObject, 
			iTween.Hash (
				"scale"	,scl,
				"time"		,scalingTime,
				"easeType"	,easeType,
				"oncomplete","nextAnimeScale",
				"oncompletetarget",gameObject
				) 
			);
	}

	// Update is called once per frame
	void Update () {
	
	}
}
