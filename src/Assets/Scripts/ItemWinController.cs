/*
 * Item-use window. Setup shows the owned item count and advances the tutorial from step 61 to 70.
 * Using an item spends one, raises max life by 5, refills tap life and goes back to the main
 * window. With no items, it offers the purchase flow instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemWinController : BasicWindowCtrlZenroTro
{
	public Text itemNum;


	public void Setup(){
		itemNum.text = UserData.instance.data.itemNum.ToString();

		// チュートリアルで来た場合は前に出す
		if( UserData.instance.data.tutoProgress == 61 ){

			// Pulls the tutorial overlay in front of this window by making it the last sibling.
			GameObject.Find("TutoWindow").transform.SetAsLastSibling();

			// ダイアログではこころ人形の所まで進める
			UserData.instance.data.tutoProgress = 70;
		}

	}

	void Update ()
	{
	}

	public void OnClickItemUse(){

        // Tutorial step 71 moves to 72 before the item check, so the step advances even when no
        // item is owned.
        if (UserData.instance.data.tutoProgress == 71 ){
		
			// ダイアログではこころ人形の所まで進める
			UserData.instance.data.tutoProgress = 72;
		}
		
		// アイテムがなければ課金を促す
		if (UserData.instance.data.itemNum <= 0){
			DialogManager.Instance.SetLabel(TextData.MasterByID(12).text , TextData.MasterByID(13).text , "CANCEL" );
			// The OK branch opens purchase through MenuWin only if that object exists, and this
			// window is destroyed either way.
			DialogManager.Instance.ShowSelectDialog( TextData.MasterByID(37).text ,
			                                        delegate (bool result)
			                                        {
				if( result == true ){
					if( GameObject.Find("MenuWin") ) GameObject.Find("MenuWin").GetComponent<MenuWin>().OnClickPurchase();
					Destroy( gameObject );
				}
			});
		}else{
			// 所持数減らして体力アップ
			UserData.instance.data.itemNum--;
			// Example: maxLife 20 and tapLife 7 become maxLife 25 and tapLife 25, so life is fully
			// refilled.
			UserData.instance.data.maxLife += 5;
			UserData.instance.data.tapLife = UserData.instance.data.maxLife;
			// テキスト表記
			Main.instance.UpdateExpArea();
			// メイン画面へ戻る
			Main.instance.PageTransition(gameObject , "MainWin");
			// The page transition runs before the base close handler.
			base.OnCloseButton();
		}
	}

	# region "ダイアログ"

	public void OnClickShortDialogYes(){
		Debug.Log ("OnClickYes");
	}
	public void OnClickShortDialogNo(){
		Debug.Log ("OnClickNo");
	}

	# endregion

	public void OnClickClose(){
		base.OnCloseButton();
	}
}
