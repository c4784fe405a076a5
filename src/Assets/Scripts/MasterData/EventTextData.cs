/*
 * Loads event dialogue rows from a bundled resource or a download. Both loaders then call
 * ReplaceString, which reformats each text and parses the face field into faceList before lookups
 * by id use the rows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using LitJson;

public class EventTextData
{
    static public EventTextData[] Masters;

    public int id;
    public string eventText;
    public int eventTalker;
    public int balloonColor;
    public int icon;
    public int stamp;
    public int speechBalloon;
    public string face;
    /// <summary>
    /// Built from face by ReplaceString, keyed by the number before each '#'.
    /// </summary>
    public Dictionary<int, int> faceList;
    public int scriptId;

    static public void LoadMasters()
    {
        if (Masters != null)
        {
            return;
        }

        //ローカルデータ取得	
        TextAsset textAsset = Resources.Load<TextAsset>("eventText");
        Masters = JsonMapper.ToObject<EventTextData[]>(textAsset.text);

        ReplaceString();
    }

    static public IEnumerator loadFromWWW()
    {
        Debug.Log(" ------------- dwstart ------------");
        string dataUrl = @"https://app.gamestudio.example/res/nora/data/eventText.txt?" + TimeHelper.TickSec();


        WWW www = new WWW(dataUrl);
        yield return www;

        if (www.error == null)
        {
            Masters = JsonMapper.ToObject<EventTextData[]>(www.text);
            ReplaceString();
        }
    }

    /// <summary>
    /// Turns every colon in the text into a line break and substitutes two name placeholders. A
    /// face string such as "1#3,2#5" becomes {1:3, 2:5}; a repeated key keeps the later value. An
    /// empty face leaves faceList unset.
    /// </summary>
    static public void ReplaceString()
    {
        List<EventTextData> setList = new List<EventTextData>();

        foreach (var item in Masters)
        {
            item.eventText = item.eventText.Replace(":", "\r\n").Replace("##nusi##", "あおい").Replace("##tomo##", "あかり");

            //顔差分
            if (item.face != string.Empty)
            {
                item.faceList = new Dictionary<int, int>();
                string[] faceStrArr = item.face.Split(',');
                foreach (var eachData in faceStrArr)
                {
                    string[] facePair = eachData.Split('#');
                    item.faceList[int.Parse(facePair[0])] = int.Parse(facePair[1]); ;
                }
            }
            setList.Add(item);
        }

        Masters = setList.ToArray();
    }

    /// <summary>
    /// First row with this id, or null.
    /// </summary>
    static public EventTextData MasterByID(int id)
    {
        return Masters.Where(m => m.id == id).FirstOrDefault();
    }

    public EventTextData GetNext()
    {
        return Masters.Where(m => m.id > id).OrderBy(m => m.id).FirstOrDefault();
    }
}
