/*
 * Connects the game to Tapjoy: static handlers are attached to the SDK's events, and three
 * placements are managed: video, offerwall and app-close. Init must run before any callback can
 * reach these handlers. Each LoadContent method creates its placement once and requests content,
 * and each show method displays it only once it is ready. Showing content pauses background music.
 * Dismissing it resumes the music and starts a currency balance query. Any positive balance is
 * added to the player's items, saved, then spent on the Tapjoy side. GetingCurrencyBalanceResponse
 * keeps dismissals from starting overlapping balance queries.
 */
using UnityEngine;
using TapjoyUnity;

public class TapjoyIntegration : MonoBehaviour
{
	/// <summary>
	/// Created on the first LoadContent_video call; the placement handlers compare against it by
	/// reference to tell video events from other placements.
	/// </summary>
	public static TJPlacement placement_Video = null;
	public static TJPlacement placement_OffarWall = null;
	/// <summary>
	/// Created and requested once, after a successful connect; Quit shows it instead of exiting
	/// when its content is ready.
	/// </summary>
	public static TJPlacement placementAppClose = null;

	/// <summary>
	/// Set through SetBGMObject; paused when placement content shows, if it is currently playing.
	/// </summary>
	public static GameObject bgmObject = null;

	public static bool videoCompleteFlg = false;

	/// <summary>
	/// Becomes true when a request for the video placement fails; a request success or content
	/// ready for that placement sets it back to false.
	/// </summary>
	public static bool loadError_Video = false;

	public bool viewIsShowing = false;

	/// <summary>
	/// Set by the connect-success handler; nothing in this class sets it back to false.
	/// </summary>
	public static bool isConnected = false;

	/// <summary>
	/// True while a GetCurrencyBalance call is outstanding; the success and failure handlers both
	/// clear it.
	/// </summary>
	public static bool GetingCurrencyBalanceResponse=false;

	/// <summary>
	/// Events are static, so every call adds another copy of each handler, and each event would
	/// then run the handler once per call.
	/// </summary>
	public static void Init ()
	{
		Tapjoy.OnConnectSuccess += HandleOnConnectSuccess;
		Tapjoy.OnConnectFailure += HandleOnConnectFailure;

		Tapjoy.OnVideoStart += HandleOnVideoStart;
		Tapjoy.OnVideoError += HandleOnVideoError;
		Tapjoy.OnVideoComplete += HandleOnVideoComplete;

		// Points
		Tapjoy.OnGetCurrencyBalanceResponse += HandleOnGetCurrencyBalanceResponse;
		Tapjoy.OnGetCurrencyBalanceResponseFailure += HandleOnGetCurrencyBalanceResponseFailure;
		Tapjoy.OnSpendCurrencyResponse += HandleOnSpendCurrencyResponse;
		Tapjoy.OnSpendCurrencyResponseFailure += HandleOnSpendCurrencyResponseFailure;
		Tapjoy.OnEarnedCurrency += HandleOnEarnedCurrency;
		Tapjoy.OnAwardCurrencyResponse += HandleAwardCurrencyResponse;
		Tapjoy.OnAwardCurrencyResponseFailure += HandleAwardCurrencyResponseFailure;

		//Placement
		TJPlacement.OnRequestSuccess += HandleOnPlacementRequestSuccess;
		TJPlacement.OnRequestFailure += HandleOnPlacementRequestFailure;
		TJPlacement.OnContentShow += HandleOnPlacementContentShow;
		TJPlacement.OnContentReady += HandleOnPlacementContentReady;
		TJPlacement.OnContentDismiss += HandleOnPlacementContentDismiss;
		TJPlacement.OnPurchaseRequest += HandleOnPurchaseRequest;
		TJPlacement.OnRewardRequest += HandleOnRewardRequest;

		// For more information about user data visit http://dev.tapjoy.com/unity/#5-tracking-user-behavioral-data		
		Tapjoy.SetAppDataVersion("99999999");
		// The device's unique identifier is used as the Tapjoy user ID.
		Tapjoy.SetUserID (SystemInfo.deviceUniqueIdentifier);
		Tapjoy.SetUserLevel (1);
		Tapjoy.SetUserFriendCount (0);
		Tapjoy.SetUserCohortVariable (1, "User");

		videoCompleteFlg = false;
	}

