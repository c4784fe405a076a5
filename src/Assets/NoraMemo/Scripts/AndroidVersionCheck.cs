/*
 * Reads the running app's versionName through Android's Java API. GetPackageInfo walks from the
 * Unity player's current activity to its context and PackageManager, then asks for this package's
 * PackageInfo.
 */
using UnityEngine;

public class AndroidVersionCheck {

	public string GetAppVersionName_Android () {
		return GetPackageInfo ().Get<string> ("versionName");
	}

	private AndroidJavaObject GetPackageInfo () {
		AndroidJavaClass unityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject context = unityPlayer.GetStatic<AndroidJavaObject> ("currentActivity").Call<AndroidJavaObject> ("getApplicationContext");
		AndroidJavaObject packageManager = context.Call<AndroidJavaObject> ("getPackageManager");
		return packageManager.Call<AndroidJavaObject> ("getPackageInfo", context.Call<string> ("getPackageName"), packageManager.GetStatic<int> ("GET_ACTIVITIES"));
	}
}
