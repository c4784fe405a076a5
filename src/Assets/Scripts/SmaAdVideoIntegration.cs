/*
 * Keeps one persistent bridge to the reward-video plugin. Start initializes the plugin and
 * subscribes to its events. showVideo only asks whether a video can play; the answer arrives in
 * SmaAdVideoCanPlayVideo, which pauses BGM and plays after a one second wait. Completion reports
 * to AdsController, and failures fall back to its reserve ads.
 */
using UnityEngine;
using System.Collections;

public class SmaAdVideoIntegration : MonoBehaviour {

    public static SmaAdVideoIntegration instance;


    /// <summary>
    /// Sets the static instance and keeps the object across scene loads, so the callbacks
    /// registered in Start keep arriving at it.
    /// </summary>
    void Awake(){

        instance = this;
        DontDestroyOnLoad(this.gameObject);

    }


    void Start () {

        initSmaAdVideo();
        registerCallbackFunc();
    }


    //初期設定
    private void initSmaAdVideo()
    {
        bool isTestMode = true;
        SmaAdVideoPlugin.Instance.SetDebug(isTestMode);

        // サイトID
        string sid = "YOUR_SITE_ID";

        // フルスクリーンモードの広告枠へのリンクボタンのURL
        string lJmpUrl = "YOUR_JUMP_URL_ID";

        //初期化
        SmaAdVideoPlugin.Instance.Initialize(sid, lJmpUrl);

    }


    //コールバック関数の登録
    private void registerCallbackFunc()
    {
        //初期設定失敗
        SmaAdVideoPlugin.onSmaAdVideoInitFail += this.SmaAdVideoInitFail;

        //初期設定成功
        SmaAdVideoPlugin.onSmaAdVideoInitSuccess += this.SmaAdVideoInitSuccess;


        /*リワードビデオ*/
        //再生可能確認結果受信
        SmaAdVideoPlugin.onSmaAdVideoCanPlayVideo += this.SmaAdVideoCanPlayVideo;
        //視聴完了
        SmaAdVideoPlugin.onSmaAdVideoPlayComplete += this.SmaAdVideoPlayComplete;
        //再生エラー
        SmaAdVideoPlugin.onSmaAdVideoPlayError += this.SmaAdVideoPlayError;
        //動画状態通知
        SmaAdVideoPlugin.onSmaAdVideoPlayStatus += this.SmaAdVideoPlayStatus;

    }


    //コールバック関数の削除
    private void unregisterCallbackFunc()
    {
        //初期設定失敗
        SmaAdVideoPlugin.onSmaAdVideoInitFail -= this.SmaAdVideoInitFail;

        //初期設定成功
        SmaAdVideoPlugin.onSmaAdVideoInitSuccess -= this.SmaAdVideoInitSuccess;

        //再生可能確認結果受信
        SmaAdVideoPlugin.onSmaAdVideoCanPlayVideo -= this.SmaAdVideoCanPlayVideo;
        //視聴完了
        SmaAdVideoPlugin.onSmaAdVideoPlayComplete -= this.SmaAdVideoPlayComplete;
        //再生エラー
        SmaAdVideoPlugin.onSmaAdVideoPlayError -= this.SmaAdVideoPlayError;
        //動画状態通知
        SmaAdVideoPlugin.onSmaAdVideoPlayStatus -= this.SmaAdVideoPlayStatus;

    }


    public void SmaAdVideoInitFail()
    {
        Debug.Log("SmaAd init失敗！！！！");
        // If initialization fails, the reserve video ad path in AdsController is loaded instead.
        AdsController.instance.LoadVideoAdsReserve();
    }

    public void SmaAdVideoInitSuccess()
    {
        Debug.Log("SmaAd init成功！！！！");
    }



    /// <summary>
    /// Playback starts only indirectly, through the CanPlayVideo answer handled by
    /// SmaAdVideoCanPlayVideo.
    /// </summary>
    public void showVideo(){
        SmaAdVideoPlugin.Instance.CanPlayVideo();
    }

    //再生可能確認結果受信
    public void SmaAdVideoCanPlayVideo(bool canPlay, string userPay, string pay)
    {
        if(canPlay){
            Debug.Log("SmaAd 動画再生開始！！！！");
            // BGM is paused before the ad; completion, error and stop status resume it through
            // AfterShowProcess, and a refused play resumes it below.
            BGMManager.instance.audioSource.Pause();

            InterstitialCompatibilityPlugin.InterstitialCompat();

            StartCoroutine(BeforeShowWait());

        }else{
            Debug.Log("SmaAd canPlayじゃなかったよ！！！！");
            BGMManager.instance.audioSource.Play();
        }




    }

    private IEnumerator BeforeShowWait(){
        yield return new WaitForSeconds(1.0f);
        SmaAdVideoPlugin.Instance.PlayVideo();
    }


    public void SmaAdVideoPlayComplete()
    {
        Debug.Log("SmaAd 動画全部見た！！！！");

        // AdsController is told the video was watched in full before the BGM comes back.
        AdsController.instance.VideoAdsComplete ();

            AfterShowProcess();
    }


    //再生エラー
    public void SmaAdVideoPlayError(long error)
    {
        Debug.Log("SmaAdVideoPlayError　200 : 再⽣生準備が不不完全な場合 201 : 動画のパスが正しくない場合 202 : 正常な動画でない場合　・・・" + error);

        AfterShowProcess();

        // After a play error the reserve ad path is loaded, as on init failure.
        AdsController.instance.LoadVideoAdsReserve();


    }

    //動画状態通知
    public void SmaAdVideoPlayStatus(long status)
    {
        Debug.Log("SmaAdVideoPlayStatus　0 : play 1 : pause 2 : stop　・・・" + status);

        // Status 0 clears AdsController.checkShowAuthenticity, status 2 resumes BGM, and status 1
        // does nothing here.
        if (status == 0)
        {
            AdsController.instance.checkShowAuthenticity = false;
        }


        if (status == 2)
        {
            AfterShowProcess();
        }

    }

    /// <summary>
    /// Shared by the completion, error and stop handlers.
    /// </summary>
    private void AfterShowProcess(){
        BGMManager.instance.audioSource.Play();
    }



	void Update () {
	
	}


    /// <summary>
    /// Forwards app pause and resume to the plugin.
    /// </summary>
    void OnApplicationPause(bool isPaused){
        
        if (isPaused)
        {
            SmaAdVideoPlugin.Instance.onPause();
        }
        else
        {
            SmaAdVideoPlugin.Instance.onResume();
        }



    }




}
