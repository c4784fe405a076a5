/*
 * Startup ad window. It loads ad master data in Awake. In Start it destroys itself when no user
 * data exists or the tutorial step is 40 or lower. Otherwise it picks a random ad, downloads its
 * image and shows it, and clicking the image opens the ad's app link.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ZenroTroStartAd : BasicWindowCtrlZenroTro
{
    private int AdId;
    public Image AdImege;

    void Awake()
    {
        // マスターデータの読み込み
        ZenroTroStartAdData.LoadMasters();
    }

    void Start()
    {
        if( UserData.instance == null || UserData.instance.data.tutoProgress <= 40 ){
            Destroy(gameObject);
            return;
        }
        if (autoStartAnime)
        {
            StartingAnime();
        }
        // Keeps the image hidden until the download finishes, so no empty frame shows.
        AdImege.enabled = false;
        StartCoroutine(loadAndShow()); 
    }

    private IEnumerator loadAndShow()
    {
        if (ZenroTroStartAdData.Masters.Length == 0)
        {
            Destroy(gameObject);
            yield break;
        }



        // Integer Range gives 0 to Length-1; AdId also serves for the click handler's lookup.
        AdId = Random.Range(0, ZenroTroStartAdData.Masters.Length);
        if (ZenroTroStartAdData.MasterByID(AdId).AndroidEnable != 1)
        {
            // Returns with the image still hidden and the window still open.
            yield break;// 配信対象外ならロード停止
        }

        // 画像URLを直接アクセス
        WWW www = new WWW(ZenroTroStartAdData.MasterByID(AdId).ImageURL + "?" + TimeHelper.TickSec());

        // 画像のダウンロードを待機
        yield return www;

        // エラーの場合は終了
        if (www.error == null)
        {
            // 画像データの取り出し
            Texture2D texture = www.texture;

            // Imageコンポーネントに画像データを拡大率1で反映
            AdImege.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            // Sizes the Image to the texture's pixel size, at scale 1.
            AdImege.SetNativeSize();
             
        }else{
             // Destroy is deferred to the end of the frame, so the line below still runs after a
             // failed download.
             Destroy(gameObject);
        }

        // 表示
        AdImege.enabled = true;
    } 
    // Update is called once per frame
    void Update()
    {
    }

    public void OnClickImage(){

        Application.OpenURL(ZenroTroStartAdData.MasterByID(AdId).AppURL);
    }

    public void OnCloseButtonLocal(){
        // Clears the flag on AdsController before the base close runs.
        AdsController.instance.zenroTroAdsBeing = false;
        OnCloseButton();
    }
}
