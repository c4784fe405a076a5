// Stand-in for the banner and interstitial ad SDKs (nend, AdGeneration, Eball): show/hide/load print what the device would show.
using System;
using UnityEngine;

namespace NendUnityPlugin.AD
{
    // A device's nend ad view (icon or banner): it outlives scene loads; show and hide print what the device shows.
    public abstract class NendAdView : MonoBehaviour
    {
        protected abstract string Kind { get; }

        void Awake()
        {
            DontDestroyOnLoad(gameObject);
        }

        public void Show()
        {
            Debug.Log("[Nend] " + Kind + " shown " + gameObject.name);
        }

        public void Hide()
        {
            Debug.Log("[Nend] " + Kind + " hidden " + gameObject.name);
        }
    }

    public class NendAdIcon : NendAdView
    {
        protected override string Kind { get { return "icon"; } }
    }

    public class NendAdBanner : NendAdView
    {
        protected override string Kind { get { return "banner"; } }
    }

    public class NendAdInterstitial
    {
        public static NendAdInterstitial Instance = new NendAdInterstitial();
        bool loaded;

        /// <summary>
        /// The API key is ignored and the load always succeeds a second later, while the device SDK
        /// can fail to fill a spot.
        /// </summary>
        public void Load(string apiKey, string spotId)
        {
            Debug.Log("[Nend] interstitial load spot " + spotId);
            StandIn.Engine.Later(1, () => loaded = true);
        }

        public void Show()
        {
            Debug.Log(loaded ? "[Nend] interstitial shown" : "[Nend] interstitial not loaded");
        }
    }
}

public static class ADGUnitySDK
{
    static bool banner, inter;

    public static void initADG()
    {
        banner = true;
        Debug.Log("[ADG] banner init");
    }

    public static void showADG()
    {
        Debug.Log(banner ? "[ADG] banner shown" : "[ADG] banner not initialized");
    }

    public static void hideADG()
    {
        Debug.Log("[ADG] banner hidden");
    }

    public static void finishADG()
    {
        banner = inter = false;
        Debug.Log("[ADG] finished");
    }

    public static void initInterADG()
    {
        inter = true;
        Debug.Log("[ADG] interstitial init");
    }

    public static void showInterADG()
    {
        Debug.Log(inter ? "[ADG] interstitial shown" : "[ADG] interstitial not initialized");
    }
}

public class EballBannerViewObject : MonoBehaviour
{
    bool loaded, visible;

    public void Init(bool test, string vertical, string horizontal)
    {
        Debug.Log("[Eball] banner init " + vertical + " " + horizontal);
    }

    public void Load()
    {
        Debug.Log("[Eball] banner load");
        StandIn.Engine.Later(1, () =>
        {
            loaded = true;
            Debug.Log(visible ? "[Eball] banner shown" : "[Eball] banner loaded");
        });
    }

    public void SetVisibility(bool visible)
    {
        this.visible = visible;
        Debug.Log(!visible ? "[Eball] banner hidden" : loaded ? "[Eball] banner shown" : "[Eball] banner visible once loaded");
    }

    public bool CanDisplayed()
    {
        return loaded;
    }

    public void AdcOnPause()
    {
        Debug.Log("[Eball] banner paused");
    }

    public void AdcOnResume()
    {
        Debug.Log("[Eball] banner resumed");
    }
}

public class EballIntRectangleViewObject : MonoBehaviour
{
    bool loaded;

    public void Init(Action<string> callback, int kind)
    {
        Debug.Log("[Eball] rectangle load " + kind);
        StandIn.Engine.Later(1, () =>
        {
            loaded = true;
            Debug.Log("[Eball] rectangle loaded");
            callback("1");
            callback("2");
        });
    }

    public bool CanDisplayed()
    {
        return loaded;
    }
}