	/// <summary>
	/// Only the placement events are detached; the connect, video and currency handlers stay
	/// attached.
	/// </summary>
	public static void Destroy ()
	{
		TJPlacement.OnContentDismiss -= HandleOnPlacementContentDismiss;
		TJPlacement.OnContentReady -= HandleOnPlacementContentReady;
		TJPlacement.OnContentShow -= HandleOnPlacementContentShow;
		TJPlacement.OnRequestFailure -= HandleOnPlacementRequestFailure;
		TJPlacement.OnRequestSuccess -= HandleOnPlacementRequestSuccess;
		TJPlacement.OnPurchaseRequest -= HandleOnPurchaseRequest;
		TJPlacement.OnRewardRequest -= HandleOnRewardRequest;
	}

	/// <summary>
	/// Content is requested on every call, not only the first; readiness arrives later through the
	/// request-success and content-ready callbacks.
	/// </summary>
	public static void LoadContent_video ()
	{
		if (placement_Video == null) {
			ShowMessage ("************** Tapjoy CreatePlacement************");
			placement_Video = TJPlacement.CreatePlacement ("placement_video_android");
		}
		if (placement_Video != null) {
			ShowMessage ("************** Tapjoy Request Content************");
			placement_Video.RequestContent ();
		}
	}

	/// <summary>
	/// placement_Video is dereferenced directly, so LoadContent_video must have run first; nothing
	/// is shown until IsContentReady reports true.
	/// </summary>
	public static void showContent_video ()
	{
		if (placement_Video.IsContentReady ()) {
			InterstitialCompatibilityPlugin.InterstitialCompat ();
			placement_Video.ShowContent ();

		}
	}

	public static void LoadContent_OffarWall ()
	{
		if (placement_OffarWall == null) {
			ShowMessage ("************** Tapjoy CreatePlacement************");
			placement_OffarWall = TJPlacement.CreatePlacement("offerwall_android");
		}
		if (placement_OffarWall != null) {
			ShowMessage ("************** Tapjoy Request Content************");
			placement_OffarWall.RequestContent ();
		}
	}

	/// <summary>
	/// As with the video, placement_OffarWall must already exist, so LoadContent_OffarWall has to
	/// be called first.
	/// </summary>
	public static void showContent_OffarWall ()
	{
		if (placement_OffarWall.IsContentReady ()) {
			placement_OffarWall.ShowContent ();
		}
	}

	/// <summary>
	/// If the app-close ad is ready, it is shown and the app keeps running. Otherwise the handlers
	/// are detached and the app quits, except on the iPhone player, where neither happens.
	/// </summary>
	public static void Quit ()
	{
		ShowMessage ("placementAppClose == null ?" + (placementAppClose == null) + " isReady:" + (placementAppClose != null && placementAppClose.IsContentReady ()));
		if (placementAppClose != null && placementAppClose.IsContentReady ()) {
			placementAppClose.ShowContent ();
		} else {
			if (Application.platform != RuntimePlatform.IPhonePlayer) {		
				Debug.Log ("************************** Tapjoy Application Quit");
				Destroy ();
				Application.Quit ();
			}
		}
	}

	private static void HandleOnOffersResponseFailure (string error)
	{
		ShowMessage ("HandleOnOffersResponseFailure:" + error);
	}
	
	private static void HandleOnOffersResponse ()
	{
	}

	/// <summary>
	/// Every message goes through string.Format, even when no args are passed, so any literal brace
	/// in the text must be written doubled.
	/// </summary>
	public static void ShowMessage (string format, params object[] args)
	{
		Debug.Log (string.Format (format, args));
	}

