using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Boot, Main start, the opening, tapping Nora, the background, life over time, sound.
public class StoryTests
{

    static string Number(string path)
    {
        return string.Concat(Game.Find(path).GetComponentsInChildren<UnityEngine.UI.Image>().Where(i => i.sprite != null).Select(i => i.sprite.name.Replace("IFbr_", "").Replace("Slash", "/")));
    }

    [Fact]
    public void BootMakesANewSaveAndAFirstMainStart()
    {
        var path = Game.Start();
        Game.Do("wait 5");
        Assert.True(File.Exists(Path.Combine(path, "UserData")));
        Assert.Equal("Main", Application.loadedLevelName);
        Assert.Null(Game.Find("SplashCanvas"));
        Assert.Equal("0/4", Number("uiroot/Status/Exp"));
        Assert.Equal("30/30", Number("uiroot/Status/TapLife"));
        Assert.Equal(TextManageData.MasterByID(1).text.Replace(":", "\r\n"), Game.Text("uiroot/OpeningPage/Elements/BookTextElement"));
        Assert.Contains("[Audio] play bgm3", Game.Output.ToString());
        Assert.True(Game.Data.stageInitFlg);
    }

    [Fact]
    public void ASecondStartContinuesAndABrokenSaveIsReset()
    {
        var path = Game.Start();
        Game.Do("wait 5", "send uiroot/OpeningPage OnClick", "wait 2", "send uiroot/OpeningPage OnClick", "wait 2", Game.Nora, "wait 2", Game.Nora, "wait 2", "quit");
        int progress = Game.Data.textManageProgress;

        Game.Start(path);
        Game.Do("wait 5");
        Assert.Equal(progress, Game.Data.textManageProgress);
        Assert.Equal(2, Game.Data.stage == 1 ? Game.Data.currentExp : -1);
        Assert.Equal("2/4", Number("uiroot/Status/Exp"));
        Assert.False(Game.Find("uiroot/OpeningPage/TapArea"));

        File.WriteAllText(Path.Combine(path, "UserData"), "broken");
        Game.Start(path);
        Assert.Equal("「ひとりぼっちのノラ」のセーブデータが破損しています。", DialogManager.Instance.Top);
        Game.Do("wait 5");
        Assert.Equal(4, Game.Data.textManageProgress);
        Assert.Equal(0, Game.Data.currentExp);
    }

    [Fact]
    public void ReturningPlayerResumesWithOfflineHealReviewRewardAndANewDay()
    {
        var path = Game.Start(boot: false);
        Game.Save(path, d =>
        {
            d.tutoProgress = 999; d.stage = 2; d.textManageProgress = 14; d.storyComplete = true; d.currentExp = 3;
            d.maxLife = 40; d.tapLife = 10; d.lastSuspendTime = TimeHelper.TickSec() - 100;
            d.appReview = true; d.videoViewCounts = 5; d.videoBoostLastDay = DateTime.Today.AddDays(-1);
        });
        Game.Start(path);
        Game.Do("wait 1");
        Assert.Equal(15, Game.Data.tapLife);
        Assert.Equal(1, Game.Data.itemNum);
        Assert.Contains("レビューありがとうございます", DialogManager.Instance.Top);
        Assert.Equal(0, Game.Data.videoViewCounts);
        Assert.False(Game.Find("uiroot/OpeningPage"));
        Assert.Equal("3/50", Number("uiroot/Status/Exp"));
    }

    [Fact]
    public void OpeningEndCompletesTheStoryAndTheStageTenEndingReturnsToStageOne()
    {
        Game.Start();
        Game.Do("wait 5", "send uiroot/OpeningPage OnClick", "wait 2");
        Assert.Equal(TextManageData.MasterByID(3).text.Replace(":", "\r\n"), Game.Text("uiroot/OpeningPage/Elements/BookTextElement"));
        Game.Do("send uiroot/OpeningPage OnClick", "wait 2");
        Assert.True(Game.Data.storyComplete);
        Assert.Equal(6, Game.Data.tutoProgress);
        Assert.True(Game.Find("uiroot/PursuitImage(Clone)"));
        Assert.Equal(-90, Game.Find("uiroot/OpeningPage").transform.localEulerAngles.y);

        var path = Game.Start(boot: false);
        Game.Save(path, d => { d.tutoProgress = 999; d.stage = 10; d.textManageProgress = 4; });
        Game.Start(path);
        Game.Do("wait 5", "send uiroot/OpeningPage OnClick", "wait 2", "send uiroot/OpeningPage OnClick", "wait 2", "send uiroot/OpeningPage OnClick", "wait 12");
        Assert.True(Game.Find("uiroot/StaffRoll(Clone)"));
        Assert.Equal(1, Game.Data.stage);
        Game.Do("wait 121");
        Assert.True(Game.Find("uiroot/ReviewDialogForEnding(Clone)"));
        Game.Do("send uiroot/ReviewDialogForEnding(Clone) OnClickAfter", "wait 2");
        Assert.Equal("Main", Application.loadedLevelName);
        Assert.True(Game.Find("uiroot/OpeningPage/TapArea"));
        Assert.Equal(TextManageData.MasterByID(1).text.Replace(":", "\r\n"), Game.Text("uiroot/OpeningPage/Elements/BookTextElement"));
    }

