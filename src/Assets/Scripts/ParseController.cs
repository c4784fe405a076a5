/*
 * Syncs the local UserData with a "UserData" class on the Parse backend, keyed by the device's
 * unique identifier. LoadUserData fetches the newest matching record; its callback only stores the
 * result and sets restoreReady, and Update then copies it into UserData. While restoreMode is on,
 * uploads are held back for at most 5 seconds or until a restore finishes. After that, Update
 * uploads the local data every 60 seconds through sendUserData, and the uploading flag keeps one
 * upload at a time. setUserDataToParseData and restoreUserData must name the same columns.
 */
using UnityEngine;
using System.Collections;
using Parse;

public class ParseController : MonoBehaviour
{

		UserData userData;
		float uploadTime;
		/// <summary>
		/// Starts true, so no upload runs until a restore completes or the 5-second timeout passes.
		/// </summary>
		public bool restoreMode = true;
		/// <summary>
		/// Set when an upload starts and cleared when the record query fails or the save finishes.
		/// </summary>
		bool uploading = false;
		/// <summary>
		/// Raised by the LoadUserData callback and consumed by Update.
		/// </summary>
		bool restoreReady = false;
		float restoreTimeout = 0f;
		ParseObject parseUserData;
		string deviceId;
		public static ParseController instance;

		void Awake ()
		{
				// The latest instance wins, and it is kept across scene loads.
				instance = this;
				DontDestroyOnLoad (this.gameObject);
				deviceId = SystemInfo.deviceUniqueIdentifier.ToString ();
		}

		public void LoadUserData ()
		{
				userData = UserData.instance;
		
				Debug.Log ("#################### Parse Fetch Start");
				// Several records may share a key; ordering by updatedAt descending makes
				// FirstAsync return the newest one.
				ParseQuery<ParseObject> innerQuery = ParseObject.GetQuery ("UserData").WhereEqualTo ("UniqueKey", deviceId);
				ParseQuery<ParseObject> query = innerQuery.OrderByDescending ("updatedAt");
				query.FirstAsync ().ContinueWith (task => {
						// On failure the error is logged and restoreReady stays false, so
						// restoreMode ends only by the timeout.
						if (task.IsFaulted) {
								Debug.Log ("Parse Restore Error:  " + task.Exception.InnerException.Message);
								return;
						}
						parseUserData = task.Result;
						restoreReady = true;
				});		
		}

		// Use this for initialization
		void Start ()
		{
				userData = UserData.instance;
		}

		// Update is called once per frame
		void Update ()
		{
				//復元はメインスレッドで行う
				if (restoreReady == true) {
						restoreReady = false;
						restoreUserData ();
				}
				if (restoreMode == true) {
						restoreTimeout += Time.deltaTime;
						// restoreTimeout sums frame times; after just over 5 seconds restoreMode
						// turns off and the 60-second upload timer starts counting.
						if (restoreTimeout > 5) {
								restoreTimeout = 0f;
								restoreMode = false;
						}
				} else {
						uploadTime += Time.deltaTime;
						// The timer resets before the uploading check, so a skipped upload waits
						// another full 60 seconds.
						if (uploadTime > 60) {
								uploadTime = 0;
								Debug.Log ("************ uploading:" + uploading);
								if (uploading == true)
										return;
								uploading = true;
								sendUserData ();
						}
				}
		}

		int[] getRestoredIntArray (string colName)
		{
				Debug.Log ("Restore Array colName:" + colName);
				// Reads the column as a list of ints and copies it into a fresh array.
				var myList = parseUserData.Get<System.Collections.Generic.IList<int>> (colName);
				int[] tmp_array = new int[myList.Count];
				myList.CopyTo (tmp_array, 0);
				return tmp_array;
		}

