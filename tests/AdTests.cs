using System.IO;
using UnityEngine;
using Xunit;

// The video reward, banners and interstitials, the studio's own ad.
public class AdTests
{

    [Theory]
    [InlineData(1, 0, 0, "[Tapjoy] request placement_video_android")]
    [InlineData(0, 1, 0, "[AdStir] load spot 1")]
    [InlineData(0, 0, 1, "[SmaAd] video complete")]
    public void AtZeroLifeTheChosenNetworksVideoRewardsCountsAndLoadsTheNext(int tapjoy, int adstir, int smaad, string next)
    {
        // Each row gives ratio 1 to exactly one video network and 0 to the other two, with the
        // default Nend banner.
        Game.Returning(d => { d.tapLife = 0; d.videoViewCounts = 2; }, Game.Server(tapjoy, adstir, smaad));
        Game.Do(Game.Nora, "wait 1");
        // With two views already used today, the dialog shows three left.
        Assert.Equal("今日はあと3回まで", Game.Find("uiroot/ShowCMDialog(Clone)").GetComponent<ShowCMDialogController>().videoViewLimits.text);
        // Taken after boot and the first wait, so the loads printed at startup are not counted.
        int before = Game.Count(next);
        int items = Game.Data.itemNum;
        // Queues two units of currency; only the Tapjoy row's dismissal claims them (checked two
        // lines down).
        TapjoyUnity.Tapjoy.AwardCurrency(2);
        Game.Do("send uiroot/ShowCMDialog(Clone) OnClickYes", "wait 6");
        // One rewarded view takes the count from 2 to 3 and refills life to its maximum of 35.
        Assert.Equal((35, 35, 3), (Game.Data.maxLife, Game.Data.tapLife, Game.Data.videoViewCounts));
        // A Tapjoy video's dismissal claims the earned currency as items.
        Assert.Equal(items + 2 * tapjoy, Game.Data.itemNum);
        Assert.False(Game.Find("uiroot/ShowCMDialog(Clone)"));
        Assert.True(BGMManager.instance.audioSource.isPlaying);
        // For SmaAd the expected line is a completion, not a load, so a second view is played and
        // two more are expected: before + 1 + 1.
        if (smaad == 1)
        {
            Game.Data.tapLife = 0;
            Game.Do(Game.Nora, "wait 1", "send uiroot/ShowCMDialog(Clone) OnClickYes", "wait 6");
        }
        Assert.Equal(before + 1 + smaad, Game.Count(next));
    }

    [Fact]
    public void AfterTheDailyLimitThePleaseTapNoraDialogShowsOnceADay()
    {
        // Two views used plus the three shown as left gives five, which is at the limit.
        Game.Returning(d => { d.tapLife = 0; d.videoViewCounts = 5; });
        Game.Do(Game.Nora, "wait 1");
        Assert.False(Game.Find("uiroot/ShowCMDialog(Clone)"));
        Assert.True(Game.Find("uiroot/PleaseTapNoraDialog(Clone)"));
        // A second tap on Nora after closing does not reopen the dialog on the same day.
        Game.Do("send uiroot/PleaseTapNoraDialog(Clone) OnCloseButton", "wait 1", Game.Nora, "wait 1");
        Assert.False(Game.Find("uiroot/PleaseTapNoraDialog(Clone)"));
    }

    [Fact]
    public void ANetworkThatFailsToLoadHandsOnToAnotherUntilAllHaveFailed()
    {
        // Tapjoy ratio 0 and AdStir 1, with SmaAd left out of AdsSetting.
        Game.Start(wwwRoot: Game.Server(0, 1, -1));
        Game.Do("wait 2");
        Assert.True(AdStirIntegration.instance.loaded);
        Assert.Equal(0, Game.Count("[Tapjoy] request placement_video_android"));
        // A simulated AdStir failure hands the load on to Tapjoy.
        AdStirIntegration.instance.OnFailToLoad(1);
        Assert.Equal(1, Game.Count("[Tapjoy] request placement_video_android"));
        AdsController.instance.LoadVideoAdsReserve();
        Assert.Contains("全部エラーだったのでリターンしたよ", Game.Output.ToString());
    }

    [Fact]
    public void AVideoAskedForBeforeItIsReadyGivesTheFailureDialogAfterTenSeconds()
    {
        // Tapjoy is left out and AdStir is not yet loaded at 0.3 s.
        Game.Start(wwwRoot: Game.Server(-1, 1, 0));
        Game.Do("wait 0.3");
        Assert.False(AdStirIntegration.instance.loaded);
        Game.Do("send AdsController ShowVideoAds", "wait 9");
        // At 9 s no dialog is open; by 11 s one is, so the timeout falls between the two.
        Assert.Equal(0, DialogManager.Instance.OpenCount);
        Game.Do("wait 2");
        Assert.StartsWith("動画の読み込みに失敗しました", DialogManager.Instance.Top);
        Assert.True(BGMManager.instance.audioSource.isPlaying);
    }

