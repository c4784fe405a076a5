/*
 * Provides app names and store, review and social links from a key/value table. On first access,
 * init runs load synchronously by stepping its iterator by hand. load reads the resource
 * "Data/ReviewHelper", treats its text as a URL, downloads that URL and parses the result with
 * HashtableHelper. Each getter calls init, then returns the value for its key, or an empty string
 * if the key is missing. The review, recommend and company getters choose the iOS, Android or
 * Kindle entry by platform.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AppStringHelper : ScriptableObject
{
	public static Hashtable LoadedData = null;
	public static bool _init = false;
	public static void init()
	{
		if( _init ) return;
		// Set before loading, so a failed load is not retried on a later call.
		_init = true;
		//load()を最後まで実行する（WWWは読み込み完了を待つ）
		IEnumerator routine = load();
		while( routine.MoveNext() ){
			WWW w = routine.Current as WWW;
			// Spins without yielding until the request reports done, which blocks the caller for
			// the whole download.
			while( w != null && !w.isDone ){}
		}
	}
	public static IEnumerator load()
	{
		TextAsset txtast = Resources.Load<TextAsset>( "Data/ReviewHelper" );
		if( txtast != null ){
			// The resource's text is used as a URL, not as the data itself.
			WWW w = new WWW( txtast.text );
			yield return w;
			// Uses the default '}' and '{' delimiters, so the fetched text should look like
			// "AppName{...}AppSite{...}".
			LoadedData = HashtableHelper.ParseStrToTable( w.text );
		}
	}

	public static string AppName {
		get{
			init ();
			// Every key lookup uses this same pattern: a missing key gives an empty string.
			return LoadedData.ContainsKey( "AppName" ) ? (string)LoadedData["AppName"] : string.Empty;
		}
	}
	public static string AppSiteURL {
		get{
			init ();
			return LoadedData.ContainsKey( "AppSite" ) ? (string)LoadedData["AppSite"] : string.Empty;
		}
	}
	public static string TwitterURL {
		get{
			init ();
			return LoadedData.ContainsKey( "TwitterURL" ) ? (string)LoadedData["TwitterURL"] : string.Empty;
		}
	}
	public static string FacebookURL {
		get{
			init ();
			return LoadedData.ContainsKey( "FacebookURL" ) ? (string)LoadedData["FacebookURL"] : string.Empty;
		}
	}
	public static string ReviewURL {
		get{	
			// The platform is read on each call, with no caching. Android goes to the Kindle entry
			// when DeviceHelper finds that device, and other platforms, such as the editor, get an
			// empty string.
			switch (Application.platform) {
			case RuntimePlatform.Android:
				return DeviceHelper.IsKindle ? KindleReviewURL : AndroidReviewURL;
			case RuntimePlatform.IPhonePlayer:
				return IOSReviewURL;
			default:
				return string.Empty;
			}
		}
	}
	public static string RecommendURL {
		get{
			switch (Application.platform) {
			case RuntimePlatform.Android:
				return DeviceHelper.IsKindle ? KindleRecommendURL : AndroidRecommendURL;
			case RuntimePlatform.IPhonePlayer:
				return IOSRecommendURL;
			default:
				return string.Empty;
			}
		}
	}
	public static string CompanyURL {
		get{
			switch (Application.platform) {
			case RuntimePlatform.Android:		
				return DeviceHelper.IsKindle ? KindleCompanyURL : AndroidCompanyURL;
			case RuntimePlatform.IPhonePlayer:
				return IOSCompanyURL;
			default:
				return string.Empty;
			}
		}
	}
	/// <summary>
	/// Each per-store getter maps to one key in the table, with the store as prefix: Android, IOS
	/// or Kindle, plus Review, Recommend or Company.
	/// </summary>
	public static string AndroidReviewURL {
		get{
			init ();
			return LoadedData.ContainsKey( "AndroidReview" ) ? (string)LoadedData["AndroidReview"] : string.Empty;
		}
	}
	public static string IOSReviewURL {
		get{
			init ();
			return LoadedData.ContainsKey( "IOSReview" ) ? (string)LoadedData["IOSReview"] : string.Empty;
		}
	}
	public static string KindleReviewURL {
		get{
			init ();
			return LoadedData.ContainsKey( "KindleReview" ) ? (string)LoadedData["KindleReview"] : string.Empty;
		}
	}
	public static string AndroidRecommendURL {
		get{			
			init ();
			return LoadedData.ContainsKey( "AndroidRecommend" ) ? (string)LoadedData["AndroidRecommend"] : string.Empty;
		}
	}
	public static string IOSRecommendURL {
		get{
			init ();
			return LoadedData.ContainsKey( "IOSRecommend" ) ? (string)LoadedData["IOSRecommend"] : string.Empty;
		}
	}
	public static string KindleRecommendURL {
		get{
			init ();
			return LoadedData.ContainsKey( "KindleRecommend" ) ? (string)LoadedData["KindleRecommend"] : string.Empty;
		}
	}
	public static string AndroidCompanyURL {
		get{
			init ();
			return LoadedData.ContainsKey( "AndroidCompany" ) ? (string)LoadedData["AndroidCompany"] : string.Empty;
		}
	}
	public static string IOSCompanyURL {
		get{
			init ();
			return LoadedData.ContainsKey( "IOSCompany" ) ? (string)LoadedData["IOSCompany"] : string.Empty;
		}
	}
	public static string KindleCompanyURL {
		get{
			init ();
			return LoadedData.ContainsKey( "KindleCompany" ) ? (string)LoadedData["KindleCompany"] : string.Empty;
		}
	}
}
