/*
 * Keeps downloaded ad settings in the static Masters array, which every query here reads, so
 * loadFromWWW must succeed first. Rows of type 0 and type 1 feed two ratio-weighted random pickers
 * that return a row id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using LitJson;

public class AdsSettingData
{
    static public AdsSettingData[] Masters;

    public int id;
    public string adsName;
    public int ratio;
    public int type;

    /// <summary>
    /// The current seconds appended to the query make each request URL differ. On a failed download
    /// Masters keeps its earlier value.
    /// </summary>
    static public IEnumerator loadFromWWW()
    {
        Debug.Log(" ------------- AdsSetting download ------------");
        string dataUrl = @"https://app.gamestudio.example/res/nora/AdsSetting.txt?" + TimeHelper.TickSec();


        WWW www = new WWW(dataUrl);
        yield return www;

        if (www.error == null)
        {
            Debug.Log(www.text);

            Masters = JsonMapper.ToObject<AdsSettingData[]>(www.text);
        }
    }

    /// <summary>
    /// Returns the row with the next higher id, or null after the last one.
    /// </summary>
    public AdsSettingData GetNext()
    {
        return Masters.Where(m => m.id > id).OrderBy(m => m.id).FirstOrDefault();

    }

    static public AdsSettingData MasterByID(int id)
    {
        return Masters.Where(m => m.id == id).FirstOrDefault();
    }

    static public AdsSettingData[] loadByType(int type)
    {
        return Masters.Where(m => m.type == type).ToArray();
    }

    /// <summary>
    /// Picks a weighted id: with ratios 1 and 3 the total is 4, a draw of 0 picks the first row and
    /// 1 to 3 the second. No rows or all-zero ratios return 0.
    /// </summary>
    static public int RefreshMovieKind()
    {
        int totalRatio = 0;
        foreach (var adsSet in AdsSettingData.loadByType(0))
        {
            totalRatio += adsSet.ratio;
        }

        int randomNum = UnityEngine.Random.Range(0, totalRatio);

        int ratioSum = 0;
        foreach (var adsSet in AdsSettingData.loadByType(0))
        {
            ratioSum += adsSet.ratio;

            if (randomNum < ratioSum)
            {
                return adsSet.id;
            }
        }

        return 0;
    }

    /// <summary>
    /// Same weighted pick as RefreshMovieKind, over type 1 rows.
    /// </summary>
    static public int RefreshBannerKind()
    {
        int totalRatio = 0;
        foreach (var adsSet in AdsSettingData.loadByType(1))
        {
            totalRatio += adsSet.ratio;
        }

        int randomNum = UnityEngine.Random.Range(0, totalRatio);

        int ratioSum = 0;
        foreach (var adsSet in AdsSettingData.loadByType(1))
        {
            ratioSum += adsSet.ratio;

            if (randomNum < ratioSum)
            {
                return adsSet.id;
            }
        }

        return 0;
    }
}
