/*
 * Asks the player for an app review through a dialog until they decline once. OK marks the review
 * as done and opens REVIEW_URL. Cancel sets appReviewNeverShow, which stops later calls from
 * showing the dialog.
 */
using UnityEngine;


public class ReviewRequestHelper 
{
	public static void ReviewRequest()
	{
		// The URL is assigned on every call, before the callback reads it.
		REVIEW_URL = "http://www.yahoo.co.jp";

		UserData userData = UserData.instance;    // プレイヤーのデータを取得
		
		if (userData.data.appReviewNeverShow == false)
		{
			// ---------------------
			// ユーザーにお知らせ表示
			// ---------------------
			DialogManager.Instance.SetLabel(TextData.MasterByID(12).text , TextData.MasterByID(14).text , TextData.MasterByID(13).text );
			DialogManager.Instance.ShowSubmitDialog(TextData.MasterByID(11).text ,
			                                        delegate (bool result)
			                                        {
				// 押したボタンで分岐
				if (result == true) // OKボタン
				{
					// OK does not set appReviewNeverShow, so the dialog appears again on the next
					// call.
					userData.data.appReview = true;
					Application.OpenURL( REVIEW_URL );
				}
				else // キャンセルボタン
				{
					userData.data.appReviewNeverShow = true;
				}
			});
		}
	}
	
	private static string REVIEW_URL;

}
