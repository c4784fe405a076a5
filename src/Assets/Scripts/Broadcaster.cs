/*
 * Animates two broadcaster portraits: yuruImg cycles through sprites from one of two sheets, and
 * kareImg is slid into place with it. Start loads the two sheets from Resources. Once Init sets
 * secTime to 0, Update flips animId between the sheets every changeTime seconds, and YuruAnimProc
 * reads animId at every frame step, so the switch shows mid-loop. ChangeTalker slides both images
 * horizontally to one of two layouts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class Broadcaster : MonoBehaviour {

	public static Broadcaster instance;

	public Image yuruImg;

	public Image kareImg;

	List <Sprite[]> yuruAnimList;

	public int animId;

	int currentTalker;

	public float changeTime = 10f;

	/// <summary>
	/// Starting at -999, secTime needs about 1009 seconds to pass the default changeTime of 10, so
	/// sheet switching effectively waits for Init to reset it to 0.
	/// </summary>
	public float secTime = -999f;

	void Awake(){
		instance = this;
	}

	// Use this for initialization
	void Start () {

		yuruAnimList = new List <Sprite[]>();
		yuruAnimList.Add(Resources.LoadAll<Sprite>("sumaho1"));
		yuruAnimList.Add(Resources.LoadAll<Sprite>("sumaho2"));

		secTime = -999f;

		currentTalker = 0;
	}

	public void Init()
	{
		// Reads yuruAnimList, which Start builds, so Init must run after Start.
		yuruImg.sprite = yuruAnimList[animId][0];
		iTween.MoveTo (yuruImg.gameObject,
				iTween.Hash(
					"x"			,100f,
					"time"		,0.5f,//フェード中に切り替わるのでやや長めに
					"islocal"	,true,//これはつけないと動かない。
					"easetype"	,iTween.EaseType.linear
				)
		);

		secTime = 0f;
	}

	public void YuruAnim(){

		StartCoroutine(YuruAnimProc());

	}

	public void ChangeTalker(int talker)
	{
		StartCoroutine(ChangeTalkerProc(talker));
	}

	IEnumerator ChangeTalkerProc(int talker)
	{
		// A repeat request for the current talker returns early, so no tweens restart.
		if(talker==currentTalker)
		{
			yield break;
		}

		// Talker 0 puts yuruImg at x 100 and kareImg at x 391; any other value puts kareImg at 172
		// and yuruImg at -333, all as local positions over 0.5 seconds.
		if(talker==0)
		{
			iTween.MoveTo(yuruImg.gameObject,
				iTween.Hash(
					"x"			,100f,
					"time"		,0.5f,
					"islocal"	,true,
					"easetype"	,iTween.EaseType.linear
				)
			);
			
			iTween.MoveTo(kareImg.gameObject,
				iTween.Hash(
					"x"			,391f,
					"time"		,0.5f,
					"islocal"	,true,
					"easetype"	,iTween.EaseType.linear
				)
			);
		}

		else
		{			
			iTween.MoveTo(kareImg.gameObject, 
			              iTween.Hash(
			                    "x"			,172f,
			                    "time"		,0.5f,
			                    "islocal"	,true,
			                    "easetype"	,iTween.EaseType.linear
			                    )
			              );
			
			iTween.MoveTo(yuruImg.gameObject,
			              iTween.Hash(
			                    "x"			,-333f,
			                    "time"		,0.5f,
			                    "islocal"	,true,
			                    "easetype"	,iTween.EaseType.linear
			                    )
			              );
		}

		currentTalker = talker;

		yield return null;
	}

	// ゆるキャラを喋らせる
	IEnumerator YuruAnimProc() {

		// Frames run 0, 1, 0, 2 at 0.5 seconds each, a two-second cycle, so each sheet needs at
		// least three sprites.
		while(true){
			//指さしアニメ
			yuruImg.sprite = yuruAnimList[animId][0];
			yield return new WaitForSeconds (0.5f);

			yuruImg.sprite = yuruAnimList [animId][1];
			yield return new WaitForSeconds (0.5f);

			yuruImg.sprite = yuruAnimList [animId][0];
			yield return new WaitForSeconds (0.5f);
			
			yuruImg.sprite = yuruAnimList [animId][2];
			yield return new WaitForSeconds (0.5f);
		}
	}


	void Update (){
		secTime += Time.deltaTime;

		// With changeTime 10, animId goes 0, 1, 0 every ten seconds; only sheets 0 and 1 exist.
		if(secTime>changeTime){
			secTime = 0;
			if(animId==0){
				animId = 1;
			} else {
				animId = 0;
			}
		}

	}


}
