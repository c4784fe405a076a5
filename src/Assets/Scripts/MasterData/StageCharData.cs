/*
 * Keeps stage-character rows parsed from JSON in the static Masters array, loaded from a bundled
 * resource or a download, and looks them up by stage, target or id.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

using LitJson;

public class StageCharData {

	public static StageCharData[] Masters;
	
	public int id;
	public int stage;
	public int target;
	public int charId;
	public double width;
	public double height;
	public double y;


	public static void LoadMasters()
	{
		// Skips reloading, so a downloaded table is not replaced by the bundled one.
		if (Masters != null) return;
		TextAsset textAsset = Resources.Load<TextAsset>("StageChar");
		Masters = JsonMapper.ToObject<StageCharData[]>( textAsset.text );
	}

    public static IEnumerator loadFromWWW()
    {
        Debug.Log(" ------------- dwstart ------------");
        string dataUrl = "https://app.example/res/nora/data/StageChar.txt?" + TimeHelper.TickSec();
        WWW www = new WWW(dataUrl);
        yield return www;
        if (www.error == null)
        {
            Masters = JsonMapper.ToObject<StageCharData[]>(www.text);
        }
    }

    /// <summary>
    /// Logs both arguments, then returns the first row in array order that matches both stage and
    /// target, or null if none does.
    /// </summary>
    public static StageCharData GetCharId( int stage, int target )
    {
		Debug.Log ("GetCharId stage:" + stage +"   target:" + target);
		return Masters.Where(m => m.stage == stage && m.target == target).FirstOrDefault();
	}

    /// <summary>
    /// Returns an empty array when the stage has no rows.
    /// </summary>
    public static StageCharData[] GetByStage(int stage)
    {
        return Masters.Where(m => m.stage == stage).ToArray();
    }

    public static StageCharData MasterByID( int id )
	{
		return Masters.Where(m => m.id == id).FirstOrDefault();
	}
	
	
	public StageCharData GetNext()
	{
		return Masters.Where(m => m.id > id).OrderBy(m => m.id).FirstOrDefault ();
	}
}
