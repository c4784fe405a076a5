/*
 * On click, sets the appReview flag in the saved user data, saves it, and opens a link chosen for
 * the running platform.
 */
using UnityEngine;

public class OpenURLClick : MonoBehaviour {
    public RuntimePlatform[] platform;
    public string[] url;
    public string urlOther;
    public string Kindle;

    // Use this for initialization
    void Start () {
    }

    // Update is called once per frame
    void Update ()
    {
    }


    void OpenURL(string url){
        Application.OpenURL (url);
    }
               
    void OnClick(){

        Debug.Log ("************** OpenURL");

        //UserDataを取得
        UserData userData = UserData.instance;

        //シェア(RT、Twitter)回復かんづめGETに使用
        userData.data.appReview = true;
        UserData.Save ();
                
        //指定URLにリンクする
        OpenURL (GetURL ());
    }
               
    /// <summary>
    /// platform and url are parallel arrays: the first entry in platform equal to the current
    /// platform picks the url at the same index; with no match, urlOther is returned.
    /// </summary>
    string GetURL(){
        for (int i = 0; i < platform.Length; i++) {
            RuntimePlatform p = platform [i];
            if (Application.platform == p) {
                return url [i];
            }
        }
        return urlOther;
    }
}
