/*
 * Holds the player's saved state as a lazily created singleton whose data field is a StoredData
 * record. Save stamps ModifiedAt, packs data with MsgPack and stores the bytes under the UserData
 * key. Load replaces data only when that key exists, so a first run keeps the constructor's
 * defaults. ResetData sets up a new game's progress, and the movie reward methods keep a daily
 * reward limit. Every static method works on instance.data.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class UserData
{
		/// <summary>
		/// Flat public fields that are packed for local saving and, in part, mirrored to the server
		/// by ParseController.
		/// </summary>
		public class StoredData
		{
				public string UniqueKey;
				public string Name;
				public bool BGMOn;
				public bool SEOn;
				public bool VIBEOn;
				public float BGMVolume;
				public float SEVolume;
				public long CreatedAt;
				public long ModifiedAt;
			
				public int tutoProgress;
				public int stage;
				public int currentExp;
				public int scene;
				public int[] gotRareChar;
				public int[] gotStoryChar;
				public int[] gotFriendChar;
				public int[] stageComp;
				public int[] sideStoryOpen;
				public int textManageProgress;
				public bool storyComplete;
				public bool endSceneFlg;
				public int itemNum;
				public bool doubleExp;
				public int clearCount;
				public int inChar;
				public List<long> enemyNextTime;
				public long lastSuspendTime;
				public long lastEnemyAppearTime;
				public bool appReview;
				public bool appReviewCrystal;
				public bool appReviewNeverShow;
				public long boostAvailavleTime;
				public long boostOnTime;
				public DateTime videoBoostLastDay;
				public DateTime videoBoostOverLastDay;
				public int videoViewCounts;
				public long movieRewardTime;
				public int movieRewardCount;
				public int nextMaxMovieRewardCount;
				public long movieRewardChar;
				public bool stageInitFlg;
				public bool storyBadge;
				public string nextMovieCountDate;
				public int tapLife;//残タップ数

				public int maxLife;
				public int nikukyuTapCount;

		}

		public StoredData data;
		private const string SAVE_PATH = "UserData";
		private const string SAVE_PASS = "YOUR_SAVE_PASS";
		private static UserData singleton;

		/// <summary>
		/// Created on first access; Load swaps its data but keeps the same instance.
		/// </summary>
		public static UserData instance {
				get {
						if (singleton == null) {
								singleton = new UserData ();	
						}
			
						return singleton;
				}
		}

		public UserData ()
		{
				data = new StoredData ();

				// Each new instance gets a random GUID key with BGM and SE on; other fields keep
				// C# defaults until ResetData or Load sets them.
				data.UniqueKey = Guid.NewGuid ().ToString ();
				data.BGMOn = data.SEOn = true;
				data.CreatedAt = TimeHelper.TickSec ();
		}

		public static void Save ()
		{
				BeforeSave ();
				byte[] msgpack_bytes = MsgPackHelper.Pack (instance.data);      
				ES2.Save<byte> (msgpack_bytes, SAVE_PATH);
		}

		static void BeforeSave ()
		{
				instance.data.ModifiedAt = TimeHelper.TickSec ();
		}

		public static void Load ()
		{
				if (ES2.Exists(SAVE_PATH)){
						byte[] msgpack_bytes = ES2.LoadArray<byte>(SAVE_PATH);
						instance.data = (StoredData)MsgPackHelper.UnPack (msgpack_bytes, typeof(StoredData));
				}
		}

		static void AfterLoad ()
		{
		}
		
		public static void ResetMovieRewardCount(){
		

			// Compares today's date string with the stored one, so the limit is renewed at most
			// once per calendar day; the stored date is updated and saved either way.
			string today = DateTime.Today.ToString("yyyyMMdd");

			Debug.Log(today);

			if (today != instance.data.nextMovieCountDate){
			
				instance.data.nextMaxMovieRewardCount = 0;

				SetNextMaxMovieRewardCount();
			
			}

			instance.data.nextMovieCountDate = today;

			Debug.Log(" instance.data.nextMaxMovieRewardCount(ResetMovie...):"+ instance.data.nextMaxMovieRewardCount);

			Save();

		}

		public static void SetNextMaxMovieRewardCount(){
		
			instance.data.movieRewardCount = 0;

			// Random.Range with ints excludes the upper bound, so the limit grows by 14 to 17;
			// after a daily reset to 0 it becomes 14, 15, 16 or 17.
			instance.data.nextMaxMovieRewardCount += UnityEngine.Random.Range(14,18);

			instance.data.movieRewardChar = 0;

			Debug.Log(" instance.data.nextMaxMovieRewardCount(setNext...):"+ instance.data.nextMaxMovieRewardCount);

			Save();
		
		}

		/// <summary>
		/// Sets up a fresh game: stage 1, scene 2, text progress 4, 30 taps of life, with the first
		/// entries of the character and stage arrays unlocked. Sound settings, Name, UniqueKey and
		/// CreatedAt are not touched.
		/// </summary>
		public static void ResetData ()
		{
				instance.data.stage = 1;
				instance.data.currentExp = 0;
				instance.data.scene = 2;
				instance.data.clearCount = 0;
				instance.data.doubleExp = false;
				instance.data.tutoProgress = 0;
				instance.data.gotRareChar = new int[5];
				instance.data.gotFriendChar = new int[]{1,0};
				instance.data.gotStoryChar = new int[]{1,0,0,0,0,0,0,0,0,0};
				instance.data.stageComp = new int[]{1,1,1,0,0,0,0,0,0,0,0};
				instance.data.sideStoryOpen = new int[11];
				instance.data.inChar = 0;
				instance.data.textManageProgress = 4;
				instance.data.storyComplete = false;
				instance.data.endSceneFlg = false;
				instance.data.appReview = false;
				instance.data.appReviewCrystal = false;
				instance.data.appReviewNeverShow = false;
				instance.data.boostAvailavleTime = 0;
				instance.data.boostOnTime = 0;
				instance.data.itemNum = 0;
				instance.data.videoBoostLastDay = DateTime.Today;
				instance.data.videoBoostOverLastDay = DateTime.Parse("2016/04/15");
				instance.data.videoViewCounts = 0;
				instance.data.movieRewardTime = 0;
				instance.data.movieRewardChar = 0;
				instance.data.nextMovieCountDate = String.Empty;
				// Emptying nextMovieCountDate first means the next ResetMovieRewardCount treats
				// the day as new.
				SetNextMaxMovieRewardCount();
				instance.data.stageInitFlg = false;
				instance.data.enemyNextTime = new List<long>();
				instance.data.boostAvailavleTime = 0;
				instance.data.storyBadge = false;
				instance.data.lastSuspendTime = TimeHelper.TickSec();
				instance.data.maxLife = 30;
			instance.data.tapLife = 30;
			instance.data.nikukyuTapCount = 0;
			
				Save ();
		}

		public static void SwitchBGMOnOff ()
		{
				// Toggles only in memory; call Save to keep the change.
				instance.data.BGMOn = !instance.data.BGMOn;
		}

		public static void SwitchSEOnOff ()
		{
				instance.data.SEOn = !instance.data.SEOn;
		}

		public static void SwitchVIBEOnOff ()
		{
				instance.data.VIBEOn = !instance.data.VIBEOn;
		}

		
}