	public static void SetBGMObject (GameObject _bgmObject)
	{
		bgmObject = _bgmObject;

	}

	//Tapjoy functions

	// -----------------------------------
	// Delegate implementations
	// -----------------------------------

	// Happens when the connect call succeeded.
	private static void HandleOnConnectSuccess ()
	{
		ShowMessage ("TapjoyIntegration.HandleOnConnectSuccess");
		isConnected = true;
		
		// The null check makes the app-close placement get created only once, even if connect
		// succeeds more than once.
		if (placementAppClose == null) {
			placementAppClose = TJPlacement.CreatePlacement ("APP_CLOSE");
			if (placementAppClose != null) {
				placementAppClose.RequestContent ();
			}
		}
	}
	// Tapjoy connect call failed.
	private static void HandleOnConnectFailure ()
	{
		ShowMessage ("HandleOnConnectFailure");
	}

	// Video started.
	private static void HandleOnVideoStart ()
	{
		AdsController.instance.checkShowAuthenticity = false;
		ShowMessage ("HandleOnVideoStart");
	}
	
	// Video error.
	private static void HandleOnVideoError (string error)
	{
		ShowMessage ("HandleOnVideoError");
		// When Tapjoy reports a video error, AdsController's reserve video loading is started
		// instead.
		AdsController.instance.LoadVideoAdsReserve ();
	}
	
	// Video success.
	private static void HandleOnVideoComplete ()
	{
		ShowMessage ("***************HandleOnVideoComplete");
		AdsController.instance.VideoAdsComplete ();
	}


	// Offerwall closed.
	private static void HandleOnViewDidClose (int view_type)
	{
		ShowMessage ("HandleOnViewDidClose: " + view_type);
	}
	
	// Offerwall is about to close.
	private static void HandleOnViewWillClose (int view_type)
	{
		ShowMessage ("HandleOnViewWillClose: " + view_type);
	}
	
	// Offerwall opened.
	private static void HandleOnViewDidOpen (int view_type)
	{
		ShowMessage ("HandleOnViewDidOpen: " + view_type);
	}
	
	// Offerwall is about to open.
	private static void HandleOnViewWillOpen (int view_type)
	{
		ShowMessage ("HandleOnViewWillOpen: " + view_type);
	}

	//Point-related Callbacks

	// get currency balance response
	private static void HandleOnGetCurrencyBalanceResponse (string currencyName, int amount)
	{
		ShowMessage ("HandleOnGetCurrencyBalanceResponse  Currency Balance: " + currencyName + " " + amount);
		// Example: a reported balance of 30 adds 30 to itemNum, saves, then spends 30 so the next
		// query reports 0 and the items are not awarded again. An amount of 0 or below changes
		// nothing.
		if (amount > 0) {
			UserData.instance.data.itemNum += amount;
			UserData.Save ();
			Tapjoy.SpendCurrency (amount);
		}

		// Cleared whether or not anything was awarded, so the next dismissal can query the balance
		// again.
		GetingCurrencyBalanceResponse = false;

		Debug.Log("HandleOn GetCurrencyBalance Start& FlagAutoInit_Coroutine Stop!!!!!!!!!!!!");

	}

	// get currency balance response failure
	private static void HandleOnGetCurrencyBalanceResponseFailure (string error)
	{
		Debug.Log ("C#: HandleOnGetCurrencyBalanceResponseFailure: " + error);
		GetingCurrencyBalanceResponse = false;
	}

	// spend currency response
	private static void HandleOnSpendCurrencyResponse (string currencyName, int amount)
	{
		ShowMessage ("HandleON Spend LoveCrystal :" + amount);
	}

	// spend currency response failure
	private static void HandleOnSpendCurrencyResponseFailure (string error)
	{
		Debug.Log ("C#: HandleOnSpendCurrencyResponseFailure: " + error);
	}