		/// <summary>
		/// Overwrites the in-memory progress fields from the fetched record and ends restoreMode,
		/// which lets uploads start; it does not call UserData.Save itself. inChar is set to 10 and
		/// enemyNextTime is emptied rather than read from the record.
		/// </summary>
		public void restoreUserData ()
		{
				Debug.Log ("!!!!!!!!!!!!! Restore Data !!!!!!!!!!!!!!!!");
				userData.data.tutoProgress = parseUserData.Get<int> ("tutoProgress");
				userData.data.stage = parseUserData.Get<int> ("stage");
				userData.data.currentExp = parseUserData.Get<int> ("currentExp");
				Debug.Log ("aaaaaaaaaaaaaaaaaaa");
				userData.data.scene = parseUserData.Get<int> ("scene");
				userData.data.gotRareChar = getRestoredIntArray ("gotRareChar");
				userData.data.gotStoryChar = getRestoredIntArray ("gotStoryChar");
				userData.data.sideStoryOpen = getRestoredIntArray ("sideStoryOpen");
				userData.data.gotFriendChar = getRestoredIntArray ("gotFriendChar");
				userData.data.stageComp = getRestoredIntArray ("stageComp");
				Debug.Log ("bbbbbbbbbbbbbbbbbbbbbbb");
				userData.data.textManageProgress = parseUserData.Get<int> ("textManageProgress");
				userData.data.storyComplete = parseUserData.Get<bool> ("storyComplete");
				userData.data.endSceneFlg = parseUserData.Get<bool> ("endSceneFlg");
				Debug.Log ("ccccccccccccccccccccccccccc");
				userData.data.itemNum = parseUserData.Get<int> ("itemNum");
				userData.data.doubleExp = parseUserData.Get<bool> ("doubleExp");
				userData.data.clearCount = parseUserData.Get<int> ("clearCount");
				userData.data.inChar = 10;
				userData.data.enemyNextTime = new System.Collections.Generic.List<long> ();
				Debug.Log ("dddddddddddddddddddddddddd");
				userData.data.lastSuspendTime = parseUserData.Get<long> ("lastSuspendTime");
				userData.data.lastEnemyAppearTime = parseUserData.Get<long> ("lastEnemyAppearTime");
				userData.data.appReview = parseUserData.Get<bool> ("appReview");
				userData.data.appReviewCrystal = parseUserData.Get<bool> ("appReviewCrystal");
				userData.data.appReviewNeverShow = parseUserData.Get<bool> ("appReviewNeverShow");
				Debug.Log ("eeeeeeeeeeeeeeeeeeeeeeeeee");
				userData.data.boostAvailavleTime = parseUserData.Get<long> ("boostAvailavleTime");
				userData.data.boostOnTime = parseUserData.Get<long> ("boostOnTime");
				userData.data.movieRewardTime = parseUserData.Get<long> ("movieRewardTime");
				userData.data.movieRewardChar = parseUserData.Get<long> ("movieRewardChar");
				userData.data.stageInitFlg = parseUserData.Get<bool> ("stageInitFlg");
				userData.data.nextMovieCountDate = parseUserData.Get<string> ("nextMovieCountDate");
				userData.data.storyBadge = parseUserData.Get<bool> ("storyBadge");
				Debug.Log ("Restore Completed");
				restoreMode = false;
		}

		/// <summary>
		/// Finds the newest record for this device, deletes it, and quits the application only
		/// after the delete succeeds; either failure is logged and the app keeps running.
		/// </summary>
		public void deleteData ()
		{
				Debug.Log ("******************************** Parse Data Delete");
				ParseQuery<ParseObject> innerQuery = ParseObject.GetQuery ("UserData").WhereEqualTo ("UniqueKey", deviceId);
				ParseQuery<ParseObject> query = innerQuery.OrderByDescending ("updatedAt");
				query.FirstAsync ().ContinueWith (task => {
						if (task.IsFaulted) {
								Debug.Log ("Parse Delete Error:  " + task.Exception.InnerException.Message);
								return;
						}
						parseUserData = task.Result;
						parseUserData.DeleteAsync ().ContinueWith ((taskd) => {
								if (taskd.IsFaulted) {
										Debug.Log ("Parse Delete Error:  " + taskd.Exception.InnerException.Message);
										return;
								}
								Application.Quit ();
						});
				});	
		}

