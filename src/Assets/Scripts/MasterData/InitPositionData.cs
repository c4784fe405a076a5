/*
 * Holds start-position rows parsed from JSON into the shared static Masters array, filled from a
 * bundled resource or from a download, and looked up by stage, type or id.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using LitJson;

public class InitPositionData {

	public static InitPositionData[] Masters;

	public int id;
	public int stage;
	public int type;
	public int enemyType;
	public int turn;
	public double fromX;
	public double fromY;
	public double toX;
	public double toY;


	public static void LoadMasters()
	{
		// Returns early once loaded, so data already set by loadFromWWW is not replaced by the
		// bundled copy.
		if (Masters != null) return;
		TextAsset textAsset = Resources.Load<TextAsset>("InitPosition");	
		Masters = JsonMapper.ToObject<InitPositionData[]>( textAsset.text );
	}

	public static IEnumerator loadFromWWW()
	{
		Debug.Log (" ------------- dwstart ------------");
		string dataUrl = "https://app.example/res/nora/data/InitPosition.txt?" + TimeHelper.TickSec();
		WWW www = new WWW( dataUrl );	
		yield return www;
		// On a download error Masters keeps its previous value, which may be null, and every query
		// then throws.
		if ( www.error == null ) {		
			Masters = JsonMapper.ToObject<InitPositionData[]>( www.text );
		}
		www.Dispose();
	}

	public static InitPositionData GetPlayerPosition(int stage)
	{
		return Masters.Where(m => m.stage == stage && m.type == 0).FirstOrDefault();
	}

	public static InitPositionData GetFriendPosition(int stage)
	{
		return Masters.Where(m => m.stage == stage && m.type == 1).FirstOrDefault();
	}

	public static InitPositionData[] GetMobPosition(int stage)
	{
		return Masters.Where(m => m.stage == stage && m.type == 2).ToArray();
	}

	public static InitPositionData MasterByID( int id )
	{
		return Masters.Where(m => m.id == id).FirstOrDefault();
	}

	public InitPositionData GetNext()
	{
		// Picks the row with the smallest id above this one, whatever the array order; returns
		// null after the highest id.
		return Masters.Where(m => m.id > id).OrderBy(m => m.id).FirstOrDefault ();
	}
}
