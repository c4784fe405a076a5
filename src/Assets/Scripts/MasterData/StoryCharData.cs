/*
 * Loads story-character rows from JSON into the static Masters array, from a bundled resource or a
 * download, and rewrites each row's text before any id lookup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

using LitJson;

public class StoryCharData {

	public static StoryCharData[] Masters;
	
	public int id;
	public string name;
	public string text;
	public int image;
	public int rare;
	public int stage;
	public string title2;
	public int star2;
	public string subName;
	public string shareText;

	public static void LoadMasters()
	{
		if (Masters != null) return;
		TextAsset textAsset = Resources.Load<TextAsset>("StoryChar");
		Masters = JsonMapper.ToObject<StoryCharData[]>( textAsset.text );
		// Runs right after parsing on both load paths, so lookups do not see the raw ':'
		// separators.
		ReplaceString();
	}

	public static IEnumerator loadFromWWW()
	{
		Debug.Log (" ------------- dwstart ------------");
		string dataUrl = "https://app.example/res/nora/data/StoryChar.txt?" + TimeHelper.TickSec();
		WWW www = new WWW( dataUrl );	
		yield return www;
		if ( www.error == null ) {		
			Masters = JsonMapper.ToObject<StoryCharData[]>( www.text );
			ReplaceString();
		}
	}

	/// <summary>
	/// Replaces each ':' in every row's text with CRLF; rows are edited in place and copied into a
	/// new array in the same order; null text throws.
	/// </summary>
	public static void ReplaceString(){
		List<StoryCharData> list = new List<StoryCharData>();
		foreach(var m in Masters){
			m.text = m.text.Replace(":", "\r\n");
			list.Add(m);
		}
		Masters = list.ToArray();
	}
	
	public static StoryCharData MasterByID( int id )
	{
		return Masters.Where(m => m.id == id).FirstOrDefault();
	}
	
	public StoryCharData GetNext()
	{
		return Masters.Where(m => m.id > id).OrderBy(m => m.id).FirstOrDefault ();
	}
}
