/*
 * Shares text, and optionally an image, through SocialConnector, with the text taken either from a
 * caller or from a server. The object persists across scenes as instance. SetText() uses text
 * cached in PlayerPrefs while it is younger than WaitSecForServerReget seconds, and otherwise
 * starts GetTextFromServer; Loading stays true until the text is in place. StartSendIntent only
 * raises WaitForSend, and Update performs the share once Loading is false, so a request made
 * during a fetch waits for it.
 */
using UnityEngine;
using System.Collections;
using System;

public class SocialSend : MonoBehaviour {


    [Serializable]
    public struct URLList
    {
        public string Android;
        public string Kindle;
        public string IOs;
    }

    //シングルトン
    public static SocialSend instance;

    //共有テキスト入手に失敗したときのためのデフォルト文
    public string DefaultText;

    //共有するURL
    [SerializeField]
    [Tooltip("共有するURL")]
    public URLList ServerText;

    //この秒数を経過した後、サーバから共有テキストを再取得します
    [Tooltip("この秒数を経過した後、サーバから共有テキストを再取得します")]
    public float WaitSecForServerReget;

    //PlayerPrefsのキー

    const string KEY_TEXT = "SocialSend.Text";
    /// <summary>
    /// Stored as DateTime.Now.ToString() and read back with DateTime.Parse, so the current
    /// culture's format is used both ways.
    /// </summary>
    const string KEY_LASTDATE = "SocialSend.LastDate";

    //代入した送信する文章を保持しておく
    private string SendText = string.Empty;

    //代入した送信する図形(ファイル)を保持しておく
    private string SendImage = string.Empty;

    //ローディング中フラグ
    private bool Loading = false;

    //trueなら送信許可待ち中
    [Tooltip("trueなら送信許可待ち中")]
    public bool WaitForSend = false;

    //置き換えテキスト
    private string replaceOld = string.Empty;
    /// <summary>
    /// An empty replaceOld turns the replacement off.
    /// </summary>
    private string replaceNew = string.Empty;

    //起動
    void Awake()
    {
        Debug.Log("Call SocialSend.Awake()");

        DontDestroyOnLoad(this.gameObject);

        instance = this;
    }

    //Update関数は、メインスレッドで更新され、「共有テキストのDLが完了」と「共有許可待ち」フラグがそろったら、OSの共有関数を呼び出す
    void Update()
    {
        // WaitForSend is cleared before sending, so each StartSendIntent shares at most once.
        if(!Loading && WaitForSend){
            Debug.Log ("SocialSend Update (!Loading && WaitForSend)");
            this.WaitForSend = false;
            this.SendIntent();
        }
    }

    //置き換え文字を設定
    public void setReplaceText(string str1, string str2)
    {
        replaceOld = str1;
        replaceNew = str2;
    }

    //共有開始
    public void StartSendIntent()
    {
        Debug.Log("Call SocialSend.StartSendIntent()");

        //このフラグをTrueにしておくと、このスクリプトファイルの毎フレームで走るUpdate関数内での処理で「SendIntent()」という関数が呼ばれる
        //それを利用し、「メインスレッド」で新たに「共有テキストのロードを開始」する
        WaitForSend = true;
    }

    //共有実行
    private void SendIntent()
    {

        Debug.Log("Call SocialSend.SendIntent()");

        //共有テキスト置き換え
        Debug.Log("SocialSend ReplaceOld = " + replaceOld);

        if(replaceOld != string.Empty)
        {
            // Replaces inside SendText itself, so the changed text remains for later sends until
            // the text is set again.
            SendText = SendText.Replace(replaceOld, replaceNew);
            Debug.Log("SendIntent:"+SendText);
        }

      // A non-empty image path shares the text with the image; otherwise only the text is shared.
      if (this.SendImage.Length > 0)
        {
            Debug.Log("SocialSend SendImage.Length > 0");
            Debug.Log("ImagePath:"+SendImage);
            SocialConnector.Share(SendText, string.Empty, SendImage);
        }
        else
        {
            Debug.Log("SocialSend ! SendImage.Length > 0");
            SocialConnector.Share(SendText);
        }

    }

    //サーバから文章（PHPから出力）をＰＬする(前半、メインスレッド)
    public void SetText()
    {

        Debug.Log("Call SocialSend.SetText()");

        Loading = true;

        //最終取得日時の取得、取得失敗した場合（初めて取得するという意味）の場合は、２倍の秒数前の日時をセット
        DateTime LastDate = System.DateTime.Parse(PlayerPrefs.GetString(KEY_LASTDATE, System.DateTime.Now.AddSeconds(-WaitSecForServerReget * 2).ToString()));

        //経過時間を取得
        float passSec = (float)(System.DateTime.Now - LastDate).TotalSeconds;

        Debug.Log("SocialSend passsec = " + passSec);
        Debug.Log("SocialSend (passsec >= WaitSecForServerReget) = " + (passSec >= WaitSecForServerReget));

        if (passSec >= WaitSecForServerReget)
        {
            Debug.Log("SocialSend Loaded by servernew");
            Debug.Log("SocialSend WaitSecForServerReget = " + WaitSecForServerReget);
            StartCoroutine(this.GetTextFromServer());
        }
        else
        {
            Debug.Log("SocialSend Loaded by localstore");
            // Cached text is stored as Base64; DefaultText is used when nothing has been cached.
            this.SendText = StringHelper.FromBase64(PlayerPrefs.GetString(KEY_TEXT, StringHelper.ToBase64(this.DefaultText)));
            Debug.Log("SocialSend SendText = " + SendText);
            Loading = false;
            return;
        }
    }

    //送信する文章を直接セットする
    public void SetText(string s){
            SendText = s;
            Debug.Log("SocialSend SendText = " + SendText);
    }

    //サーバから文章（PHPから出力）をＰＬする(後半、コルーチン)
    private IEnumerator GetTextFromServer()
    {
        Debug.Log("Call SocialSend.GetTextFromServer()");
        //文章を取得
        string ServerURL = Application.platform == RuntimePlatform.Android ? ServerText.Android : ServerText.IOs;
        // The current TickSec value gives every request a different URL, so a cached response is
        // not reused.
        ServerURL = ServerURL + "?date=" + TimeHelper.TickSec();
        Debug.Log("SocialSend ServerURL = " + ServerURL);
        WWW w = new WWW(ServerURL);
        yield return w;

        //キャッシュの使用
        if (w.error == null)
        {

            Debug.Log("SocialSend w.error.Length == 0");

            //初めて取得した場合
            SendText = w.text;
            PlayerPrefs.SetString(KEY_TEXT, StringHelper.ToBase64(SendText));
            PlayerPrefs.SetString(KEY_LASTDATE, DateTime.Now.ToString());

        }
        else
        {

            Debug.Log("SocialSend !w.error.Length == 0");

            //ネットワークに接続できなかった時
            SendText = StringHelper.FromBase64(PlayerPrefs.GetString(KEY_TEXT, StringHelper.ToBase64(DefaultText)));

        }

        Debug.Log("SocialSend SendText = " + SendText);
        w.Dispose();
        // Clearing Loading lets Update send any pending share.
        Loading = false;

    }

    //画像(ファイル)を添付する場合
    public void SetImage(string path)
    {
        Debug.Log("Call SocialSend.SetImage()");

        //キャプチャ画像のセット
        this.SendImage = path;
    }

}
