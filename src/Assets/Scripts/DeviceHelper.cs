/*
 * Reads the platform once, on first use, and on Android reads the Build MANUFACTURER field to set
 * the Kindle flag. Both results stay in static fields. PlatformString reports "Kindle" for those
 * devices and otherwise gives the Unity platform name.
 */
using UnityEngine;

public class DeviceHelper : ScriptableObject
{
	public static bool _init = false;
	public static void init()
	{
		if( _init ) return;
		// The flag is set before the Java lookup, so every later call returns at once, even if the
		// lookup threw.
		_init = true;
		_platform = Application.platform;
		if( _platform == RuntimePlatform.Android ){
			var buildClass = new AndroidJavaClass("android.os.Build");
			var MANUFACTURER = buildClass.GetStatic<string>("MANUFACTURER");
			_isKindle = ( MANUFACTURER == "Amazon" );
		}
	}
	public static RuntimePlatform _platform;
	public static bool _isKindle;
	public static bool IsKindle
	{
		get{ init(); return _isKindle; }
	}
	public static string PlatformString
	{
		get{
			if( IsKindle ) return "Kindle";
			return Application.platform.ToString();
		}
	}
}
