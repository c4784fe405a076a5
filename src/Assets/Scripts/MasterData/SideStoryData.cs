/*
 * Keeps side-story rows parsed from JSON in the static Masters array, loaded from a bundled
 * resource or a download, and finds them by id or by stage plus loop count.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

using LitJson;

public class SideStoryData {

	public static SideStoryData[] Masters;
	
	public int id;
	public string title;
	public string text;
	public int stage;
	public int loopCount;
	public string bgm;

	public static void LoadMasters()
	{
		if (Masters != null) return;
		TextAsset textAsset = Resources.Load<TextAsset>("SideStoryText");
		Masters = JsonMapper.ToObject<SideStoryData[]>( textAsset.text );
	}

	public static IEnumerator loadFromWWW()
	{
		Debug.Log (" ------------- dwstart ------------");
		string dataUrl = "https://app.example/res/nora/data/SideStoryText.txt?" + TimeHelper.TickSec();
		WWW www = new WWW( dataUrl );	
		yield return www;
		// If the request failed, Masters keeps its previous contents.
		if ( www.error == null ) {		
			Masters = JsonMapper.ToObject<SideStoryData[]>( www.text );
		}
	}

	public static SideStoryData MasterByID( int id )
	{
		return Masters.Where(m => m.id == id).FirstOrDefault();
	}

	public static SideStoryData[] MasterByStageAndLoopCount( int stage, int loopCount)
	{
		// Returns an empty array, not null, when no row matches; matching rows stay in array
		// order.
		return Masters.Where(m => m.stage == stage && m.loopCount == loopCount).ToArray();
	}

	public SideStoryData GetNext()
	{
		// Finds the row with the smallest larger id; returns null at the end.
		return Masters.Where(m => m.id > id).OrderBy(m => m.id).FirstOrDefault ();
	}
}
