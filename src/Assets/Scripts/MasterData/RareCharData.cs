/*
 * Loads rare-character rows from JSON into the static Masters array, from a bundled resource or a
 * download, and rewrites each row's text before it is looked up by rarity or id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

using LitJson;

public class RareCharData {

	public static RareCharData[] Masters;
	
	public int id;
	public string name;
	public string subName;
	public string text;
	public string chihiro;
	public string akari;
	public int rare;
	public int turnFix;
	public int stage;


	public static void LoadMasters()
	{
		// A second call is skipped, so ReplaceString runs only once per load.
		if (Masters != null) return;
		TextAsset textAsset = Resources.Load<TextAsset>("RareChar");
		Masters = JsonMapper.ToObject<RareCharData[]>( textAsset.text );
		ReplaceString();
	}
	
	public static IEnumerator loadFromWWW()
	{
		Debug.Log (" ------------- dwstart ------------");
		string dataUrl = "https://app.example/res/nora/data/RareChar.txt?" + TimeHelper.TickSec();
		WWW www = new WWW( dataUrl );	
		yield return www;
		if ( www.error == null ) {		
			Masters = JsonMapper.ToObject<RareCharData[]>( www.text );
			ReplaceString();
		}
	}

	/// <summary>
	/// Turns every ':' in each row's text into a CRLF line break, in place; a row with null text
	/// throws. Running it again changes nothing, because no colon is left.
	/// </summary>
	public static void ReplaceString(){
		List<RareCharData> list = new List<RareCharData>();
		foreach(var m in Masters){
			m.text = m.text.Replace(":", "\r\n");
			list.Add(m);
		}
		Masters = list.ToArray();
	}
	
	public static RareCharData[] GetByRare(int rare)
	{
		return Masters.Where(m => m.rare == rare).ToArray();
	}

	public static RareCharData MasterByID( int id )
	{
		return Masters.Where(m => m.id == id).FirstOrDefault();
	}
	
	public RareCharData GetNext()
	{
		return Masters.Where(m => m.id > id).OrderBy(m => m.id).FirstOrDefault ();
	}
}
