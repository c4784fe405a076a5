using UnityEngine;


public class MainWin : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Opening the menu also requests an interstitial ad.
    /// </summary>
    public void OnClickMenu()
    {
        Main.instance.PageTransition(gameObject, "MenuWin");
        AdsController.instance.ShowInterstitial();
    }


    // Update is called once per frame
    void Update()
    {

    }
}
