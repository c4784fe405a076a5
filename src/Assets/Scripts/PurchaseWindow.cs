/*
 * Shop window for the paid items. Start fills five price labels from PurchaseController and may
 * hide the double-experience and restore buttons, and each purchase button hands its item to
 * PurchaseController. Restore asks for confirmation first, and the close button returns to the
 * menu window.
 */
using UnityEngine;
using UnityEngine.UI;

public class PurchaseWindow : MonoBehaviour {

	float secTime = 0f;
	public Text item1PriceText;
    public Text item2PriceText;
    public Text item3PriceText;
    public Text item4PriceText;
    public Text item5PriceText;
    public GameObject purchaseExpButton;
    public GameObject restoreButton;
    bool downloaded;
    bool setYenLabelFlg;
	UserData userData;

	// Use this for initialization
	void Start () {


		userData = UserData.instance;
		textReflesh();
        checkForHiddenExpButton();
    }

    public void checkForHiddenExpButton() {
        // Both buttons disappear once double experience is owned or the game has been cleared at
        // least once.
        if (userData.data.doubleExp || userData.data.clearCount > 0) {
			restoreButton.SetActive(false);
            purchaseExpButton.SetActive(false);
        }
    }

	public void textReflesh()
	{
		// Prices are read only at Start; call textReflesh again if PurchaseController's price
		// strings change later.
		item1PriceText.text = PurchaseController.instance.DoubleExpPrice;
        item2PriceText.text = PurchaseController.instance.MaxEnemy1Price;
        item3PriceText.text = PurchaseController.instance.MaxEnemy2Price;
        item4PriceText.text = PurchaseController.instance.MaxEnemy3Price;
        item5PriceText.text = PurchaseController.instance.MaxEnemy4Price;
    }

    // Update is called once per frame
    void Update () {

	}

	public void OnClickPurchaseButton1(){
        Debug.Log("OnClickPurchaseButton1");
        PurchaseController.instance.purchaseDoubleExp();
    }

    public void OnClickPurchaseButton2() {
        PurchaseController.instance.purchaseMaxenemy1();
    }

    public void OnClickPurchaseButton3() {
        PurchaseController.instance.purchaseMaxenemy2();
    }

    public void OnClickPurchaseButton4() {
        PurchaseController.instance.purchaseMaxenemy3();
    }

    public void OnClickPurchaseButton5() {
        PurchaseController.instance.purchaseMaxenemy4();
    }

    public void OnClickRestore(){
		DialogManager.Instance.SetLabel(TextData.MasterByID(12).text, TextData.MasterByID(13).text, TextData.MasterByID(10).text);
		// restoreItem runs only when the dialog's callback gets true; the labels come from text
		// master IDs 12, 13 and 10.
		DialogManager.Instance.ShowSelectDialog("本当に復元しますか？",(result) =>{
			if(result){
				PurchaseController.instance.restoreItem();
			}
		});
	}

	public void onClickDestroy(){
		Main.instance.PageTransition (gameObject, "MenuWin");
	}
}
