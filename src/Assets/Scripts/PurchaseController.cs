/*
 * Runs in-app purchases through the Soomla store library and applies what is bought to the saved
 * user data. One instance persists across scenes and publishes itself as instance. Start
 * subscribes its handlers to store events and then initializes the store. The purchase and restore
 * methods are gated by the static actionId: they set it to 2 (purchase) or 5 (restore), and the
 * purchase, restore, cancel and error callbacks set it back to 0. A market refresh replaces the
 * default price strings and refreshes an open PurchaseWindow.
 */
using UnityEngine;
using Soomla.Store;
using System.Collections.Generic;
using System;

public class PurchaseController : MonoBehaviour {

    UserData userData;
    public static PurchaseController instance = null;

    /// <summary>
    /// Default price labels, shown until OnMarketItemsRefreshFinished replaces them with the
    /// market's localized price for the matching product id.
    /// </summary>
    public string DoubleExpPrice = "￥240";
    public string MaxEnemy1Price = "￥120";
    public string MaxEnemy2Price = "￥240";
    public string MaxEnemy3Price = "￥600";
    public string MaxEnemy4Price = "￥1200";

    /// <summary>
    /// 0 means idle; any other value blocks new purchase and restore requests until a callback
    /// resets it, and 5 also marks the restore as started by restoreItem.
    /// </summary>
    private static int actionId;
    void Awake() {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }
    // Use this for initialization
    void Start () {

        //UserDataを取得
        userData = UserData.instance;

        // Handlers are attached before SoomlaStore.Initialize so the initialization event can
        // reach OnSoomlaStoreInitialized.
        StoreEvents.OnSoomlaStoreInitialized += OnSoomlaStoreInitialized;
        StoreEvents.OnMarketPurchase += OnMarketPurchase;
        StoreEvents.OnMarketPurchaseStarted += OnMarketPuchaseStarted;
        StoreEvents.OnMarketPurchaseCancelled += OnMarketPurchaseCancelled;
        StoreEvents.OnMarketItemsRefreshFinished += OnMarketItemsRefreshFinished;
        StoreEvents.OnUnexpectedErrorInStore += OnUnexpectedErrorInStore;
        StoreEvents.OnRestoreTransactionsFinished += OnRestoreTransactionsFinished;

        actionId = 0;
        SoomlaStore.Initialize(new ItemData());
    }

    public void OnMarketItemsRefreshFinished(List<MarketItem> marketItems){

        foreach (MarketItem m in marketItems) {

            Debug.Log("Refreshed id:" + m.MarketCurrencyCode + " title :" + m.MarketTitle + " price:"+ m.MarketPriceAndCurrency);
            
            // Only the five known product ids update a price; other items are only logged.
            if(m.ProductId == "zenrotro_nora_double_exp")
            {
                DoubleExpPrice = m.MarketPriceAndCurrency;
            }else if(m.ProductId == "zenrotro_nora_maxenemy1")
            {
                MaxEnemy1Price = m.MarketPriceAndCurrency;
            }else if(m.ProductId == "zenrotro_nora_maxenemy2")
            {
                MaxEnemy2Price= m.MarketPriceAndCurrency;
            }else if(m.ProductId == "zenrotro_nora_maxenemy3")
            {
                MaxEnemy3Price= m.MarketPriceAndCurrency;
            }else if(m.ProductId == "zenrotro_nora_maxenemy4")
            {
                MaxEnemy4Price= m.MarketPriceAndCurrency;
            }
            
        }

        //ウィンドウが存在すればウィンドウ内のテキスト表示を更新
        if(GameObject.Find("PurchaseWindow"))
        {
            // When no PurchaseWindow exists, the new prices are only stored in the fields.
            GameObject windowObj = GameObject.Find("PurchaseWindow");
            PurchaseWindow pw = windowObj.GetComponent<PurchaseWindow>();

            //ウィンドウ内のテキスト表示を更新
            pw.textReflesh();
        }

    }

    // Update is called once per frame
    void Update () {
        
    }
    public void purchaseDoubleExp(){
        Debug.Log("Click purchaseDoubleExp");
        // Taps while another request is pending are logged and ignored; the other four purchase
        // methods and restoreItem follow the same pattern.
        if(actionId == 0){
            Debug.Log("Run purchaseDoubleExp");
            StoreInventory.BuyItem("zenrotro_nora_double_exp");
            actionId = 2;
        }
    }
    public void purchaseMaxenemy1(){
        Debug.Log("Click purchaseMaxenemy1");
        if(actionId == 0){
            Debug.Log("Run purchaseMaxenemy1");
            StoreInventory.BuyItem("zenrotro_nora_maxenemy1");
            actionId = 2;
        }
    }
    public void purchaseMaxenemy2(){
        Debug.Log("Click purchaseMaxenemy2");
        if(actionId == 0){
            Debug.Log("Run purchaseMaxenemy2");
            StoreInventory.BuyItem("zenrotro_nora_maxenemy2");
            actionId = 2;
        }
    }
    public void purchaseMaxenemy3(){
        Debug.Log("Click purchaseMaxenemy3");
        if(actionId == 0){
            Debug.Log("Run purchaseMaxenemy3");
            StoreInventory.BuyItem("zenrotro_nora_maxenemy3");
            actionId = 2;
        }
    }
    public void purchaseMaxenemy4(){
        Debug.Log("Click purchaseMaxenemy4");
        if(actionId == 0){
            Debug.Log("Run purchaseMaxenemy4");
            StoreInventory.BuyItem("zenrotro_nora_maxenemy4");
            actionId = 2;
        }
    }
    public void restoreItem(){
        Debug.Log("Click Restore");
        if(actionId == 0){
            Debug.Log("Run Restore");
            SoomlaStore.RestoreTransactions();
            actionId = 5;
        }
    }

