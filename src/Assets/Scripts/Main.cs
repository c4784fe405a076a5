/*
 * Runs the main story scene and the tap-life economy. Awake loads the save and every master table
 * the scene needs, then Init rebuilds the story book at the saved point and either resumes play or
 * shows the opening before StageStartCo fades the screen in. Tap life regains points by wall-clock
 * time: SuspendProcess stores a backdated timestamp and ResumeProcess turns the elapsed seconds
 * into whole points, with resumeFlg pairing each resume with one suspend. Taps, CheckExp and
 * NextStage advance life, story text and stage. PageTransition flips the page objects between
 * windows, and TapEnableFlg gates input around fades.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;

public class Main : MonoBehaviour
{

    /// <summary>
    /// Set in Awake; MainWin, MenuWin and Init's own helpers reach this component through it.
    /// </summary>
    public static Main instance;


    public GameObject uiroot;

    public float secTime;

    public GameObject frontFadeMain;

    public GameObject doubleInfoObj;

    //非表示になった際の復帰にかかる時間の設定
    public long healTime = 20;
    /// <summary>
    /// Taps counted in nikukyuTapCount before one grants a life point; with 20, taps 1 to 20 show
    /// the paw effect and the 21st grants the point and resets the count.
    /// </summary>
    public int nikukyuUp = 20;

    public GameObject BGImage;

    /// <summary>
    /// PageTransition matches these by GameObject name and uses their indices to choose the flip
    /// direction, so their order in this array matters.
    /// </summary>
    public GameObject[] pages;

    public GameObject MainWin;
    public GameObject MenuWin;
    public GameObject BacklogSelectWin;
    public GameObject BacklogPlayWin;


    public GameObject OpeningPage;

    public bool dataLoaded;

    public bool playBackMode;

    public float tapLifeSec;

    /// <summary>
    /// Counts taps made while life is full; it and shownFingerGuide are reset on pause, so the
    /// guide can show once per foreground session.
    /// </summary>
    private int tapOnMaxLife = 0;
    private bool shownFingerGuide = false;

    public int shareBoostAvailMinutes;
    public int viewVideoLimits = 5;

    //レジュームフラグ。一度だけResumeProcessが呼ばれる様に
    private bool resumeFlg = false;

    public bool StageClear;

    public GameObject UIBG;

    //タップ可能フラグ
    public bool TapEnableFlg;

    private UserData userData;

    /// <summary>
    /// Awake runs before Start, so the save and master tables are ready when Init reads them;
    /// frontFadeMain covers the screen until Init hides it.
    /// </summary>
    void Awake()
    {
        frontFadeMain.SetActive(true);

        instance = this;

        //データ初期化
        userData = UserData.instance;
        UserData.Load();   //ユーザデータ

        if (userData.data.stage == 1
            && userData.data.currentExp < 2
            && userData.data.clearCount == 0
            && userData.data.tutoProgress <= 40
            && userData.data.clearCount == 0)
        {   //アプリ削除後のインストールなど、データが中途半端に残っている場合の対策。データ消した方がいいよって初心者向け対策なら、チュートリアルまで進んでる場合には、出なくてもいいのか・・・
            //強制でデータリセット
            UserData.ResetData();
        }

        // Input stays blocked until Init has rebuilt the scene.
        instance.SetTapEnabelFlg(false);

        StageData.LoadMasters();
        TextManageData.LoadMasters();
        TextData.LoadMasters();
        StoryCharData.LoadMasters();
        FriendCharData.LoadMasters();
        RareCharData.LoadMasters();
        SideStoryData.LoadMasters();

    }
    // Use this for initialization
    void Start()
    {
        StartCoroutine(Init());
    }

    IEnumerator Init()
    {
        dataLoaded = true;

        //パンツリセット初期化
        UserData.instance.data.movieRewardChar = 0;

        // On first launch progress points at the last text entry for stage, scene 2, point 0, so
        // the MasterByID lookup below finds a valid id.
        if (userData.data.tutoProgress == 0)
        {
            userData.data.textManageProgress = TextManageData.GetLastByStageAndSceneAndPoints(userData.data.stage, 2, 0).id;

            Debug.Log(this + "初回起動時のtextManageProgress更新処理完了。textManageProgress =" + userData.data.textManageProgress);
        }

        // Rebuilds scene 2 of the current stage up to the point stored on the saved text entry.
        MainWin.GetComponent<StoryBookPlayer>().SceneBuild(userData.data.stage, 2, TextManageData.MasterByID(userData.data.textManageProgress).point);

        UpdateExpArea();

        secTime = 0;

        SetTapEnabelFlg(true);

        if (userData.data.storyComplete && !playBackMode)
        {
            //既クリア済みなら戦闘モードへ
            OpeningPage.SetActive(false);
            BGMManager.instance.playBGM(TextManageData.MasterByID(userData.data.textManageProgress).bgm);
            // Only this branch applies time-based life regeneration during Init; the opening
            // branch does not.
            ResumeProcess(1);
        }
        else
        {
            //オープニングシーンを表示
            OpeningPage.GetComponent<OpeningScene1>().ShowOpening();
        }

        GameObject splashImage = GameObject.Find("SplashCanvas");
        if (splashImage != null)
        {
            Destroy(splashImage);
        }

        frontFadeMain.SetActive(false);

        // Re-shows frontFadeMain and fades it out over three seconds with input blocked.
        StartCoroutine(StageStartCo());

        yield return null;
    }


    /// <summary>
    /// Adds one life point per healTime seconds since the suspend timestamp and keeps the remainder
    /// as tapTime; e.g. 75 seconds with healTime 20 gives 3 points and tapTime 15. The type
    /// argument is only logged.
    /// </summary>
    void ResumeProcess(int type)
    {
        Debug.Log("Resume type:" + type + " flg:" + resumeFlg);
        Debug.Log("レジューーーーーーーーーーーーーム！！！！");

        //アプリ起動時に1度だけ計算させる。2回以上呼ばれない様に。アプリ起動中に2回処理をされると回復しない事象が発生する<
        if (resumeFlg == true)
        {
            return;
        }

        resumeFlg = true;

        long heelSec = TimeHelper.TickSec() - userData.data.lastSuspendTime;
        long healAddCount = (heelSec) / healTime;

        Debug.Log("TickSec-last:" + (TimeHelper.TickSec() - userData.data.lastSuspendTime));
        StatusController.instance.tapTime = ((TimeHelper.TickSec() - userData.data.lastSuspendTime) % healTime);
        Debug.Log("tapTime" + StatusController.instance.tapTime);

        userData.data.tapLife = userData.data.tapLife + (int)healAddCount;

        // Regeneration can overshoot, so life is clamped to maxLife before the gauge is drawn.
        if (userData.data.tapLife > userData.data.maxLife)
        {
            userData.data.tapLife = userData.data.maxLife;
        }

        StatusController.instance.lifeCircle.fillAmount = (float)UserData.instance.data.tapLife / (float)UserData.instance.data.maxLife;

        UpdateExpArea();

        //レビューのチェックを行い、アイテムを追加する
        if (userData.data.appReview == true && userData.data.appReviewCrystal == false)
        {
            UserData.instance.data.itemNum += 1;
            userData.data.appReviewCrystal = true;
            UserData.Save();

            DialogManager.Instance.SetLabel(String.Empty, String.Empty, "とじる");
            DialogManager.Instance.ShowSubmitDialog("レビューありがとうございます！\n回復かんづめを１個プレゼントしました！", (bool rusult) => { });
        }

        //使った動画のフラグを再度Load
        AdsController.instance.LoadNewVideoKind();

        // When the day changes, the daily video view count that ShowCmDialog compares with
        // viewVideoLimits starts again from zero.
        if (DateTime.Today != UserData.instance.data.videoBoostLastDay)
        {
            UserData.instance.data.videoViewCounts = 0;
            UserData.instance.data.videoBoostLastDay = DateTime.Today;
            UserData.Save();
        }
    }

    /// <summary>
    /// Pausing saves state and clears the finger guide counters; returning applies regeneration
    /// through ResumeProcess.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        Debug.Log("*******OnApplicationPause");

        if (pause)
        {
            shownFingerGuide = false;
            tapOnMaxLife = 0;

            SuspendProcess();
        }
        else
        {
            ResumeProcess(1);
        }
    }

    void OnApplicationQuit()
    {
        SuspendProcess();

    }

    /// <summary>
    /// Subtracting tapTime backdates the timestamp so partial progress carries over: with tapTime
    /// 15 at suspend and healTime 20, five seconds away already adds one point. Clearing resumeFlg
    /// lets the next ResumeProcess run.
    /// </summary>
    public void SuspendProcess()
    {
        userData.data.lastSuspendTime = TimeHelper.TickSec() - (long)StatusController.instance.tapTime;
        StatusController.instance.tapTime = 0f;

        resumeFlg = false;

        UserData.Save();

        Debug.Log("サスペンド！！！！！！！！！！！！！！！！");

    }

    IEnumerator StageStartCo()
    {
        Debug.Log("********************** StageStartCo *********************");

        instance.SetTapEnabelFlg(false);

        FadeUIImage fade = frontFadeMain.GetComponent<FadeUIImage>();
        fade.from = 1;
        fade.to = 0;
        fade.tweenDuration = 3f;
        frontFadeMain.SetActive(true);
        fade.Fade();

        // The wait matches the 3-second tween, so input comes back only after the fade ends.
        yield return new WaitForSeconds(3f);

        instance.SetTapEnabelFlg(true);

        frontFadeMain.SetActive(false);

        UpdateExpArea();

        userData.data.stageInitFlg = true;
        UserData.Save();

        yield return null;
    }

    /// <summary>
    /// Each tap either counts toward the next life point and shows a paw effect, or grants the
    /// point; the check below runs on every tap.
    /// </summary>
    public void OnClickTapArea()
    {
        if (userData.data.nikukyuTapCount >= nikukyuUp)
        {
            //チュートリアルチェック
            if (userData.data.tutoProgress == 11)
            {
                userData.data.tutoProgress = 20;
            }

            //Lifeが最大値を超えない様に処理修正
            if (userData.data.tapLife < userData.data.maxLife)
            {
                // Life only increases below maxLife; a full gauge still resets the tap count.
                userData.data.tapLife++;
                StatusController.instance.lifeCircle.fillAmount = (float)userData.data.tapLife / (float)userData.data.maxLife;
            }

            userData.data.nikukyuTapCount = 0;

            UpdateExpArea();

            StatusController.instance.TapLifeObjAnime();
        }
        else
        {
            //肉球エフェクトを表示
            userData.data.nikukyuTapCount++;

            // Spawns the effect under uiroot at the pointer position, converted into uiroot's
            // local space, and removes it after half a second.
            GameObject originalObject = (GameObject)Resources.Load("OnTapObj");
            GameObject newObject = GameObject.Instantiate(originalObject);
            newObject.transform.SetParent(uiroot.transform, false);
            newObject.transform.localPosition = uiroot.transform.InverseTransformPoint(Input.mousePosition);
            Destroy(newObject, 0.5f);
        }

        //最大値にした後、5回押下すると、追いかけイメージ表示
        if (!shownFingerGuide
            && userData.data.tapLife == userData.data.maxLife
            && userData.data.tutoProgress >= 41
            )//反応もっこりを解放後位に。
        {
            // Counting starts only at full life with tutorial progress 41 or more; the image
            // appears on the sixth counted tap because the test is greater than 5.
            tapOnMaxLife++;

            if (tapOnMaxLife > 5)
            {
                GameObject orgImage = (GameObject)Resources.Load("PursuitImage");
                GameObject newImage = GameObject.Instantiate(orgImage);
                newImage.transform.SetParent(uiroot.transform);
                newImage.transform.localScale = new Vector3(1, 1, 1);
                newImage.transform.localPosition = new Vector3(-118, -454, 0);
                newImage.AddComponent<ForPursuitImageToDestroy>();
                shownFingerGuide = true;
            }
        }
    }

    void Update()
    {

    }

    /// <summary>
    /// Every caller also saves the user data, because the refresh ends with UserData.Save.
    /// </summary>
    public void UpdateExpArea()
    {
        StatusController.instance.UpdateExpArea();
        UserData.Save();

    }

    /// <summary>
    /// When StageClear is set, moves to the next stage. Otherwise it shows the page of the current
    /// stage and scene whose point equals the saved entry's point and moves progress to that page's
    /// id. With no match, progress is unchanged.
    /// </summary>
    public void CheckExp()
    {
        if (StageClear == true)
        {
            instance.SetTapEnabelFlg(false);
            StartCoroutine(NextStage());
            return;
        }

        TextManageData[] sceneTextDataList = TextManageData.GetByStageAndScene(userData.data.stage, userData.data.scene);

        int nextTextId = 0;
        foreach (TextManageData v in sceneTextDataList)
        {
            if (TextManageData.MasterByID(userData.data.textManageProgress).point == v.point)
            {
                MainWin.GetComponent<StoryBookPlayer>().ShowPage(v);

                nextTextId = v.id;

                // Blocks taps for 1.5 seconds while the new page shows.
                StartCoroutine(TapDisableWait());
            }

            if (nextTextId != 0)
            {
                userData.data.textManageProgress = nextTextId;

            }
        }

        UserData.Save();
    }

    IEnumerator TapDisableWait()
    {

        TapEnableFlg = false;
        yield return new WaitForSeconds(1.5f);
        TapEnableFlg = true;

    }

    /// <summary>
    /// Returns if either dialog is already open. Under the daily limit it offers the video dialog.
    /// Past the limit it shows the other dialog once per day, tracked in videoBoostOverLastDay. An
    /// interstitial follows in every case that does not return early.
    /// </summary>
    public void ShowCmDialog()
    {
        if (GameObject.Find("ShowCMDialog") || GameObject.Find("PleaseTapNoraDialog"))
        {
            return;
        }

        if(userData.data.videoViewCounts < viewVideoLimits)
        {
            GameObject CmDialog = UGUITools.LoadAndAddChild(uiroot, "ShowCMDialog");
            CmDialog.transform.localPosition = Vector3.zero;

        }
        else if (DateTime.Today != UserData.instance.data.videoBoostOverLastDay)
        {
            GameObject pleaseTapNoraDialog = UGUITools.LoadAndAddChild(uiroot, "PleaseTapNoraDialog");
            pleaseTapNoraDialog.transform.localPosition = Vector3.zero;

            UserData.instance.data.videoBoostOverLastDay = DateTime.Today;
        }
        AdsController.instance.ShowInterstitial();
    }

    public void OnClickOpenItemWin()
    {
        SoundEffect.Play("se_Button");

        //アイテム使用
        GameObject itemWin = UGUITools.LoadAndAddChild(uiroot, "ItemWindow");
        itemWin.transform.localPosition = Vector3.zero;
        itemWin.GetComponent<ItemWinController>().Setup();

    }

    //タイムを回収し、マックスPにする
    public void ItemUse()
    {
        // The fade image turns white for the item effect; ItemUseCo sets it back to black at the
        // end.
        frontFadeMain.GetComponent<Image>().color = Color.white;
        StartCoroutine(ItemUseCo());
    }

    /// <summary>
    /// Fades to white over 3 seconds, removes every enemy-tagged object while the screen is
    /// covered, then fades back. It then clears the enemy timer list and moves tutorial step 72 to
    /// 80.
    /// </summary>
    IEnumerator ItemUseCo()
    {

        if (GameObject.Find("TutoWindow") != null)
        {
            Destroy(GameObject.Find("TutoWindow"));
        }

        instance.SetTapEnabelFlg(false);
        UpdateExpArea();

        SoundEffect.Play("se_Item");

        FadeUIImage fade = frontFadeMain.GetComponent<FadeUIImage>();
        fade.GetComponent<Image>().color = new Color(1, 1, 1, 0);
        frontFadeMain.SetActive(true);
        fade.Fade(0, 1, 3f);

        yield return new WaitForSeconds(3.3f);

        GameObjectHelper.DestroyByTag("enemy");

        yield return new WaitForSeconds(0.5f);

        fade.Fade(1, 0, 3f);

        yield return new WaitForSeconds(3.3f);

        frontFadeMain.SetActive(false);
        frontFadeMain.GetComponent<Image>().color = Color.black;

        instance.SetTapEnabelFlg(true);

        //カウンター更新
        userData.data.enemyNextTime = new List<long>();

        if (userData.data.tutoProgress == 72)
        {
            userData.data.tutoProgress = 80;
            UserData.Save();
        }

    }

    public void SetTapEnabelFlg(bool v)
    {

        TapEnableFlg = v;

    }

    /// <summary>
    /// Fades out, marks the stage just cleared, advances the stage and reloads the scene so Awake
    /// and Init rebuild from the saved data.
    /// </summary>
    IEnumerator NextStage()
    {
        TapEnableFlg = false;

        frontFadeMain.SetActive(true);
        frontFadeMain.GetComponent<FadeUIImage>().Fade(0, 1, 3f);

        yield return new WaitForSeconds(3f);

        // stageComp is zero-based and the stage has not been incremented yet, so this marks the
        // stage being left.
        userData.data.stageComp[userData.data.stage - 1] = 1;

        userData.data.stage++;
        userData.data.storyComplete = false;
        userData.data.currentExp = 0;

        if (userData.data.stage < 10)
        {
            userData.data.textManageProgress = TextManageData.GetLastByStageAndSceneAndPoints(userData.data.stage, 2, 0).id;
        }
        else
        {
            userData.data.textManageProgress = 4;
        }

        StageClear = false;

        // maxLife is raised to 30 plus 10 per stage beyond the first, and never lowered: entering
        // stage 3 gives 50.
        if (userData.data.maxLife < 30 + 10 * (userData.data.stage - 1))
        {
            userData.data.maxLife = 30 + 10 * (userData.data.stage - 1);
        }

        if (userData.data.tutoProgress == 41)
        {
            userData.data.tutoProgress = 42;
        }

        UserData.Save();

        // Save runs first, so the reloaded scene reads the new stage.
        SceneManager.LoadScene("Main");

    }

    /// <summary>
    /// Finds both pages by name and flips forward when the destination index is higher; e.g. src 0,
    /// dest 2 runs FlipReturn on pages 1 and 2, and the way back runs Flip on pages 2 and 1. An
    /// unmatched name leaves its index at -1.
    /// </summary>
    public void PageTransition(GameObject srcPage, string destPageName)
    {
        SoundEffect.Play("se_Page");

        int srcInt = -1;
        int destInt = -1;
        bool reverse = false;

        for (int i = 0; i < pages.Length; i++)
        {
            if (pages[i].name == srcPage.name)
            {
                srcInt = i;
            }

            if (pages[i].name == destPageName)
            {
                destInt = i;
            }
        }

        if (destInt - srcInt > 0)
        {
            reverse = true;

        }

        StartCoroutine(PageTransitionCo(srcInt, destInt, reverse));
    }

    IEnumerator PageTransitionCo(int src, int dest, bool reverse)
    {
        Debug.Log("src:" + src + " dest:" + dest + " reverse:" + reverse);

        if (reverse == false)
        {
            for (int i = src; i > dest; i--)
            {
                instance.pages[i].GetComponent<PageFlipAction>().Flip();
                // The 0.1-second gap staggers the flips so each page animates in turn.
                yield return new WaitForSeconds(0.1f);
            }
        }
        else
        {
            for (int i = src + 1; i <= dest; i++)
            {
                Debug.Log(pages[i].name);
                instance.pages[i].GetComponent<PageFlipAction>().FlipReturn();
                yield return new WaitForSeconds(0.1f);
            }
        }
    }

}
