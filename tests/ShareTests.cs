/*
 * Covers the comeback story list, side stories, screenshot sharing and review requests on a
 * returning save. Windows are opened through UI messages, and their texts are read by path, with
 * same-named clone rows picked by an index in brackets. Several checks rely on timing: replays and
 * side stories close after their waits, restore bgm1 and clear the row's tap lock.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Comeback and side stories, sharing a screenshot, review requests.
public class ShareTests
{
    const string Window = "uiroot/ComebackWindow(Clone)";
    const string Rows = Window + "/Scroll/Scrollview/content/";

    [Fact]
    public void ComebackListsClearedStagesAndReplaysOneThenFreesTheRow()
    {
        Game.Returning();
        Game.Do("send uiroot/BottomButtonController OnClickBtn1 1", "wait 1");
        // Row index n is stage n + 1: row [2] shows stage 3's description, and row [3], beyond the
        // save's progress, shows seven question marks.
        Assert.Equal(StageData.MasterByID(3).description, Game.Text(Rows + "ComebackRow(Clone)[2]"));
        Assert.Equal("???????", Game.Text(Rows + "ComebackRow(Clone)[3]"));
        Assert.Equal("27%", Game.Text(Window + "/CompNumText"));
        // In this save the mode switch only shows dialog 2204, and mode stays 0.
        Game.Do("send " + Window + " OnClickChangeMode");
        Assert.Equal(TextData.MasterByID(2204).text, DialogManager.Instance.Top);
        Assert.Equal(0, ComebackStoryController.instance.mode);

        // Row [1] replays stage 2 with its first text's colons as CRLF. The row stays locked while
        // the story plays. By about 19 s the story has closed, the lock has cleared, the backdrop
        // is hidden and bgm1 plays again.
        Game.Do("dialog ok", "send " + Rows + "ComebackRow(Clone)[1] OnClick", "wait 1");
        var row = Host.Find(Rows + "ComebackRow(Clone)[1]").GetComponent<ComebackStoryItem>();
        Assert.True(row.tapDisableFlg);
        Assert.Equal(TextManageData.GetByStage(2)[0].text.Replace(":", "\r\n"), Game.Text("uiroot/story/elementRoot/BookTextElement"));
        Game.Do("wait 3");
        Assert.True(row.tapDisableFlg);
        Assert.True(Game.Find("uiroot/story"));
        Game.Do("wait 15");
        Assert.False(Game.Find("uiroot/story"));
        Assert.False(row.tapDisableFlg);
        Assert.False(ComebackStoryController.instance.CBWinBG.activeSelf);
        Assert.Equal("bgm1", BGMManager.instance.audioSource.clip.name);
    }

    [Fact]
    public void SideStoriesOpenAfterAClearScrollWithTheirMusicAndTheMusicReturns()
    {
        // Two of the eleven side stories are open, so completion reads 2 / 11 ≈ 18%; row [0] is
        // closed and row [3] shows story 4's title.
        Game.Returning(d => { d.clearCount = 1; d.sideStoryOpen = new[] { 0, 1, 0, 1, 0, 0, 0, 0, 0, 0, 0 }; });
        Game.Do("send uiroot/BottomButtonController OnClickBtn1 1", "wait 1", "send " + Window + " OnClickChangeMode");
        Assert.Equal("18%", Game.Text(Window + "/CompNumText"));
        Assert.Equal("???????", Game.Text(Rows + "SideStoryRow(Clone)[0]"));
        Assert.Equal(SideStoryData.MasterByID(4).title, Game.Text(Rows + "SideStoryRow(Clone)[3]"));
        // Story 4 shows its text and its own BGM; after 25 s its window is gone, bgm1 is back and
        // the row can be tapped again.
        Game.Do("send " + Rows + "SideStoryRow(Clone)[3] OnClick", "wait 2");
        Assert.Equal(SideStoryData.MasterByID(4).text, Game.Text("uiroot/SideStoryWin(Clone)/scrollArea"));
        Assert.Equal(SideStoryData.MasterByID(4).bgm, BGMManager.instance.audioSource.clip.name);
        Game.Do("wait 25");
        Assert.False(Game.Find("uiroot/SideStoryWin(Clone)"));
        Assert.Equal("bgm1", BGMManager.instance.audioSource.clip.name);
        Assert.False(Host.Find(Rows + "SideStoryRow(Clone)[3]").GetComponent<SideStoryItem>().tapDisableFlg);
    }

    [Fact]
    public void ShareCapturesShowsTheScaledPictureSendsAndGivesOneCanPerBoostTime()
    {
        Game.Returning();
        var path = Application.persistentDataPath;
        // Sharing must save screenshot.png in the persistent data folder and show it scaled to
        // 325×577.
        Game.Do("send uiroot/MenuWin OnClickShare", "wait 3");
        Assert.True(File.Exists(Path.Combine(path, "screenshot.png")));
        var sprite = Game.Find("uiroot/ScreenshotView(Clone)/ssImage").GetComponent<Image>().sprite;
        Assert.Equal((325, 577), (sprite.texture.width, sprite.texture.height));
        // The share log carries stage 1's share text and the file path joined with a double slash.
        Game.Do("send uiroot/ScreenshotView(Clone) socialSend", "wait 1");
        Assert.Contains("[Share] " + StageData.MasterByID(1).shareText, Game.Output.ToString());
        Assert.Contains(path + "//screenshot.png", Game.Output.ToString());
        // Closing destroys both the sprite and its texture. The first share grants one can, shows
        // the gift dialog and sets the boost time 3590 to 3600 s ahead.
        Game.Do("send uiroot/ScreenshotView(Clone) closeWindow", "wait 1");
        Assert.False(sprite || sprite.texture);
        Assert.Equal(1, Game.Data.itemNum);
        Assert.Equal("回復かんづめを１個プレゼントしました！", DialogManager.Instance.Top);
        Assert.InRange(Game.Data.boostAvailavleTime - TimeHelper.TickSec(), 3590, 3600);

        // A second share within that hour grants nothing and opens no dialog; the main window must
        // end with no y rotation.
        Game.Do("dialog ok", "send Screenshot OnClickTest", "wait 1");
        Assert.False(Game.Find("uiroot/ScreenshotView(Clone)"));
        Game.Do("send uiroot/BottomButtonController OnClickShare", "wait 3", "send uiroot/ScreenshotView(Clone) socialSend", "wait 1", "send uiroot/ScreenshotView(Clone) closeWindow", "wait 1");
        Assert.Equal(1, Game.Data.itemNum);
        Assert.Equal(0, DialogManager.Instance.OpenCount);
        Assert.Equal(0, Main.instance.MainWin.transform.localEulerAngles.y);
    }

    [Fact]
    public void ReviewYesOpensTheStoreAndTheNextResumeGivesACanNoNeverAsksAgain()
    {
        Game.Returning();
        // Yes opens the Android store page. The next pause and resume grants one can with a thanks
        // dialog, and a further pause and resume grants no second can.
        Game.Do("send uiroot/MenuWin OnClickReview", "wait 1");
        Assert.True(Game.Find("uiroot/ReviewDialog(Clone)/presentMessageText"));
        Game.Do("send uiroot/ReviewDialog(Clone) OnClickYes", "wait 1");
        Assert.Contains("[OpenURL] https://play.google.com/store/apps/details?id=com.Zenrotro.Nora&hl=ja", Game.Output.ToString());
        Assert.False(Game.Find("uiroot/ReviewDialog(Clone)"));
        Game.Do("pause", "resume");
        Assert.Equal(1, Game.Data.itemNum);
        Assert.Contains("レビューありがとうございます", DialogManager.Instance.Top);
        Game.Do("dialog ok", "pause", "resume");
        Assert.Equal(1, Game.Data.itemNum);

        Game.Returning();
        // Cancelling the review request sets appReviewNeverShow, after which ReviewRequest opens
        // no dialog.
        ReviewRequestHelper.ReviewRequest();
        Assert.Equal(TextData.MasterByID(11).text, DialogManager.Instance.Top);
        Game.Do("dialog cancel");
        Assert.True(Game.Data.appReviewNeverShow);
        ReviewRequestHelper.ReviewRequest();
        Assert.Equal(0, DialogManager.Instance.OpenCount);

        var links = new GameObject("Links");
        var open = links.AddComponent<OpenURLClick>();
        // platform and url are parallel arrays; the click must open the Android entry and set
        // appReview, and the recommend controller logs its own page.
        open.platform = new[] { RuntimePlatform.IPhonePlayer, RuntimePlatform.Android };
        open.url = new[] { "https://apps.apple.com/nora", "https://play.google.com/nora" };
        links.AddComponent<RecommendController>();
        Game.Do("send Links OnClick");
        Assert.True(Game.Data.appReview);
        Assert.Contains("[OpenURL] https://play.google.com/nora", Game.Output.ToString());
        Assert.Contains("[OpenURL] https://play.google.com/store/apps/developer?id=Example+Studio", Game.Output.ToString());
    }
}
