/*
 * Shows an interstitial ad on Android by calling a static Java method of the ad SDK. It passes the
 * current Unity activity, which it reads from UnityPlayer on every call.
 */
using UnityEngine;

public class GoodAdHelper{

	static AndroidJavaClass plugin;
	static AndroidJavaClass unityPlayer;
	static AndroidJavaObject activity;

	//--------------------------------------
	public static void LoadShowGoodAd(){

		unityPlayer = new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
		// The SDK call needs the live activity, so it is read again on each call rather than
		// cached once.
		activity = unityPlayer.GetStatic<AndroidJavaObject>( "currentActivity" );

		plugin = new AndroidJavaClass( "com.revolabinc.goodad.goodADSDK" );
		plugin.CallStatic( "showInterstitialV2", activity ); // --- ver2 ---
			
	}

}
