/*
 * Loads a table linking stage and target to a character id and voice, first from a bundled
 * resource and optionally replaced by a downloaded copy. The static lookups filter Masters by
 * stage, target or character and return the first match.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using LitJson;

public class ChibiCharData
{
    static public ChibiCharData[] Masters;

    public int id;
    public int stage;
    public int target;
    public int charId;
    public int voice;

    /// <summary>
    /// The early return keeps a table already loaded, including a downloaded one, from being
    /// replaced by the bundled file.
    /// </summary>
    static public void LoadMasters()
    {
        if (Masters != null)
        {
            return;
        }

        //ローカルデータ取得	
        TextAsset textAsset = Resources.Load<TextAsset>("chibiChar");
        Masters = JsonMapper.ToObject<ChibiCharData[]>(textAsset.text);

    }

    /// <summary>
    /// Replaces Masters only when the download succeeds; otherwise the bundled table stays.
    /// </summary>
    static public IEnumerator loadFromWWW()
    {
        string dataUrl = @"https://app.gamestudio.example/res/nora/data/chibiChar.txt?" + TimeHelper.TickSec();

        WWW www = new WWW(dataUrl);
        yield return www;

        if (www.error == null)
        {
            Masters = JsonMapper.ToObject<ChibiCharData[]>(www.text);
        }
    }

    /// <summary>
    /// Returns the character id of the first row with this stage and target.
    /// </summary>
    static public int GetCharIDByStageAndTarget(int stage, int target)
    {
        ChibiCharData chibiChar = Masters.Where(m => m.stage == stage && m.target == target).FirstOrDefault();

        return chibiChar.charId;
    }

    static public ChibiCharData GetByStageAndTarget(int stage, int target)
    {
        return Masters.Where(m => m.stage == stage && m.target == target).FirstOrDefault();
    }


    static public ChibiCharData GetByStageAndCharIdAndTarget(int stage,int charId, int target)
    {
        return Masters.Where(m => m.stage == stage && m.charId == charId && m.target == target).FirstOrDefault();
    }

    static public ChibiCharData MasterByID(int id)
    {
        return Masters.Where(m => m.id == id).FirstOrDefault();
    }

    /// <summary>
    /// Next row by ascending id, or null after the last.
    /// </summary>
    public ChibiCharData GetNext()
    {
        return Masters.Where(m => m.id > id).OrderBy(m => m.id).FirstOrDefault();

    }
}