	// earned currency response
	private static void HandleOnEarnedCurrency (string currencyName, int amount)
	{
		ShowMessage ("HandleOnEarnedCurrency Currency Balance: " + currencyName + " " + amount);
	}

	// award currency response
	private static void HandleAwardCurrencyResponse (string currencyName, int balance)
	{
		Debug.Log ("C#: HandleOnAwardCurrencySucceeded: currencyName: " + currencyName + ", balance: " + balance);
	}
	
	// award currency response failure
	private static void HandleAwardCurrencyResponseFailure (string error)
	{
		Debug.Log ("C#: HandleOnAwardCurrencyResponseFailure: " + error);
	}

	//Placement implementation

	private static void HandleOnPlacementRequestSuccess (TJPlacement placement)
	{
		ShowMessage ("HandleOnPlacementRequestSuccess({0}), isAvailable={1}, isReady={2}", placement.GetName(), placement.IsContentAvailable(), placement.IsContentReady());
		// Only the video placement's success is tracked; other placements are only logged.
		if (placement_Video == placement) {
			ShowMessage ("loadedLevelName == " + Application.loadedLevelName);

			loadError_Video = false;		

		}
	}

	private static void HandleOnPlacementRequestFailure (TJPlacement placement, string error)
	{

		ShowMessage ("HandleOnPlacementRequestFailure({0}, {1})", placement.GetName(), error);
		if (placement_Video == placement) {
			ShowMessage ("loadedLevelName == " + Application.loadedLevelName);
			// Marks the video load as failed and hands off to AdsController's reserve video
			// loading.
			loadError_Video = true;		
			AdsController.instance.LoadVideoAdsReserve ();
		}
	}

	private static void HandleOnPlacementContentReady (TJPlacement placement)
	{
		ShowMessage ("HandleOnPlacementContentReady({0})", placement.GetName());
		if (placement_Video == placement) {
			ShowMessage ("loadedLevelName == " + Application.loadedLevelName);
			loadError_Video = false;
		}
	}

	private static void HandleOnPlacementContentShow (TJPlacement placement)
	{
		ShowMessage ("HandleOnPlacementContentShow({0})", placement.GetName());
		// The BGMManager audio is paused for every placement, and resumed in the dismiss handler.
		BGMManager.instance.gameObject.GetComponent<AudioSource> ().Pause ();

		if (placement == placement_Video) {
			AdsController.instance.checkShowAuthenticity = false;
		}

		// The Unity object check is false for both a null and a destroyed bgmObject, so
		// GetComponent runs only on a live object.
		if (bgmObject && bgmObject.GetComponent<AudioSource> ().isPlaying) {
			bgmObject.GetComponent<AudioSource> ().Pause ();		
		}
	}

	private static void HandleOnPlacementContentDismiss (TJPlacement placement)
	{
		ShowMessage ("************ HandleOnPlacementContentDismiss({0})", placement.GetName());
		// Starts a balance query only if none is pending, so several quick dismissals lead to a
		// single request.
		if(!GetingCurrencyBalanceResponse){
			GetingCurrencyBalanceResponse=true;
			Tapjoy.GetCurrencyBalance();
		}
		BGMManager.instance.gameObject.GetComponent<AudioSource> ().Play ();
	}

	private static void HandleOnPurchaseRequest (TJPlacement placement, TJActionRequest actionRequest, string productId)
	{

		ShowMessage ("HandleOnPurchaseRequest {0} {1} {2}", placement.GetName(), actionRequest.requestID, productId);
		// Purchase and reward requests are only acknowledged here; items reach the player through
		// the balance query.
		actionRequest.Completed();
	}
	private static void HandleOnRewardRequest (TJPlacement placement, TJActionRequest actionRequest, string itemId, int quantity)
	{

		ShowMessage ("HandleOnRewardRequest {0} {1} {2} {3}", placement.GetName(), actionRequest.requestID, itemId, quantity);
		actionRequest.Completed();
	}

}