    [Fact]
    public void TappingNoraTurnsPagesClearsTheStageAndAtZeroLifeOffersTheVideo()
    {
        Game.Start(wwwRoot: Game.Server(1, 0, 0));
        Game.Do("wait 5", "send uiroot/OpeningPage OnClick", "wait 2", "send uiroot/OpeningPage OnClick", "wait 2", Game.Nora, "wait 2");
        Assert.Equal(1, Game.Data.currentExp);
        Assert.Equal(29, Game.Data.tapLife);
        Assert.Equal(41, Game.Data.tutoProgress);
        Assert.Equal(TextManageData.MasterByID(5).text.Replace(":", "\r\n"), Game.Text("uiroot/MainWin/Elements/BookTextElement"));
        Game.Do(Game.Nora, "wait 2", Game.Nora, "wait 2", Game.Nora, "wait 5");
        Assert.Equal(2, Game.Data.stage);
        Assert.Equal(40, Game.Data.maxLife);
        Assert.Equal(42, Game.Data.tutoProgress);
        Assert.Equal(1, Game.Data.stageComp[0]);
        Assert.True(Game.Find("uiroot/OpeningPage/TapArea"));
        Game.Do("send AdsController HideBanner", "send AdsController ShowBanner");
        Assert.Equal((1, 2), (Game.Count("[Nend] banner hidden"), Game.Count("[Nend] banner shown")));

        Game.Do("send uiroot/OpeningPage OnClick", "wait 2", "send uiroot/OpeningPage OnClick", "wait 2", Game.Nora);
        Assert.True(Game.Find("uiroot/MoreTapGuide(Clone)"));
        Game.Data.tapLife = 0;
        Game.Do(Game.Nora);
        Assert.Equal(1, Game.Data.currentExp);
        Assert.True(Game.Find("uiroot/ShowCMDialog(Clone)"));
    }

    [Fact]
    public void BackgroundTapsShowPawsHealAndAtMaxLifeShowThePursuitGuideUntilNoraIsTapped()
    {
        Game.Start();
        Game.Do("wait 5");
        Game.Data.tapLife = 20;
        for (int i = 0; i < 20; i++) Game.Do("send Controller OnClickTapArea");
        Assert.True(Game.Find("uiroot/OnTapObj(Clone)"));
        Assert.Equal(20, Game.Data.tapLife);
        Game.Do("send Controller OnClickTapArea", "wait 1");
        Assert.Equal(21, Game.Data.tapLife);
        Assert.False(Game.Find("uiroot/OnTapObj(Clone)"));

        Game.Data.tapLife = Game.Data.maxLife;
        for (int i = 0; i < 6; i++) Game.Do("send Controller OnClickTapArea");
        Assert.False(Game.Find("uiroot/PursuitImage(Clone)"));
        Game.Data.tutoProgress = 41;
        for (int i = 0; i < 6; i++) Game.Do("send Controller OnClickTapArea");
        Assert.True(Game.Find("uiroot/PursuitImage(Clone)"));
        Game.Do("wait 3", "send uiroot/OpeningPage OnClick", "wait 2", "send uiroot/OpeningPage OnClick", "wait 2", Game.Nora, "wait 1");
        Assert.False(Game.Find("uiroot/PursuitImage(Clone)"));
    }

    [Fact]
    public void LifeHealsOverTimeAndByTheTimeAwayOnceOnResume()
    {
        Game.Start();
        Game.Do("wait 5");
        Game.Data.tapLife = 10;
        Game.Do("wait 40");
        Assert.Equal(12, Game.Data.tapLife);
        Game.Do("pause");
        Game.Data.lastSuspendTime -= 45;
        Game.Do("resume");
        Assert.Equal(14, Game.Data.tapLife);
        Game.Do("resume");
        Assert.Equal(14, Game.Data.tapLife);
    }

    [Fact]
    public void SoundPlaysMutesAndFades()
    {
        Game.Start();
        Game.Do("wait 5");
        var bgm = BGMManager.instance;
        Assert.True(bgm.audioSource.isPlaying);
        Assert.Equal("bgm3", bgm.audioSource.clip.name);
        bgm.Mute();
        Assert.False(bgm.audioSource.isPlaying);
        bgm.playBGM("bgm1");
        bgm.Fade(1f, 0f, 1f);
        Game.Do("wait 0.5");
        Assert.InRange(bgm.audioSource.volume, 0.01f, 0.99f);
        Game.Do("wait 1");
        Assert.Equal(0f, bgm.audioSource.volume);
        SoundEffect.Play("se_Button");
        Assert.Contains("[Audio] play se_Button once", Game.Output.ToString());

        var loop = new GameObject("Loop");
        loop.AddComponent<AudioSource>().clip = Resources.Load<AudioClip>("se_cat_weak");
        loop.AddComponent<SoundRandomLoop>().Span = new Vector2(1, 2);
        var click = new GameObject("Click").AddComponent<OnClickSound>();
        click.clip = Resources.Load<AudioClip>("se_Page");
        Game.Do("send Click OnClick", "send Click OnClick", "wait 4.5", "send Click OnClick");
        Assert.InRange(Game.Count("[Audio] play se_cat_weak"), 2, 4);
        Assert.Equal(2, Game.Count("[Audio] play se_Page once"));
    }
}
