// Stand-in for the video ad SDKs (AdstirVideoReward, SmaAdVideoPlugin, InterstitialCompatibilityPlugin): videos load, start and complete after 3 seconds through the game's callbacks.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AdstirVideoReward
{
    public static Action<int> OnLoad, OnFailToLoad, OnStart, OnComplete, OnCancel, OnClose;
    static HashSet<int> spots = new HashSet<int>();
    static HashSet<int> loaded = new HashSet<int>();

    public static void SetMediaUserID(string id)
    {
        Debug.Log("[AdStir] media user id " + id);
    }

    public static void Init(string media, int[] spotIds)
    {
        Debug.Log("[AdStir] init " + media + " spots " + string.Join(",", spotIds));
        spots.UnionWith(spotIds);
    }

    /// <summary>
    /// Loading fails here only for a spot that was not passed to Init, while the device SDK can
    /// also fail when it has no video to fill the spot.
    /// </summary>
    public static void Load(int spot)
    {
        Debug.Log("[AdStir] load spot " + spot);
        StandIn.Engine.Later(1, () =>
        {
            if (!spots.Contains(spot))
            {
                Debug.Log("[AdStir] failed to load spot " + spot);
                if (OnFailToLoad != null) OnFailToLoad(spot);
                return;
            }
            loaded.Add(spot);
            Debug.Log("[AdStir] loaded spot " + spot);
            if (OnLoad != null) OnLoad(spot);
        });
    }

    public static void Show(int spot)
    {
        if (!loaded.Remove(spot))
        {
            Debug.Log("[AdStir] spot " + spot + " not loaded");
            return;
        }
        Debug.Log("[AdStir] video start spot " + spot);
        if (OnStart != null) OnStart(spot);
        // OnCancel and OnClose are never raised here, so code waiting for the player to close the
        // video never hears it.
        StandIn.Engine.Later(3, () =>
        {
            Debug.Log("[AdStir] video complete spot " + spot);
            if (OnComplete != null) OnComplete(spot);
        });
    }
}

public class SmaAdVideoPlugin
{
    public static event Action onSmaAdVideoInitFail;
    public static event Action onSmaAdVideoInitSuccess;
    public static event Action<bool, string, string> onSmaAdVideoCanPlayVideo;
    public static event Action onSmaAdVideoPlayComplete;
    public static event Action<long> onSmaAdVideoPlayError;
    public static event Action<long> onSmaAdVideoPlayStatus;
    public static SmaAdVideoPlugin Instance = new SmaAdVideoPlugin();
    bool initialized;

    public void SetDebug(bool debug)
    {
        Debug.Log("[SmaAd] debug " + debug);
    }

    public void Initialize(string sid, string url)
    {
        Debug.Log("[SmaAd] initialize " + sid);
        StandIn.Engine.Later(1, () =>
        {
            initialized = true;
            Debug.Log("[SmaAd] initialized");
            if (onSmaAdVideoInitSuccess != null) onSmaAdVideoInitSuccess();
        });
    }

    public void CanPlayVideo()
    {
        StandIn.Engine.Later(0, () =>
        {
            Debug.Log("[SmaAd] can play video: " + initialized);
            if (onSmaAdVideoCanPlayVideo != null) onSmaAdVideoCanPlayVideo(initialized, "", "");
        });
    }

    public void PlayVideo()
    {
        if (!initialized)
        {
            Debug.Log("[SmaAd] play error 200");
            if (onSmaAdVideoPlayError != null) onSmaAdVideoPlayError(200);
            return;
        }
        Debug.Log("[SmaAd] video start");
        if (onSmaAdVideoPlayStatus != null) onSmaAdVideoPlayStatus(0);
        StandIn.Engine.Later(3, () =>
        {
            Debug.Log("[SmaAd] video complete");
            if (onSmaAdVideoPlayComplete != null) onSmaAdVideoPlayComplete();
            if (onSmaAdVideoPlayStatus != null) onSmaAdVideoPlayStatus(2);
        });
    }

    public void onPause()
    {
        Debug.Log("[SmaAd] paused");
    }

    public void onResume()
    {
        Debug.Log("[SmaAd] resumed");
    }
}

public static class InterstitialCompatibilityPlugin
{
    public static void InterstitialCompat()
    {
        Debug.Log("[AdStir] interstitial compatibility set for the video");
    }
}
