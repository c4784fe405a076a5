/*
 * Downloads start-ad rows holding image and app links with per-platform enable flags, then looks
 * them up by id.
 */
using UnityEngine;
using LitJson;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class ZenroTroStartAdData
{
    static public ZenroTroStartAdData[] Masters;

    public int id;
    public string ImageURL;
    public string AppURL;
    public int IOSEnable;
    public int AndroidEnable;

    /// <summary>
    /// A coroutine, so callers must start it and let it finish; on error Masters keeps its earlier
    /// value.
    /// </summary>
    static public IEnumerator LoadMasters()
    {
        WWW www = new WWW(@"https://app.gamestudio.example/studioads/NoraStory.txt?" + TimeHelper.TickSec());

        yield return www;

        if (www.error == null)
        {
            Masters = JsonMapper.ToObject<ZenroTroStartAdData[]>(www.text);
        }
    }

    static public ZenroTroStartAdData MasterByID(int id)
    {
        return Masters.Where(m => m.id == id).FirstOrDefault();
    }
}
