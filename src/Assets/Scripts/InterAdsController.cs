/*
 * Runs an endless coroutine loop. It stays hidden for rest_interval seconds, picks one of two
 * promo objects at random, shows it for disp_interval seconds, then hides both. The promos appear
 * only once tutorial progress reaches 999. Clicking one asks for confirmation, opens the
 * developer's store page on OK, and hides both objects at once.
 */
using UnityEngine;
using System.Collections;

public class InterAdsController : MonoBehaviour
{
	public GameObject InterAdsObj;    //アタリメ
	public GameObject InterAdsObj2 ;    //レッサードラゴの書
	public long disp_interval;   //表示時間
	public long rest_interval;   //非表示時間



	/// <summary>
	/// Incremented on click but not read by the show/hide loop.
	/// </summary>
	public long nextEventTime;
	public long currentTime;
	
	public int kind ; // 0:さかなの画像 1：本の画像

	private float sec;

	void Start() {
		StartCoroutine(LoopInterAds());
	}
	
	IEnumerator LoopInterAds() {
		while(true) {
			// The long intervals convert to the float seconds WaitForSeconds takes.
			yield return new WaitForSeconds(rest_interval);

			// Integer Range excludes the max, so kind is 0 or 1 with equal odds.
			kind = UnityEngine.Random.Range(0, 2);

			Show();

			yield return new WaitForSeconds(disp_interval);

			// Runs whether or not Show activated anything, so both objects end each cycle hidden.
			Hide();

			yield return null; // may not need this line, but it is typical.
		}
	}
	
	void Update() {
	}
	
	
	//------------------------------------
	void Show() {

		// 種類で処理変え
		if( kind == 0 ){
			// 1-3クリアしたら表示
			if( UserData.instance.data.tutoProgress == 999 ){
				// Only one of the two objects is active at a time.
				InterAdsObj.SetActive(true);
				InterAdsObj2.SetActive(false);
			}
		}else{
			// 1-3クリアしたら表示
			if( UserData.instance.data.tutoProgress == 999 ){
				InterAdsObj.SetActive(false);
				InterAdsObj2.SetActive(true);
			}
		}
	}
	
	//------------------------------------
	void Hide() {
		InterAdsObj.SetActive(false);
		InterAdsObj2.SetActive(false);

	}
    
	#region "ボタン配置関数"
	public void OnClickButton(){
		// ---------------------
		// ユーザーにお知らせ表示
		// ---------------------
		DialogManager.Instance.SetLabel(TextData.MasterByID(12).text , TextData.MasterByID(13).text , TextData.MasterByID(13).text );
		
		DialogManager.Instance.ShowSelectDialog( TextData.MasterByID(2206).text ,
		                                        delegate (bool result)
		                                        {
			// 押したボタンで分岐
			if (result == true) // OKボタン
			{
				Application.OpenURL( "https://play.google.com/store/apps/developer?id=Example+Studio");
			}
		});
		// Hides both objects while the dialog is still open, whatever the user chooses.
		InterAdsObj.SetActive(false);
		InterAdsObj2.SetActive(false);
		nextEventTime += rest_interval; // リセット
	}

	#endregion
	//-----------------
}
