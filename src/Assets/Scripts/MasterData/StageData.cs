/*
 * Keeps stage rows parsed from JSON in the static Masters array, loaded from a bundled resource or
 * a download, with lookup by id and stepping to the next id.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

using LitJson;

public class StageData {

	public static StageData[] Masters;
	
	public int id;
	public string name;
	public int clearpoint;
	public string bgimage;
	public string description;
	public string shareText;
	public string attackSE1;
	public string attackSE2;
	public string loadingText;


	public static void LoadMasters()
	{
		if (Masters != null) return;
		TextAsset textAsset = Resources.Load<TextAsset>("Stage");
		Masters = JsonMapper.ToObject<StageData[]>( textAsset.text );
	}

	public static IEnumerator loadFromWWW()
	{
		Debug.Log (" ------------- dwstart ------------");
		string dataUrl = "https://app.example/res/nora/data/Stage.txt?" + TimeHelper.TickSec();
		WWW www = new WWW( dataUrl );	
		yield return www;
		// A failed request leaves Masters unchanged, and it stays null if nothing was loaded
		// before.
		if ( www.error == null ) {		
			Masters = JsonMapper.ToObject<StageData[]>( www.text );
		}
	}

	public static StageData MasterByID( int id )
	{
		return Masters.Where(m => m.id == id).FirstOrDefault();
	}
	
	public StageData GetNext()
	{
		// Returns the smallest id above this one, regardless of array order, or null after the
		// last.
		return Masters.Where(m => m.id > id).OrderBy(m => m.id).FirstOrDefault ();
	}
}
