/*
 * Handles the menu page buttons: page flips back to the main window or on to other pages, sharing,
 * review and item dialogs. It also shows the item count each frame.
 */
using UnityEngine;


public class MenuWin : MonoBehaviour
{
    public UnityEngine.UI.Text itemNumText;


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Refreshed every frame so the count follows item use or rewards without an extra call.
        itemNumText.text = "×" + UserData.instance.data.itemNum.ToString();
    }

    public void OnClickBacklog()
    {
        Main.instance.PageTransition(gameObject, "BacklogSelectWin");
        // Setup runs right after the flip starts, so the backlog list is filled while the page
        // animates.
        Main.instance.BacklogSelectWin.GetComponent<BacklogSelectWin>().Setup();
    }

    public void OnClickPurchase()
    {
        Main.instance.PageTransition(gameObject, "PurchaseWindow");
    }

    public void OnClickShare()
    {
        Screenshot.instance.scrMode = 1;
        // The share text comes from the stage master row for the player's current stage.
        Screenshot.instance.shareText = StageData.MasterByID(UserData.instance.data.stage).shareText;

        Screenshot.instance.SSStart(false);
    }



    public void OnClickReview()
    {
        // Both dialogs are created under Main's uiroot and centred.
        GameObject OnReview = UGUITools.LoadAndAddChild(Main.instance.uiroot, "ReviewDialog");
        OnReview.transform.localPosition = Vector3.zero;
    }

    public void OnClickItem()
    {
        //アイテム使用
        GameObject itemWin = UGUITools.LoadAndAddChild(Main.instance.uiroot, "ItemWindow");
        itemWin.transform.localPosition = Vector3.zero;
        itemWin.GetComponent<ItemWinController>().Setup();
    }

    /// <summary>
    /// Flips back to the main window and shows an interstitial, as MainWin's menu button does.
    /// </summary>
    public void OnClickClose()
    {
        Main.instance.PageTransition(gameObject, "MainWin");
        AdsController.instance.ShowInterstitial();
    }
}
