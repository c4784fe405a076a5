/*
 * Parses text-layout rows from JSON into the static Masters array, from a bundled resource or a
 * download; ConvertData then derives each row's x, y, width, height and page. Both results depend
 * on the order of the JSON rows, since a missing rect and the page count carry over from earlier
 * rows. Queries then select rows by stage, scene, point, page or id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

using LitJson;

public class TextManageData {

	public static TextManageData[] Masters;
	
	public int id;
	public int stage;
	public int scene;
	public int point;
	public string text;
	public string nonOutLine;
	public int start;
	public int end;
	public string bgimage;
	public string bgm;
	public string se;
	public string gameBg;
	public string topImage;
	public double fgAlpha;
	public string prefab;
	public string destroyPrefab;
	public string rect;
	public float x;
	public float y;
	public float width;
	public float height;
	public int page;

	/// <summary>
	/// Fallback coordinates used by ConvertData; the fields are writable, so changing them affects
	/// later conversions.
	/// </summary>
	public static class Default{
		public static float textX = 0f;
		public static float textY = 180f;
		public static float textW = 600f;
		public static float textH = 700f;
		public static float imageX = 0f;
		public static float imageY = -98f;
	}
	public static void LoadMasters()
	{
		if (Masters != null) return;
		TextAsset textAsset = Resources.Load<TextAsset>("textManage");
		Masters = JsonMapper.ToObject<TextManageData[]>( textAsset.text );
		ConvertData();
	}
	
	public static IEnumerator loadFromWWW()
	{
		Debug.Log (" ------------- dwstart ------------");
		string dataUrl = "https://app.example/res/nora/data/textManage.txt?" + TimeHelper.TickSec();
		WWW www = new WWW( dataUrl );	
		yield return www;
		if ( www.error == null ) {		
			Masters = JsonMapper.ToObject<TextManageData[]>( www.text );
			ConvertData();
		}
	}

	public static void ConvertData(){
		List<TextManageData> list = new List<TextManageData>();
		string[] lastTextRect = { string.Empty, string.Empty, string.Empty, string.Empty };
		string[] lastImageRect = { string.Empty, string.Empty, string.Empty, string.Empty };
		int prevPoint = 0;
		int page = 0;
		int nstage = 1;
		int nscene = 1;
		foreach(var m in Masters){
			// A rect without exactly four '#' parts reuses the last rect of its kind (empty text
			// means image, anything else means text); until such a rect appears, four empty
			// strings are used, which give the Default values.
			string[] rect = m.rect.Split(new char[]{'#'});
			if(rect == null || rect.Length != 4){
				if(m.text != string.Empty){
					rect = lastTextRect;
				} else {
					rect = lastImageRect;
				}
			}
			m.x = parseFloat ( rect[0], m.text == string.Empty ? Default.imageX : Default.textX);
			m.y = parseFloat ( rect[1], m.text == string.Empty ? Default.imageY : Default.textY);
			// Width and height fall back to the text defaults for image rows too.
			m.width = parseFloat ( rect[2], Default.textW);
			m.height = parseFloat ( rect[3], Default.textH );
			
			list.Add(m);
			if(m.text != string.Empty){
				lastTextRect = rect;
			} else {
				lastImageRect = rect;
			}

			// Page resets to 0 on a new stage or scene and grows by one when point changes, so
			// rows (stage 1, scene 1, point 0), (1,1,0), (1,1,5), (1,2,5) get pages 0, 0, 1, 0. A
			// first row with point 3 gets page 1, because prevPoint starts at 0.
			if(nstage != m.stage){
				page = 0;
				nstage = m.stage;
				nscene = m.scene;
			} else if(nscene != m.scene){
				page = 0;
				nscene = m.scene;
			} else if(prevPoint != m.point){
				page++;
			}
			m.page = page;
			prevPoint = m.point;
		}
		Masters = list.ToArray();
	}

	/// <summary>
	/// A null or empty part gives def; a part that float.Parse rejects under the invariant culture
	/// is logged and also gives def.
	/// </summary>
	private static float parseFloat(string s, float def){
		var r = def;
		if(s == null || s == string.Empty){
			return def;
		}
		try {
			r = float.Parse(s, System.Globalization.CultureInfo.InvariantCulture);
		} catch(Exception e){
			Debug.Log(e.Message);
		}
		return r;
	}
	public static TextManageData[] GetByStage( int stage )
	{
		return Masters.Where(m => m.stage == stage).OrderBy(m => m.id).ToArray();
	}
	public static TextManageData[] GetByStageAndScene( int stage, int scene )
	{
		return Masters.Where(m => m.stage == stage && m.scene == scene).ToArray();
	}
	public static TextManageData GetLastByStageAndSceneAndPoints( int stage, int scene, int points )
	{
		// Returns the last match in array order, not by id, or null when no row has a point at or
		// below points.
		return Masters.Where(m => m.stage == stage && m.scene == scene && m.point <= points).LastOrDefault();
	}

	public static TextManageData[] GetByStageAndSceneAndPage( int stage, int scene, int page )
	{
		return Masters.Where(m => m.stage == stage && m.scene == scene && m.page == page).ToArray();
	}
	public static TextManageData MasterByID( int id )
	{
		return Masters.Where(m => m.id == id).FirstOrDefault();
	}
	
	public TextManageData GetNext()
	{
		return Masters.Where(m => m.id > id).OrderBy(m => m.id).FirstOrDefault ();
	}
	public TextManageData GetPrev()
	{
		return Masters.Where(m => m.id < id).OrderByDescending(m => m.id).FirstOrDefault ();
	}
}
