/*
 * Exercises the game's standalone components: the debug window, scene loaders, timers, screen
 * fitters, sorting, animations, dialogs, helpers, master data and user data. Most of these are
 * built on a new GameObject through Add. Each test first resets shared state through
 * Game.Returning or Game.Start. It then advances time and sends messages with Game.Do command
 * strings such as "wait 0.5" and "send Name Method". It checks component fields, Game.Data or the
 * Game.Output log. Game.Data, Main.instance and the singletons are shared, so each assertion
 * depends on the commands issued before it in the same test.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Debug tools, scene helpers, helpers and data calls, each in an object made up for it.
public class HelperTests
{
    /// <summary>
    /// Creates a GameObject with the given name and returns the added component. The name matters
    /// because the tests address objects by it in "send" commands and in Game.Find.
    /// </summary>
    static T Add<T>(string name) where T : Component { return new GameObject(name).AddComponent<T>(); }

    /// <summary>
    /// Builds a DebugWindow with every field it reads filled in: the menu object, the stage label,
    /// and the exp input field with its own text component. The short wait lets the component's
    /// start-up run before any message is sent. The test builds a new window after destroying the
    /// old one and again after a scene load.
    /// </summary>
    static DebugWindow DebugTools()
    {
        var debug = Add<DebugWindow>("Debug");
        debug.menuObj = new GameObject("DebugMenu");
        debug.StageLabel = Add<Text>("StageLabel");
        debug.expInputField = Add<InputField>("ExpInput");
        debug.expInputField.textComponent = Add<Text>("ExpText");
        Game.Do("wait 0.1");
        return debug;
    }

    [Fact]
    public void DebugWindowChangesTheSaveJumpsStagesAndTriggersAds()
    {
        // Starts from a returning save made by Game.Server(1, 0, 0); the clear-point check further
        // down reads stage 1 master data against it.
        Game.Returning(null, Game.Server(1, 0, 0));
        var debug = DebugTools();
        Game.Do("send Debug MenuOnClick");
        Assert.True(debug.menuObj.activeSelf);
        // All four clicks run before any check, so the tuple below asserts their combined effect
        // on the save, not each step alone.
        Game.Do("send Debug ItemButtonOnClick", "send Debug ItemExp2ButtonOnClick", "send Debug MaxHPButtonOnClick", "send Debug upbuttonOnClick");
        Assert.Equal((1, true, 10000, 1), (Game.Data.itemNum, Game.Data.doubleExp, Game.Data.maxLife, Game.Data.currentExp));
        // The banner count is read first so the check is relative: across ShowBanner, the movie
        // call and the four-second wait, exactly one more banner must be shown.
        int banners = Game.Count("banner shown");
        Game.Do("send Debug ShowBanner", "send Debug TapjoyMovieShow", "wait 4");
        Assert.Equal(banners + 1, Game.Count("banner shown"));
        // BeforeClearButton must leave current exp exactly one point below stage 1's clear point.
        Game.Do("send Debug BeforeClearButton");
        Assert.Equal(StageData.MasterByID(1).clearpoint - 1, Game.Data.currentExp);
        // The reset is detected only through the cache-cleanup line in Game.Output; the window is
        // then destroyed so the stage part starts from a fresh one.
        Game.Do("send Debug ResetButtonOnClick");
        Assert.Contains("[Caching] cache cleaned", Game.Output.ToString());
        UnityEngine.Object.Destroy(debug.gameObject);

        debug = DebugTools();
        // StageChange takes a step argument; the sequence 0, 0, 1, 0 must leave the label at "3",
        // and that is the stage JumpStage moves to.
        Game.Do("send Debug StageChange 0", "send Debug StageChange 0", "send Debug StageChange 1", "send Debug StageChange 0");
        Assert.Equal("3", debug.StageLabel.text);
        // The jump loads the Main scene and sets stage 3, tutorial progress 999, and story
        // progress to the last TextManageData entry for stage 3, scene 2 at 0 points.
        Game.Do("send Debug JumpStage", "wait 1");
        Assert.Equal((3, 999, TextManageData.GetLastByStageAndSceneAndPoints(3, 2, 0).id), (Game.Data.stage, Game.Data.tutoProgress, Game.Data.textManageProgress));
        Assert.Equal("Main", Application.loadedLevelName);
        debug = DebugTools();
        // The amount is set on the input field's text component. After adding 30, story progress
        // must match the last stage 3, scene 2 entry at 30 points, so exp and story move together.
        debug.expInputField.textComponent.text = "30";
        Game.Do("send Debug OnInputFieldAddExp", "wait 1");
        Assert.Equal(30, Game.Data.currentExp);
        Assert.Equal(TextManageData.GetLastByStageAndSceneAndPoints(3, 2, 30).id, Game.Data.textManageProgress);
    }

    [Fact]
    public void SceneLoadersWaitForTheirTimeOrTouchThenLoadTheirScene()
    {
        Game.Returning();
        // AllowTime 1 blocks input for the first second. The OnClick at 0.1 s must leave
        // Main.instance unchanged, while the touch after 1.2 s reloads Main.
        var loader = Add<LoadScene>("Loader");
        (loader.Target, loader.OnClickLoad, loader.AllowTime) = ("Main", true, 1f);
        // A scene load is detected by Main.instance changing identity, so the current instance is
        // captured before each trigger.
        var main = Main.instance;
        Game.Do("wait 0.1", "send Loader OnClick", "wait 0.1");
        Assert.Same(main, Main.instance);
        Game.Do("wait 1", "send Loader OnMouseUpAsButton", "wait 0.1");
        Assert.NotSame(main, Main.instance);

        main = Main.instance;
        // A time-driven loader with LoadTime 2 must not have loaded at 1 s and must have loaded by
        // 2.2 s.
        Add<LoadScene>("Timed").OnTimeLoad = true;
        Game.Find("Timed").GetComponent<LoadScene>().Target = "Main";
        Game.Find("Timed").GetComponent<LoadScene>().LoadTime = 2;
        Game.Do("wait 1");
        Assert.Same(main, Main.instance);
        Game.Do("wait 1.2");
        Assert.NotSame(main, Main.instance);

        main = Main.instance;
        // The title screen must show IF_title1 within the first second and load the next scene by
        // about 6.1 s. The arrival screen, given its text object, must also load within 6.1 s.
        var title = Add<TitleController>("Title");
        title.TitleImage = Add<Image>("TitleImage");
        Game.Do("wait 1");
        Assert.Equal("IF_title1", title.TitleImage.sprite.name);
        Game.Do("wait 5.1");
        Assert.NotSame(main, Main.instance);
        main = Main.instance;
        Add<ArrivalController>("Arrival").arrivalText = new GameObject("ArrivalText");
        Game.Do("wait 6.1");
        Assert.NotSame(main, Main.instance);
    }

    [Fact]
    public void TimersSpansAndClicksShowHideAndDestroy()
    {
        Game.Returning();
        var timer = Add<ActiveByTimer>("Timer");
        (timer.StartAt, timer.EndAt, timer.target) = (1, 2, new GameObject("Shown"));
        var span = Add<ActiveBySpan>("Span");
        (span.target, span.list) = (new GameObject("Spanned"), new[] { new Vector2(0.5f, 1f), new Vector2(2f, 3f) });
        Add<DestroyByTime>("Short").time = 1.5f;
        var click = Add<ClickToDestroy>("Click");
        click.target = new GameObject("Clicked");
        // The pursuit controller's target blinks: it must be shown at 1.3 s and hidden at 1.8 s.
        var pursuit = Add<PursuitController>("Pursuit");
        pursuit.targetObj = new GameObject("Blink");
        // The clock for the checks below reads 0.1, 0.7, 1.3, 1.8 and 2.3 s. The timer target
        // (window 1 to 2) is hidden at 0.1 and shown at 1.3. The span target follows its windows
        // 0.5–1 and 2–3: shown at 0.7, hidden at 1.3, shown again at 2.3. Short (1.5) is gone by
        // 1.8, and the Timer object itself is gone by 2.3.
        Game.Do("wait 0.1");
        Assert.False(timer.target.activeSelf);
        Assert.False(span.target.activeSelf);
        Game.Do("wait 0.6");
        Assert.True(span.target.activeSelf);
        Game.Do("wait 0.6");
        Assert.True(timer.target.activeSelf);
        Assert.False(span.target.activeSelf);
        Assert.True(pursuit.targetObj.activeSelf);
        Game.Do("wait 0.5");
        // Assert.False on a UnityEngine.Object uses Unity's overloaded bool conversion, which is
        // false for a destroyed object, so these lines check destruction.
        Assert.False(Game.Find("Short"));
        Assert.False(pursuit.targetObj.activeSelf);
        Game.Do("wait 0.5");
        Assert.False(Game.Find("Timer"));
        Assert.True(span.target.activeSelf);
        // The click must destroy the separate target object.
        Game.Do("send Click OnClick");
        Assert.False(click.target);
    }

    [Fact]
    public void ScreenFittersSetCameraRectResolutionFontAndTextureSizes()
    {
        Game.Returning();
        var camera = Add<Camera>("LetterboxCamera");
        // RunAtOnce makes the letterbox apply in the first frame. A 3:4 aspect must give a
        // viewport height of 0.751, centred vertically since (1 − 0.751) / 2 = 0.1245, after which
        // the component is gone.
        var letterbox = camera.gameObject.AddComponent<CameraLetterbox>();
        (letterbox.aspect, letterbox.RunAtOnce) = (new Vector2(3, 4), true);
        var text = Add<GUIText>("Label");
        // The fixer turns a size fraction into a pixel font size; 0.05 must give 56 at the screen
        // size in effect.
        var fixer = text.gameObject.AddComponent<guiTextSizeFixer>();
        fixer.size = 0.05f;
        var texture = Add<GUITexture>("Picture");
        texture.texture = new Texture2D(100, 50);
        // The 100×50 texture keeps its 2:1 ratio at 227.2×113.6 pixels. CENTER puts x at minus
        // half the width (−113.6), and BOTTOM puts y at 0.
        var textureFixer = texture.gameObject.AddComponent<guiTextureSizeFixer>();
        (textureFixer.size, textureFixer.anchorX, textureFixer.anchorY) = (0.1f, guiTextureSizeFixer.ANCHOR_X.CENTER, guiTextureSizeFixer.ANCHOR_Y.BOTTOM);
        Game.Do("wait 0.1");
        Assert.Equal(0.751, camera.rect.height, 3);
        Assert.Equal(0.1245, camera.rect.y, 3);
        Assert.Null(camera.GetComponent<CameraLetterbox>());
        Assert.Equal(56, text.fontSize);
        Assert.Equal(-113.6, texture.pixelInset.x, 3);
        Assert.Equal(0, texture.pixelInset.y, 3);
        Assert.Equal(227.2, texture.pixelInset.width, 3);
        Assert.Equal(113.6, texture.pixelInset.height, 3);

        // An initiater with scale 568 must set the resolution to 320×568.
        Add<ApplicationInitiater>("Initiater").scale = 568;
        Game.Do("wait 0.1");
        Assert.Equal((320, 568), (Screen.width, Screen.height));
    }

    [Fact]
    public void SortingOrdersFollowLayersAndHeight()
    {
        Game.Returning();
        var go = new GameObject("Sprite");
        var renderer = go.AddComponent<SpriteRenderer>();
        // ZOrder2D derives sortingOrder from height and offset; at y = 2 with offset 0.5 it must
        // give 750.
        go.AddComponent<ZOrder2D>().offset = 0.5f;
        go.transform.position = new Vector3(0, 2, 0);
        var layered = new GameObject("Layered");
        layered.AddComponent<SpriteRenderer>();
        // SortingLayer must copy its layer name and order onto the renderer of the same object.
        var sorting = layered.AddComponent<SortingLayer>();
        sorting.LayerName = "Front";
        sorting.OrderInLayer = 7;
        var setter = Add<SpriteRenderer>("Setter");
        setter.sortingLayerName = "Back";
        // The setter must move the renderer from the Back layer to Default.
        setter.gameObject.AddComponent<SortingLayerSetter>();
        Game.Do("wait 0.1");
        Assert.Equal(750, renderer.sortingOrder);
        Assert.Equal(("Front", 7), (layered.GetComponent<Renderer>().sortingLayerName, layered.GetComponent<Renderer>().sortingOrder));
        Assert.Equal("Default", setter.sortingLayerName);
    }

    [Fact]
    public void PictureAnimationsAndMovingCharactersChangeOverTime()
    {
        Game.Returning();
        // The splash cycles only elements 1 to 2 of its three sprites, so splash_0 must never be
        // seen.
        var splash = Add<Image>("Splash").gameObject.AddComponent<SplashPrefabAnime>();
        (splash.sprites, splash.startElement, splash.endElement, splash.delay) = (Sprites("splash", 3), 1, 2, 0.5f);
        var sprite = Add<SpriteRenderer>("Walker");
        sprite.gameObject.AddComponent<SpriteAnimation>().sprites = Sprites("walk", 2);
        // Nora2 is loaded as a prefab child of the UI root; Show and Animation are coroutines and
        // run only once started on the component.
        var nora = UGUITools.LoadAndAddChild(Main.instance.uiroot, "BookImage/nora_walk").GetComponent<Nora2>();
        nora.StartCoroutine(nora.Show(TextManageData.MasterByID(4)));
        nora.StartCoroutine(nora.Animation());
        var full = Add<Image>("Full").gameObject.AddComponent<FullCharactor>();
        // With these arguments the face sprite must be full_char_5_0; ChangeFace(2, 3) later
        // switches it to full_char_5_3.
        full.setChar(2, 5, 1, -300);
        var balloon = Add<Image>("Balloon").gameObject.AddComponent<EatFukidashi>();
        balloon.Action(40, 60, "fukidashi_1");
        Assert.Equal("full_char_5_0", full.GetComponent<Image>().sprite.name);
        full.ChangeFace(2, 3);
        full.Move(100, 0.5f);
        // Sampling every 0.05 s for 2.5 s collects each sprite name shown. The sorted set must
        // equal exactly these six names, so an extra or missing frame fails.
        var seen = new System.Collections.Generic.HashSet<string>();
        for (int i = 0; i < 50; i++)
        {
            Game.Do("wait 0.05");
            seen.UnionWith(new[] { splash.GetComponent<Image>().sprite.name, sprite.sprite.name, nora.GetComponent<Image>().sprite.name });
        }
        Assert.Equal(new[] { "nora_walk_1", "nora_walk_2", "splash_1", "splash_2", "walk_0", "walk_1" }, seen.OrderBy(n => n));
        Assert.Equal("full_char_5_3", full.GetComponent<Image>().sprite.name);
        Assert.Equal(100, full.transform.localPosition.x, 3);
        // Shake moves the character off x = 100 while running. After the 3-second wait it is back
        // at 100, the balloon sits at 40, 60 and Nora has faded fully in.
        full.Shake(0.5f);
        Game.Do("wait 0.3");
        Assert.NotEqual(100, full.transform.localPosition.x);
        Game.Do("wait 3");
        Assert.Equal((100f, 40f, 60f), (full.transform.localPosition.x, balloon.transform.localPosition.x, balloon.transform.localPosition.y));
        Assert.Equal(1f, nora.GetComponent<CanvasGroup>().alpha);
    }

    /// <summary>
    /// Loads count sprites named name_0 up to name_(count − 1) from Resources; a missing one is
    /// null in the array.
    /// </summary>
    static Sprite[] Sprites(string name, int count) { return Enumerable.Range(0, count).Select(i => Resources.Load<Sprite>(name + "_" + i)).ToArray(); }

    [Fact]
    public void WindowsDialogsMessagesAndTheBroadcasterDoTheirWork()
    {
        Game.Returning();
        var setting = Add<SettingWindow>("Setting");
        (setting.TitleLabel, setting.Label1, setting.Label2) = (Add<Text>("T"), Add<Text>("L1"), Add<Text>("L2"));
        // Setup with mode 1 must place the yes and no buttons at −110 and 110 and show the
        // question text; the yes handler is checked only after OnClickYes.
        var dialog = Add<NormalDialogWindow>("NormalDialog");
        (dialog.DialogText, dialog.YButton, dialog.NButton) = (Add<Text>("DialogText"), Add<Image>("Y"), Add<Image>("N"));
        bool yes = false;
        dialog.onClickYesButton += () => yes = true;
        dialog.Setup(1, "いいですか?");
        var message = Add<SPMsgController>("Message");
        message.imgObj = Add<Image>("MessageImage").gameObject;
        // SetGray must turn (0.9, 0.6, 0.3) into (0.3, 0.2, 0.1), a third of each channel, and
        // scroll(100) must move the message to y = −125.
        message.SetImage("msg_1", new Color(0.9f, 0.6f, 0.3f));
        message.SetGray();
        message.scroll(100);
        // After a change time of 2 and a 2.2 s wait, the talker switch must be complete: sprite
        // sumaho1_0, images at 172 and −333, and animId 1.
        var caster = Add<Broadcaster>("Caster");
        (caster.yuruImg, caster.kareImg, caster.changeTime) = (Add<Image>("Yuru"), Add<Image>("Kare"), 2f);
        // Touching the sencer must cut the ad countdown from 30 to below 1 within half a second.
        Add<TapSencer>("Sencer");
        AdsController.instance.zenroTroAdsSec = 30;
        Game.Do("send Sencer OnMouseDown", "wait 0.5");
        Assert.True(AdsController.instance.zenroTroAdsSec < 1);
        Assert.Equal(TextData.MasterByID(5).text, setting.Label1.text);
        Assert.Equal((-110f, 110f, "いいですか?"), (dialog.YButton.transform.localPosition.x, dialog.NButton.transform.localPosition.x, dialog.DialogText.text));
        Assert.Equal((0.3f, 0.2f, 0.1f), (message.imgObj.GetComponent<Image>().color.r, message.imgObj.GetComponent<Image>().color.g, message.imgObj.GetComponent<Image>().color.b), new Tolerance());
        Assert.Equal(-125f, message.transform.localPosition.y, 3);
        caster.Init();
        caster.ChangeTalker(1);
        Game.Do("wait 2.2");
        Assert.Equal(("sumaho1_0", 172f, -333f, 1), (caster.yuruImg.sprite.name, caster.kareImg.transform.localPosition.x, caster.yuruImg.transform.localPosition.x, caster.animId));
        Game.Do("send NormalDialog OnClickYes", "send Setting OnClickEnter");
        Assert.True(yes);
        Assert.False(Game.Find("NormalDialog") || Game.Find("Setting"));
        // From y = −700, one more scroll of 100 must destroy the message.
        message.transform.localPosition = new Vector3(0, -700, 0);
        message.scroll(100);
        Game.Do("wait 0.1");
        Assert.False(message);
    }

    /// <summary>
    /// Compares float triples channel by channel within 1e-4, for colour values that come out of
    /// arithmetic slightly off.
    /// </summary>
    class Tolerance : System.Collections.Generic.IEqualityComparer<(float, float, float)>
    {
        public bool Equals((float, float, float) a, (float, float, float) b)
        {
            return Math.Abs(a.Item1 - b.Item1) < 1e-4 && Math.Abs(a.Item2 - b.Item2) < 1e-4 && Math.Abs(a.Item3 - b.Item3) < 1e-4;
        }

        /// <summary>
        /// A constant hash keeps hashing consistent with the tolerant Equals, since tuples within
        /// 1e-4 of each other could otherwise hash differently.
        /// </summary>
        public int GetHashCode((float, float, float) v) { return 0; }
    }

    [Fact]
    public void StageEndScreensReturnToMain()
    {
        Game.Returning();
        // The loading text turns colons into line breaks. SetProgress(0, 1, 1) must bring
        // fillAmount to 1 within 1.1 s.
        var next = Add<NextStageProcess>("Next");
        (next.ProgressImg, next.nextButtonText, next.loadingText, next.nextButton) = (Add<Image>("Progress"), Add<Text>("NextText"), Add<Text>("Loading"), new GameObject("NextButton"));
        next.FGImage = Add<Image>("FG").gameObject;
        next.FGImage.AddComponent<FadeUIImage>();
        Add<ClearBonusWinController>("Bonus");
        Game.Do("wait 0.1");
        Assert.Equal(TextData.MasterByID(36).text, next.nextButtonText.text);
        Assert.Equal(StageData.MasterByID(1).loadingText.Replace(":", "\n"), next.loadingText.text);
        next.SetProgress(0, 1, 1);
        Game.Do("wait 1.1");
        Assert.Equal(1f, next.ProgressImg.fillAmount);
        var main = Main.instance;
        // The next button must hide within a second of the click, and Main must reload by about
        // 1.3 s.
        Game.Do("send Next nextButtonOnClick", "wait 1");
        Assert.False(next.nextButton.activeSelf);
        Game.Do("wait 0.3");
        Assert.NotSame(main, Main.instance);

        main = Main.instance;
        // A second bonus window's button must open dialog text 2205, and confirming that dialog
        // reloads Main.
        Add<ClearBonusWinController>("Bonus");
        Game.Do("send Bonus OnClickButton");
        Assert.Equal(TextData.MasterByID(2205).text, DialogManager.Instance.Top);
        Game.Do("dialog ok");
        Assert.NotSame(main, Main.instance);
    }

    [Fact]
    public void PrLinkLoadsItsPictureAndOpensThePlatformsUrl()
    {
        Game.Returning();
        var folder = Directory.CreateTempSubdirectory("pr").FullName;
        File.WriteAllText(Path.Combine(folder, "pr.txt"), "IPhonePlayer{https://apps.apple.com/pr}Android{https://play.google.com/pr}");
        File.WriteAllBytes(Path.Combine(folder, "pr.png"), new Texture2D(320, 100).EncodeToPNG());
        var target = Add<GUITexture>("PR");
        target.enabled = false;
        target.gameObject.AddComponent<PRTexture>();
        var back = Add<GUITexture>("PRBack");
        back.enabled = false;
        var pr = new GameObject("PRLoader");
        // The loader is inactive while its fields are assigned, so Unity runs its start-up only
        // once the URLs and targets are set.
        pr.SetActive(false);
        var loader = pr.AddComponent<LoadPR>();
        (loader.target, loader.blackback, loader.DataURL, loader.ImageURL) = (target, back, "file://" + folder + "/pr.txt", "file://" + folder + "/pr.png");
        pr.SetActive(true);
        Game.Do("wait 0.1");
        // A loaded 320×100 picture must enable both textures and scale the target to 2 in y.
        Assert.True(target.enabled && back.enabled);
        Assert.Equal(2f, target.transform.localScale.y);
        Assert.Equal(320, target.texture.width);
        // The click must open the Android entry from the data file.
        Game.Do("send PR OnMouseUpAsButton");
        Assert.Contains("[OpenURL] https://play.google.com/pr", Game.Output.ToString());
    }

    [Fact]
    public void HelpersFormatHashParseAndAnswerAsTheDevice()
    {
        Game.Start(boot: false);
        // toJPNumber groups by 億 and 万 and drops empty groups: 123456789 gives 1億2345万6789, 10000
        // gives 1万 with no trailing zero group, and 0 stays 0.
        Assert.Equal(("1億2345万6789", "1万", "0"), (NumberFormatHelper.toJPNumber(123456789), NumberFormatHelper.toJPNumber(10000), NumberFormatHelper.toJPNumber(0)));
        // ShortTime takes seconds: 30 gives <1m, 120 gives 2m, 7200 gives 2h, and 172800 gives 2d.
        Assert.Equal(new[] { "<1m", "2m", "2h", "2d" }, new long[] { 30, 120, 7200, 172800 }.Select(TimeHelper.ShortTime));
        Assert.InRange(TimeHelper.TickSec() - TimeHelper.TickSec(DateTime.Now), -1, 1);
        Assert.Equal("900150983cd24fb0d6963f7d28e17f72", StringHelper.MD5("abc"));
        Assert.Equal("ノラ", StringHelper.FromBase64(StringHelper.ToBase64("ノラ")));
        // RepString turns the colon line separator into CRLF.
        Assert.Equal("a\r\nb", StringHelper.RepString("a:b"));
        // Entries are key{value}; "b{2}bad}" yields b = 2, and the stray text adds no third entry.
        var table = HashtableHelper.ParseStrToTable("a{1}\r\nb{2}bad}");
        Assert.Equal(("1", "2", 2), ((string)table["a"], (string)table["b"], table.Count));
        Assert.Equal("ひとりぼっちのノラ", AppStringHelper.AppName);
        Assert.Equal(AppStringHelper.AndroidReviewURL, AppStringHelper.ReviewURL);
        Assert.StartsWith("https://", AppStringHelper.RecommendURL);
        // The device reports as non-Kindle Android, so the review URL must be the Android one.
        Assert.Equal((false, "Android"), (DeviceHelper.IsKindle, DeviceHelper.PlatformString));
        Assert.Equal("1.0", new AndroidVersionCheck().GetAppVersionName_Android());
        // The ad call is checked through the native method name it logs.
        GoodAdHelper.LoadShowGoodAd();
        Assert.Contains("com.revolabinc.goodad.goodADSDK.showInterstitialV2", Game.Output.ToString());

        var tagged = new GameObject("Tagged") { tag = "enemy" };
        GameObjectHelper.DestroyByTag("enemy");
        // Destroy takes effect at the end of a frame, so a frame is advanced before the tagged
        // object is checked.
        StandIn.Engine.Frame();
        Assert.False(tagged);

        var serialized = new Serialize.TableBase<string, int, Serialize.KeyAndValue<string, int>>();
        // The test fills the non-public list field through reflection, using both the (key, value)
        // constructor and the KeyValuePair constructor, then expects GetTable to map b to 2.
        typeof(Serialize.TableBase<string, int, Serialize.KeyAndValue<string, int>>).GetField("list", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
            .SetValue(serialized, new System.Collections.Generic.List<Serialize.KeyAndValue<string, int>> { new("a", 1), new(new System.Collections.Generic.KeyValuePair<string, int>("b", 2)) });
        Assert.Equal(2, serialized.GetTable()["b"]);
    }

    [Fact]
    public void EveryMasterLoadsFromResourcesAndFromItsUrlAndAnswersItsQueries()
    {
        Game.Start(boot: false);
        // Each of the twelve types has a static Masters field, LoadMasters and loadFromWWW, which
        // are found by reflection so one loop covers them all.
        var types = new[] { typeof(StageData), typeof(TextManageData), typeof(TextData), typeof(StoryCharData), typeof(FriendCharData), typeof(RareCharData),
            typeof(SideStoryData), typeof(StoryScriptData), typeof(InitPositionData), typeof(StageCharData), typeof(ChibiCharData), typeof(EventTextData) };
        foreach (var type in types)
        {
            var masters = type.GetField("Masters");
            type.GetMethod("LoadMasters").Invoke(null, null);
            var local = (Array)masters.GetValue(null);
            // Masters is cleared before the download so the length check cannot pass on the
            // Resources copy.
            masters.SetValue(null, null);
            var download = (IEnumerator)type.GetMethod("loadFromWWW").Invoke(null, null);
            // Draining the enumerator by hand runs the download to completion without a coroutine
            // host.
            while (download.MoveNext()) { }
            Assert.Equal(local.Length, ((Array)masters.GetValue(null)).Length);
        }
        var run = ZenroTroStartAdData.LoadMasters();
        while (run.MoveNext()) { }
        Assert.Equal(1, ZenroTroStartAdData.MasterByID(1).AndroidEnable);

        Assert.Equal(StageData.MasterByID(2), StageData.MasterByID(1).GetNext());
        Assert.Equal(4, TextManageData.GetLastByStageAndSceneAndPoints(1, 2, 0).id);
        Assert.Equal(TextManageData.MasterByID(3), TextManageData.MasterByID(4).GetPrev());
        // Page 1 of stage 2, scene 2 must hold only entries whose point equals the second distinct
        // point value in that scene.
        Assert.All(TextManageData.GetByStageAndSceneAndPage(2, 2, 1), m => Assert.Equal(TextManageData.GetByStageAndScene(2, 2).Select(x => x.point).Distinct().ElementAt(1), m.point));
        Assert.Equal(new[] { 0f, 180f, 600f, 700f }, new[] { TextManageData.MasterByID(1).x, TextManageData.MasterByID(1).y, TextManageData.MasterByID(1).width, TextManageData.MasterByID(1).height });
        // Colons must already be replaced in character texts.
        Assert.DoesNotContain(":", StoryCharData.MasterByID(1).text + RareCharData.MasterByID(1).text + FriendCharData.MasterByID(1).text);
        Assert.All(RareCharData.GetByRare(RareCharData.MasterByID(1).rare), r => Assert.Equal(RareCharData.MasterByID(1).rare, r.rare));
        Assert.All(SideStoryData.MasterByStageAndLoopCount(SideStoryData.MasterByID(1).stage, SideStoryData.MasterByID(1).loopCount), s => Assert.Equal(SideStoryData.MasterByID(1).stage, s.stage));
        // GetPlayerPosition may return null; ?? 0 lets a missing entry count as type 0.
        Assert.Equal(0, InitPositionData.GetPlayerPosition(InitPositionData.MasterByID(1).stage)?.type ?? 0);
        Assert.All(InitPositionData.GetMobPosition(1), p => Assert.Equal(2, p.type));
        var stageChar = StageCharData.MasterByID(1);
        Assert.Equal(stageChar, StageCharData.GetCharId(stageChar.stage, stageChar.target));
        Assert.Contains(stageChar, StageCharData.GetByStage(stageChar.stage));
        var chibi = ChibiCharData.MasterByID(1);
        Assert.Equal(chibi.charId, ChibiCharData.GetCharIDByStageAndTarget(chibi.stage, chibi.target));
        Assert.Equal(chibi, ChibiCharData.GetByStageAndCharIdAndTarget(chibi.stage, chibi.charId, chibi.target));
        Assert.Contains(EventTextData.Masters, e => e.faceList != null && e.faceList.Count > 0);
        // The ##nusi## placeholder must be replaced in every event text.
        Assert.DoesNotContain(EventTextData.Masters, e => e.eventText.Contains("##nusi##"));
        Assert.Equal(StoryScriptData.MasterByID(2), StoryScriptData.MasterByID(1).GetNext());
    }

    [Fact]
    public void UserDataCountsMovieRewardsPerDayAndSwitchesSettings()
    {
        Game.Start(boot: false);
        // A reset draws nextMaxMovieRewardCount from 14 to 17. ResetMovieRewardCount stamps today
        // as yyyyMMdd and keeps the count when called again that day. SetNextMaxMovieRewardCount
        // adds a further 14 to 17.
        UserData.ResetData();
        int first = UserData.instance.data.nextMaxMovieRewardCount;
        Assert.InRange(first, 14, 17);
        UserData.ResetMovieRewardCount();
        Assert.Equal(DateTime.Today.ToString("yyyyMMdd"), UserData.instance.data.nextMovieCountDate);
        int today = UserData.instance.data.nextMaxMovieRewardCount;
        Assert.InRange(today, 14, 17);
        UserData.ResetMovieRewardCount();
        Assert.Equal(today, UserData.instance.data.nextMaxMovieRewardCount);
        UserData.SetNextMaxMovieRewardCount();
        Assert.InRange(UserData.instance.data.nextMaxMovieRewardCount - today, 14, 17);
        // Each switch is called once; BGM and SE must end off and vibration on.
        UserData.SwitchBGMOnOff();
        UserData.SwitchSEOnOff();
        UserData.SwitchVIBEOnOff();
        Assert.Equal((false, false, true), (UserData.instance.data.BGMOn, UserData.instance.data.SEOn, UserData.instance.data.VIBEOn));
    }
}
