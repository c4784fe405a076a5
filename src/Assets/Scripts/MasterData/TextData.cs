/*
 * Keeps id-to-text rows parsed from JSON in the static Masters array, loaded from a bundled
 * resource or a download, and finds them by id.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

using LitJson;

public class TextData {

	public static TextData[] Masters;
	
	public int id;
	public string text;

	public static void LoadMasters()
	{
		if (Masters != null) return;
		TextAsset textAsset = Resources.Load<TextAsset>("textData");
		Masters = JsonMapper.ToObject<TextData[]>( textAsset.text );
	}

	public static IEnumerator loadFromWWW()
	{
		Debug.Log (" ------------- dwstart ------------");
		string dataUrl = "https://app.example/res/nora/data/textData.txt?" + TimeHelper.TickSec();
		WWW www = new WWW( dataUrl );	
		yield return www;
		if ( www.error == null ) {		
			// The new table is kept only when the request succeeded.
			Masters = JsonMapper.ToObject<TextData[]>( www.text );
		}
	}

	public static TextData MasterByID( int id )
	{
		// Returns null when the id is missing; with duplicate ids it returns the first in array
		// order.
		return Masters.Where(m => m.id == id).FirstOrDefault();
	}
	
	public TextData GetNext()
	{
		return Masters.Where(m => m.id > id).OrderBy(m => m.id).FirstOrDefault ();
	}
}
