/*
 * Captures the screen to screenshot.png and then opens the screenshot viewer. Both entry points
 * share the Capturing flag, which refuses a new capture until the current one ends. Both also
 * delete the previous file first, so the later existence check only sees the new image. SSStart's
 * path straightens MainWin, captures, and restores its rotation. It then polls for the file and
 * adds a ScreenshotView under Main's uiroot, passing scrMode on.
 */
using UnityEngine;
using System.Collections;

public class Screenshot : MonoBehaviour {
    public static Screenshot instance;
    public int scrMode = 0;
    public string shareText;

    /// <summary>
    /// Set when a capture starts; OnClickTest's coroutine clears it after capturing, while
    /// SSStart's path clears it only in StartSSView.
    /// </summary>
    bool Capturing;

    void Awake(){
        instance = this;
    }

    void Start () {

    }
	
    // Update is called once per frame
    void Update () {
        
    }

    //テスト用
    public void OnClickTest(){
                
        //キャプチャ中なら何もしない
                if(Capturing){
                        return;
                }
                        
        Capturing = true;
        
        //古いスクリーンショットを削除
        if(System.IO.File.Exists(Application.persistentDataPath + "/screenshot.png")){
                System.IO.File.Delete(Application.persistentDataPath + "/screenshot.png");
        }
        
        //スタートコルーチン
        StartCoroutine(WaitForHideTest());
    }
  
    IEnumerator WaitForHideTest(){
        //シャッター音
        SoundEffect.Play("se_Camera");

        yield return new WaitForSeconds(0.3f);

        //スクリーンショットを撮影（確認画面は出さない）
        Application.CaptureScreenshot("screenshot.png");

        yield return new WaitForSeconds(0.1f);

        Capturing = false;
    }

    public bool afterReviewDialog = false;

    //スクリーンショットタッチアップ時に呼ばれる
    public void SSStart(bool paramAfterReviewDialog = false){
        
        // Stored before the Capturing check, so it changes even when the request is refused.
        afterReviewDialog = paramAfterReviewDialog;

        //キャプチャ中なら何もしない
        if(Capturing){
                        return;
        }
                        
        Capturing = true;
        
        //古いスクリーンショットを削除
        if(System.IO.File.Exists(Application.persistentDataPath + "/screenshot.png")){
                System.IO.File.Delete(Application.persistentDataPath + "/screenshot.png");
        }
        
        //スタートコルーチン
        StartCoroutine(WaitForHide());
    }

    public GameObject MenuWinObj;

    //スクリーンショットを撮影
    IEnumerator WaitForHide(){
        //シャッター音
        SoundEffect.Play("se_Camera");
               
        //回転を合わせる
        Quaternion rotation = Main.instance.MainWin.transform.rotation;
        // MainWin is captured at zero rotation, and its previous rotation is put back after the
        // capture wait.
        Main.instance.MainWin.transform.rotation = Quaternion.Euler(new Vector3(0,0f,0));

        //CM挿入を防ぐため待ち時間を作成
        yield return new WaitForSeconds(0.3f);
                
        //スクリーンショットを撮影
        Application.CaptureScreenshot("screenshot.png");
                
        //撮影が完了するのを待つ
        yield return new WaitForSeconds(0.1f);
                
        // rotation戻す
        Main.instance.MainWin.transform.rotation = rotation;
        
        //SS完了まで待つ
        yield return new WaitForSeconds(0.1f);
        
        //次シーンへスタートコルーチン
        StartCoroutine(StartSSView());
    }
  
    //スクリーンショットの確認シーンを開始する
    IEnumerator StartSSView(){
        yield return 0;
        
        //ファイルの生成を待つ
        float wait = 2.0f;
        
        yield return new WaitForSeconds(0.1f);
        
        // Polls every 0.1 seconds for about two seconds in total, since wait starts at 2.0; the
        // viewer opens afterwards whether or not the file appeared.
        while(!System.IO.File.Exists(Application.persistentDataPath + "/screenshot.png") && wait > 0.0f){
                wait-=0.1f;
                yield return new WaitForSeconds(0.1f);
                }
                
                Capturing = false;
               
        //スクリーンショットビューの準備
        GameObject ssViewObj = UGUITools.LoadAndAddChild ( Main.instance.uiroot, "ScreenshotView");
        
        ScreenshotView ssView = ssViewObj.GetComponent<ScreenshotView> ();
        // Passes the mode on; ScreenshotView uses it to choose the share text and whether to show
        // the boost countdown.
        ssView.scrMode = scrMode;

        ssView.Setup ();
    }
}
