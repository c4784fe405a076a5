/*
 * Window that shows the saved screenshot, lets the player share it, and grants a reward for
 * sharing. Setup stores UserData and starts LoadingImage, which reads the file, scales it to 577
 * pixels high and shows it. Update reads userData every frame, so Setup must run before the first
 * Update. socialSend prepares SocialSend and sets shareBoostMode, which closeWindow checks to give
 * one item when the boost time has passed.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ScreenshotView : BasicWindowCtrlZenroTro {
    
    //スクリーンショットの保存場所
    private const string ssFileName = "screenshot.png";

    //表示中の画像(テクスチャ)
    private Texture2D tex;

    //表示中の画像(スプライト)
    private Sprite sprite;
    
    //WWW
    private WWW www;
    
    //表示中の画像(UI)
    public Image ssImage;

    //どのモードから表示されるか
    public int scrMode = 0;

    public Text shareIncentiveAvailText;
    public Text shareIncentiveAvailText2;
    //ブーストモード
    private bool shareBoostMode = false;

    //UserDataのインスタンス
    private UserData userData;


    public void Setup(){
        //Instanceを取得
        userData = UserData.instance;

        tex = new Texture2D( 0, 0);
        StartCoroutine( LoadingImage() );
    }

    void Update (){
        // Seconds until the next share reward; closeWindow sets boostAvailavleTime from TickSec
        // plus a number of seconds, so both values share a unit.
        long timeleft = userData.data.boostAvailavleTime - TimeHelper.TickSec ();

        //リセット後は-1が表示されるのでUpdate内で制御
        if(timeleft > 0 && scrMode != 2){
            shareIncentiveAvailText2.gameObject.SetActive(true);

            // Example: timeleft 3725 gives 1 hour, 2 minutes and 5 seconds, joined with text
            // entries 1, 2 and 3 as unit labels.
            System.TimeSpan timeLeftSpan = new System.TimeSpan(0, 0, (int)timeleft);
            shareIncentiveAvailText.text =  timeLeftSpan.Hours + TextData.MasterByID(1).text + timeLeftSpan.Minutes + TextData.MasterByID (2).text + timeLeftSpan.Seconds + TextData.MasterByID (3).text;
        }else{
            shareIncentiveAvailText2.gameObject.SetActive(false);
            // Mode 2 or an expired timer shows text entry 2104 with each ':' turned into a line
            // break.
            shareIncentiveAvailText.text = TextData.MasterByID (2104).text.Replace(":","\r\n");
        }
    }
    
    IEnumerator LoadingImage(){
            //ファイルの読み取り
            www = new WWW( string.Format("file://{0}/{1}", Application.persistentDataPath, ssFileName ));
            yield return www;
            
            //テクスチャに読み込む
            www.LoadImageIntoTexture( tex );
            www.Dispose();
        
        Debug.Log ("tex.width:"+tex.width+" tex.height:"+tex.height);
        
        int height = 577;
        // Height is fixed at 577 and width keeps the aspect ratio: a 1080x1920 capture gives
        // (int)(1080 * 577 / 1920.0) = 324.
        int width = (int)(tex.width * ((float)height/tex.height));
        
        Texture2D tex2 = ScaleTexture(tex, width, height);
        
        //ロードした画像(テクスチャ)をUIのImageにセット
        ssImage.GetComponent <Image> ().sprite = sprite = Sprite.Create(tex2, new Rect(0, 0, tex2.width, tex2.height), Vector2.zero);
           ssImage.preserveAspect = true;
        
        //ステータス画像のサイズを調整
        Vector2 sd = ssImage.GetComponent<RectTransform> ().sizeDelta;
                sd.x = width;
                sd.y = height; 
                ssImage.GetComponent<RectTransform> ().sizeDelta = sd;
         
        //明示的にゴミ収集を呼んでおく
        System.GC.Collect();
        }

    //読み込んだ画像を閉じるときに破棄
    void OnDestroy(){
        Destroy(tex);
        if(sprite != null){
            Destroy(sprite.texture);
            Destroy(sprite);
        }
    }
        
        public void socialSend(){
                //Instanceを取得
                userData = UserData.instance;
                
                shareBoostMode = true;
                
                SocialSend ss = GameObject.Find("SocialSend").GetComponent<SocialSend>();
                
                //テキストのセット
                Debug.Log("StartSSView scrMode:"+scrMode);
                // Modes 1 and 2 use the text Screenshot stored; any other mode calls SetText(),
                // which loads cached text or fetches it.
                if (scrMode == 0){
                        ss.SetText ();
                }else if(scrMode == 1 || scrMode == 2){
            ss.SetText (Screenshot.instance.shareText);
                }else{
                        ss.SetText ();
                }
                //キャプチャ画像のセット
                ss.SetImage (string.Format ("{0}/{1}", Application.persistentDataPath, "/screenshot.png"));
        
                //シェア画面の起動
                ss.StartSendIntent();

        }
        
        public void closeWindow(){
        
                if(shareBoostMode){
                        shareBoostMode = false;
            // The reward is given only when the current time is past the stored availability time;
            // the next one opens shareBoostAvailMinutes later, so 30 minutes adds 1800 seconds.
            if(TimeHelper.TickSec () > userData.data.boostAvailavleTime){
                Debug.Log("SocialSend:"+TimeHelper.TickSec ()+"***"+userData.data.boostAvailavleTime);
                userData.data.boostAvailavleTime =  TimeHelper.TickSec () + 60 * Main.instance.shareBoostAvailMinutes;

                userData.data.itemNum += 1;
                UserData.Save ();
                
                //ダイアログは下記でないと正しく動作しない(Update内で制御していないため)
                DialogManager.Instance.SetLabel("", "", "とじる");
                DialogManager.Instance.ShowSubmitDialog ("回復かんづめを１個プレゼントしました！",result =>{
                });

            }
                }
                
                //オブジェクト削除
                OnCloseButton();
                
        }
        
        
//リサイズ処理
        Texture2D ScaleTexture(Texture2D source, int targetWidth, int targetHeight) {
                Texture2D result = new Texture2D(targetWidth, targetHeight, source.format, false);
                for (int i = 0; i < result.height; ++i) {
                        for (int j = 0; j < result.width; ++j) {
                                // Samples the source bilinearly at normalized coordinates j/width
                                // and i/height, so each output pixel maps to a proportional spot
                                // in the source; cost grows with width times height, about 187,000
                                // samples for 324x577.
                                Color newColor = source.GetPixelBilinear(j / (float)result.width, i / (float)result.height);
                                result.SetPixel(j, i, newColor);
                        }
                }
                // SetPixel changes reach the GPU only after Apply.
                result.Apply();
                
                return result;
        }

}
