/*
 * Keeps story-script command rows parsed from JSON in the static Masters array, loaded from a
 * bundled resource or a download, and steps through them by id.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

using LitJson;

public class StoryScriptData {

	public static StoryScriptData[] Masters;
	
	public int id;
	public string command;
	public string pos;
	public double offset;
	public int target;
	public double time;
	public string param1;
	public string param2;
	public string param3;
	public string comebackSkip;

	public static void LoadMasters()
	{
		// Data that is already loaded, including a download, is kept.
		if (Masters != null) return;
		TextAsset textAsset = Resources.Load<TextAsset>("StoryScript");
		Masters = JsonMapper.ToObject<StoryScriptData[]>( textAsset.text );
	}

	public static IEnumerator loadFromWWW()
	{
		Debug.Log (" ------------- dwstart ------------");
		string dataUrl = "https://app.example/res/nora/data/StoryScript.txt?" + TimeHelper.TickSec();
		WWW www = new WWW( dataUrl );	
		yield return www;
		if ( www.error == null ) {		
			Masters = JsonMapper.ToObject<StoryScriptData[]>( www.text );
		}
	}

	public static StoryScriptData MasterByID( int id )
	{
		return Masters.Where(m => m.id == id).FirstOrDefault();
	}
	
	public StoryScriptData GetNext()
	{
		// Moves to the row with the next higher id, not the next array slot; returns null after
		// the last, so a walk from any row ends with null.
		return Masters.Where(m => m.id > id).OrderBy(m => m.id).FirstOrDefault ();
	}
}
