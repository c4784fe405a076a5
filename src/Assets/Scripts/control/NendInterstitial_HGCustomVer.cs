/*
 * Requests an interstitial ad load once, when the component starts.
 */
using UnityEngine;
using NendUnityPlugin.AD;
using UnityEngine.UI;

public class NendInterstitial_HGCustomVer : MonoBehaviour
{
    void Start()
    {
        NendAdInterstitial.Instance.Load("YOUR_NEND_API_KEY", "YOUR_NEND_SPOT_ID");
    }

    void Update()
    {
    }

}
