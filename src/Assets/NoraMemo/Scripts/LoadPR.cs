/*
 * Fetches a platform-to-link table from DataURL and an image from ImageURL in parallel. It shows
 * the image with its link on target, along with blackback, only after both succeed. Each loader
 * calls OpenLink when done, so whichever finishes second reveals the banner.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
 
[ExecuteInEditMode]
public class LoadPR : MonoBehaviour {

	public GUITexture target;
	public GUITexture blackback;
	public string DataURL;
	public string ImageURL;
	
	private string dist;
	private Texture2D tex;
	
	bool DataLoaded;
	bool ImageLoaded;

	void Awake () {

		StartCoroutine (LoadData ());
		StartCoroutine (LoadImage ());
	}
	IEnumerator LoadData (){
		WWW w = new WWW (DataURL);
		yield return w;
		
		System.Collections.Hashtable LoadedData = HashtableHelper.ParseStrToTable (w.text, '}', '{');
		// The entry is keyed by Application.platform's name; with no entry dist is empty and the
		// banner never shows.
		dist = LoadedData.Contains(Application.platform.ToString()) ? (string)LoadedData[Application.platform.ToString()]:string.Empty;
		
		if(dist != string.Empty){
			DataLoaded = true;
		}
		
		OpenLink ();
	}

	IEnumerator LoadImage (){
		WWW w = new WWW (ImageURL);
		yield return w;
		if (w.error != null) {
			yield break;
		}
		tex = w.texture;
		
		ImageLoaded = true;
		
		OpenLink ();
	}
	void OpenLink(){
		if (DataLoaded && ImageLoaded) {
			PRTexture prtex = target.GetComponent<PRTexture>();
			prtex.SetTexture (tex);
			prtex.SetURL (dist);
			target.enabled = blackback.enabled = true;
		
		}
	}
	void Start(){
	}
	void Update () {

		
	}
}