		public void sendUserData ()
		{

				Debug.Log ("********** Starting Parse Upload **************");
				userData = UserData.instance;
				uploading = true;
				// Unlike the restore query, this one has no ordering, and FirstOrDefaultAsync
				// gives null when nothing matches, so a new record is created.
				ParseQuery<ParseObject> query = ParseObject.GetQuery ("UserData").WhereEqualTo ("UniqueKey", deviceId);
				query.FirstOrDefaultAsync ().ContinueWith (task => {
						if (task.IsFaulted) {
								Debug.Log ("Parse Upload Error:  " + task.Exception.InnerException.Message);
								uploading = false;
								return;
						}
							
						Debug.Log ("********** result ==>" + task.Result);			
						if (task.Result == null) {
								Debug.Log ("********** new **************");
								parseUserData = new ParseObject ("UserData");
								
						} else {
								Debug.Log ("********** update **************");
								parseUserData = task.Result;}
						
						setUserDataToParseData ();		
						Debug.Log ("********** before save **************");
						
						// uploading is cleared whatever the save outcome.
						parseUserData.SaveAsync ().ContinueWith (t2 => {
								Debug.Log ("********** saving **************");
								uploading = false;
								// The exception list is read only when the task failed or was
								// cancelled and carries an exception; each inner exception is cast
								// to ParseException and logged with its code.
								if ((t2.IsFaulted || t2.IsCanceled) && t2.Exception != null) {
										foreach (var e in t2.Exception.InnerExceptions) {
												ParseException exception = (ParseException)e;
												Debug.Log ("Parse CloudCallStr Error:  " + exception.Message + ",  " + exception.Code);
												
										}
								}
						});
				});
		}

		/// <summary>
		/// Writes every column restoreUserData reads, plus ostype and UniqueKey; UniqueKey is the
		/// column the queries match on.
		/// </summary>
		public void setUserDataToParseData ()
		{
				Debug.Log ("***** set Parse Data ******");
				parseUserData ["ostype"] = "ANDROID";
				parseUserData ["UniqueKey"] = deviceId;
				parseUserData ["tutoProgress"] = userData.data.tutoProgress;
				parseUserData ["stage"] = userData.data.stage;
				parseUserData ["currentExp"] = userData.data.currentExp;
				parseUserData ["scene"] = userData.data.scene;
				parseUserData ["gotRareChar"] = userData.data.gotRareChar;
				parseUserData ["gotStoryChar"] = userData.data.gotStoryChar;
				parseUserData ["gotFriendChar"] = userData.data.gotFriendChar;
				parseUserData ["stageComp"] = userData.data.stageComp;
				parseUserData ["textManageProgress"] = userData.data.textManageProgress;
				parseUserData ["storyComplete"] = userData.data.storyComplete;
				parseUserData ["endSceneFlg"] = userData.data.endSceneFlg;
				parseUserData ["itemNum"] = userData.data.itemNum;
				parseUserData ["doubleExp"] = userData.data.doubleExp;
				parseUserData ["clearCount"] = userData.data.clearCount;
				parseUserData ["lastSuspendTime"] = userData.data.lastSuspendTime;
				parseUserData ["lastEnemyAppearTime"] = userData.data.lastEnemyAppearTime;			
				parseUserData ["appReview"] = userData.data.appReview;
				parseUserData ["appReviewCrystal"] = userData.data.appReviewCrystal;
				parseUserData ["appReviewNeverShow"] = userData.data.appReviewNeverShow;
				parseUserData ["boostAvailavleTime"] = userData.data.boostAvailavleTime;
				parseUserData ["boostOnTime"] = userData.data.boostOnTime;
				parseUserData ["movieRewardTime"] = userData.data.movieRewardTime;
				parseUserData ["movieRewardChar"] = userData.data.movieRewardChar;
				parseUserData ["stageInitFlg"] = userData.data.stageInitFlg;
				parseUserData ["sideStoryOpen"] = userData.data.sideStoryOpen;
		parseUserData ["storyBadge"] = userData.data.storyBadge;
				parseUserData ["nextMovieCountDate"] = userData.data.nextMovieCountDate;
		}
}
