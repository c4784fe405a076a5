/*
 * Loads friend character rows from a bundled resource or, when the download succeeds, from the
 * server. Each load then converts the colons in the text field into line breaks before lookups by
 * id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using LitJson;

public class FriendCharData
{
    static public FriendCharData[] Masters;

    public int id;
    public string name;
    public string text;
    public int rare;
    public int stage;
    public string title2;
    public int star2;
    public string subName;

    /// <summary>
    /// Returns early if a table is already loaded, so a downloaded copy is kept.
    /// </summary>
    static public void LoadMasters()
    {
        if (Masters != null)
        {
            return;
        }

        //ローカルデータ取得	
        TextAsset textAsset = Resources.Load<TextAsset>("FriendChar");
        Masters = JsonMapper.ToObject<FriendCharData[]>(textAsset.text);

        ReplaceString();

    }

    static public IEnumerator loadFromWWW()
    {
        Debug.Log(" ------------- dwstart ------------");
        string dataUrl = @"https://app.gamestudio.example/res/nora/data/FriendChar.txt?" + TimeHelper.TickSec();


        WWW www = new WWW(dataUrl);
        yield return www;

        if (www.error == null)
        {
            Masters = JsonMapper.ToObject<FriendCharData[]>(www.text);
            ReplaceString();
        }
    }

    /// <summary>
    /// Turns each colon into a CRLF, so "a:b" becomes "a", a line break, then "b".
    /// </summary>
    static public void ReplaceString()
    {
        List<FriendCharData> setList = new List<FriendCharData>();

        foreach (var item in Masters)
        {
            item.text = item.text.Replace(":", "\r\n");
            setList.Add(item);
        }

        Masters = setList.ToArray();
    }

    static public FriendCharData MasterByID(int id)
    {
        return Masters.Where(m => m.id == id).FirstOrDefault();
    }

    /// <summary>
    /// Next row by ascending id, or null after the last.
    /// </summary>
    public FriendCharData GetNext()
    {
        return Masters.Where(m => m.id > id).OrderBy(m => m.id).FirstOrDefault();

    }
}