    [Theory]
    [InlineData(1, 0, 0, "[Nend] banner shown", "[Nend] interstitial shown")]
    [InlineData(0, 1, 0, "[ADG] banner shown", "[ADG] interstitial shown")]
    [InlineData(0, 0, 1, "[Eball] banner shown", "[Nend] interstitial shown")]
    public void TheBannerAndInterstitialAreOfTheKindAdsSettingPicks(int nend, int adg, int eball, string banner, string interstitial)
    {
        // Tapjoy is the only video network; the row picks the banner network.
        Game.Returning(null, Game.Server(1, 0, 0, nend, adg, eball));
        Game.Do("wait 1");
        Assert.Equal(1, Game.Count(banner));
        Game.Do("send uiroot/MainWin OnClickMenu");
        Assert.Equal(1, Game.Count(interstitial));
        AdsController.instance.HideBanner();
        Assert.Equal(1, Game.Count(banner.Replace("shown", "hidden")));
        AdsController.instance.ShowBanner();
        Assert.Equal(2, Game.Count(banner));
        // Each resume after a pause shows one interstitial, so two pause/resume pairs give two.
        Game.Do("pause", "resume", "pause", "resume");
        Assert.Equal(2, Game.Count("showInterstitialV2"));
    }

    [Fact]
    public void TheStudioAdOpensEveryMinuteOnceTheStoryIsComplete()
    {
        Game.Returning();
        // Together with the 4 s that Returning waits, this is 61 s after boot.
        Game.Do("wait 57");
        var ad = Game.Find("uiroot/ZenroTroStartAd(Clone)").GetComponent<ZenroTroStartAd>();
        Assert.True(ad.AdImege.enabled);
        // The ad image comes from the content server copy, whose picture is 8 pixels wide.
        Assert.Equal(8, ad.AdImege.sprite.texture.width);
        Game.Do("send uiroot/ZenroTroStartAd(Clone) OnClickImage");
        Assert.Contains("[OpenURL] https://play.google.com/store/apps/details?id=", Game.Output.ToString());
        Game.Do("send uiroot/ZenroTroStartAd(Clone) OnCloseButtonLocal", "wait 1");
        Assert.False(Game.Find("uiroot/ZenroTroStartAd(Clone)"));
        Game.Do("wait 60");
        Assert.True(Game.Find("uiroot/ZenroTroStartAd(Clone)"));
    }

    [Fact]
    public void WithoutTheContentServerTheGameRunsOnItsFallbacks()
    {
        // An empty temporary folder stands in as the content root, so every server file fails to
        // load.
        Game.Returning(null, Directory.CreateTempSubdirectory("empty").FullName);
        Game.Do(Game.Nora);
        Assert.Equal(1, Game.Data.currentExp);
        int loads = Game.Count("[Tapjoy] request placement_video_android");
        // A resume still requests a Tapjoy video with no AdsSetting to read.
        Game.Do("pause", "resume");
        Assert.Equal(loads + 1, Game.Count("[Tapjoy] request placement_video_android"));
        Game.Do("wait 60");
        Assert.False(Game.Find("uiroot/ZenroTroStartAd(Clone)").GetComponent<ZenroTroStartAd>().AdImege.enabled);
        Game.Do(Game.Nora);
        Assert.Equal(2, Game.Data.currentExp);
    }

    [Fact]
    public void TheOlderAdComponentsRunOnTheSameStandIns()
    {
        // Tapjoy is the only video network in AdsSetting.
        Game.Returning(null, Game.Server(1, -1, -1));
        var ads = new GameObject("OldAds");
        var bannerObj = new GameObject("OldBanner");
        bannerObj.AddComponent<NendUnityPlugin.AD.NendAdBanner>();
        var old = ads.AddComponent<AdsControllerOldver>();
        old.nendBannerObj = bannerObj;
        var inter = new GameObject("Inter");
        var fish = new GameObject("Fish");
        var book = new GameObject("Book");
        var loop = inter.AddComponent<InterAdsController>();
        (loop.InterAdsObj, loop.InterAdsObj2, loop.rest_interval, loop.disp_interval) = (fish, book, 1, 2);
        new GameObject("Rect").AddComponent<EballIntRectangleViewObject>().gameObject.AddComponent<EballIntRectangle>();
        Game.Do("wait 1.5");
        Assert.Contains("[ADG] banner shown", Game.Output.ToString());
        Assert.True(fish.activeSelf != book.activeSelf);
        Game.Do("wait 2");
        Assert.False(fish.activeSelf || book.activeSelf);
        // The click opens a dialog, which is answered with OK.
        Game.Do("send Inter OnClickButton", "dialog ok");
        Assert.Contains("[OpenURL] https://play.google.com/store/apps/developer?id=Example+Studio", Game.Output.ToString());
        Assert.Contains("IntRectangleDidFinishLoad", Game.Output.ToString());

        Game.Do("wait 3");
        old.Show_VideoAds();
        Game.Do("wait 4");
        Assert.Equal(1, Game.Count("[Tapjoy] video complete"));
        // The Tapjoy reward from the older controller raises maximum life above 30.
        Assert.True(Game.Data.maxLife > 30);
        old.showInterstitial();
        Assert.Equal(1, Game.Count("[ADG] interstitial shown"));

        // An Eball banner (kind 4 here) shows again after it was hidden.
        (old.bannerKind, old.EBallBanner) = (4, new GameObject("OldEball").AddComponent<EballBannerViewObject>());
        old.EBallBanner.Load();
        Game.Do("wait 1.5");
        old.bannerHide();
        old.bannerShow();
        Assert.Equal(1, Game.Count("[Eball] banner shown"));
    }
}