    public void OnSoomlaStoreInitialized(){
        Debug.Log("OnSoomlaStoreInitialized");
    }

    public void OnMarketPurchase(PurchasableVirtualItem pvi, string purchaseToken, Dictionary<string, string> payload){
        Debug.Log("******** OnMarketPurchase ********");
        Debug.Log("******** pvi.ItemId **********" + pvi.ItemId);

        // Each known id matches exactly one branch: the double-exp item sets a flag, and the four
        // others add 4, 10, 30 or 80 to itemNum.
        if (System.String.Equals(pvi.ItemId, "zenrotro_nora_double_exp")) {
            userData.data.doubleExp = true;
        }
        if (System.String.Equals(pvi.ItemId, "zenrotro_nora_maxenemy1")) {
            userData.data.itemNum = userData.data.itemNum + 4;
        }
        if (System.String.Equals(pvi.ItemId, "zenrotro_nora_maxenemy2")) {
            userData.data.itemNum = userData.data.itemNum + 10;
        }
        if (System.String.Equals(pvi.ItemId, "zenrotro_nora_maxenemy3")) {
            userData.data.itemNum = userData.data.itemNum + 30;
        }
        if (System.String.Equals(pvi.ItemId, "zenrotro_nora_maxenemy4")) {
            userData.data.itemNum = userData.data.itemNum + 80;
        }
        // Save is skipped while tutoProgress is 0; the change then stays only in memory.
        if(userData.data.tutoProgress != 0){
            UserData.Save ();
        }
        Main.instance.UpdateExpArea ();

        // Releases the gate so the next purchase or restore can start.
        actionId = 0;

        //ショップのウィンドウが開いていれば、経験値ボタンの表示を変更
        if (GameObject.Find ("PurchaseWindow")) {
            GameObject purchaseWindow = GameObject.Find("PurchaseWindow");
            PurchaseWindow controller = purchaseWindow.GetComponent<PurchaseWindow> ();
            controller.checkForHiddenExpButton ();
        }
    }

    /// <summary>
    /// On success, doubleExp is set when the store reports a positive balance of the double-exp
    /// item; it is never cleared here.
    /// </summary>
    public void OnRestoreTransactionsFinished(bool success){
        Debug.Log("RestoreFinish flg=" + success);
        if(success){
            Debug.Log("******* OnRestore ********");
            Debug.Log("Balance:" + ItemData.DOUBLE_EXP.GetBalance());
            Debug.Log("*********StoreInventory.IsVirtualGoodEquipped ******");
            if(ItemData.DOUBLE_EXP.GetBalance() > 0){

                userData.data.doubleExp = true;

            }

            //チュートリアル中でなければ保存
            if (userData.data.tutoProgress == 999) {
                UserData.Save ();
            }

            //直前の処理がリストアの場合、ダイアログを表示
            if (actionId == 5) {
                DialogManager.Instance.SetLabel("Ok", "Cancel", "Close");
                DialogManager.Instance.ShowSubmitDialog ("復元が完了しました。",result =>{
                    Debug.Log("submited!");
                });
            }

        }
        // The reset runs whether or not the restore succeeded.
        actionId = 0;

        //ショップのウィンドウが開いていれば、経験値ボタンの表示を変更
        if (GameObject.Find ("PurchaseWindow")) {
            GameObject purchaseWindow = GameObject.Find("PurchaseWindow");
            PurchaseWindow controller = purchaseWindow.GetComponent<PurchaseWindow> ();
            controller.checkForHiddenExpButton ();
        }

    }

    //購入開始
    public void OnMarketPuchaseStarted(PurchasableVirtualItem pvi){
        Debug.Log("******** OnMarketPuchaseStarted ********");
        Debug.Log("onRestoreTransactionsStarted pvi" + pvi);
    }

    /// <summary>
    /// Clears the gate, tells the player the purchase failed, and leaves user data untouched.
    /// </summary>
    public void OnMarketPurchaseCancelled(PurchasableVirtualItem pvi){
        actionId = 0;
        Debug.Log("OnMarketPurchaseCancelled pvi" + pvi);
        DialogManager.Instance.SetLabel("Ok", "Cancel", "Close");
        DialogManager.Instance.ShowSubmitDialog ("購入に失敗しました。",result =>{
            Debug.Log("submited!");
        });
        Debug.Log ("購入に失敗しました。");
        actionId = 0;

    }
    /// <summary>
    /// Store errors also release the gate, so a failed request does not block later taps.
    /// </summary>
    public void OnUnexpectedErrorInStore(string err){
        actionId = 0;
        Debug.Log("OnUnexpectedErrorInStore:" + err);
        DialogManager.Instance.SetLabel("Ok", "Cancel", "Close");
        DialogManager.Instance.ShowSubmitDialog ("エラーが発生しました。",result =>{
            Debug.Log("submited!");
        });
    }
}
