/*
 * Drives the shop, comeback notifications, the cloud backup and the tracker through the shared
 * Game harness and the store, notification and Parse libraries. An unpaid purchase ends in the
 * failure dialog, so each paid path calls SoomlaStore.PayNextPurchase right before its click.
 * Outcomes are read from Game.Data, the top dialog, the scheduled notification list, a Parse query
 * keyed by device id, and the Game.Output log.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Area730.Notifications;
using Nex8Tracking;
using Parse;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Purchases, comeback notifications, the cloud backup, tracking.
public class ServiceTests
{
    const string Shop = "uiroot/PurchaseWindow";

    /// <summary>
    /// Reaches the purchase window through the main menu; each two-second wait lets a window open
    /// before the next message.
    /// </summary>
    static void OpenShop() { Game.Do("send uiroot/MainWin OnClickMenu", "wait 2", "send uiroot/MenuWin OnClickPurchase", "wait 2"); }

    [Fact]
    public void PurchasesShowMarketPricesAnswerUnpaidAndRestoreWithItsDialog()
    {
        Game.Returning();
        OpenShop();
        // Prices shown come from the market: product 1 at ￥120 and product 5 at ￥4.
        Assert.Equal("￥120", Game.Find(Shop + "/Price1").GetComponent<Text>().text);
        Assert.Equal("￥4", Game.Find(Shop + "/Price5").GetComponent<Text>().text);
        // Unpaid, product 3 must show the failure dialog and grant nothing; the double-exp product
        // likewise leaves the flag off and its button in place.
        Game.Do("send " + Shop + " OnClickPurchaseButton3", "wait 2");
        Assert.Equal("購入に失敗しました。", DialogManager.Instance.Top);
        Assert.Equal(0, Game.Data.itemNum);
        Game.Do("dialog ok", "send " + Shop + " OnClickPurchaseButton1", "wait 2");
        Assert.False(Game.Data.doubleExp);
        Assert.True(Game.Find(Shop + "/ExpButton"));

        // Restore asks for confirmation first and, with nothing bought, completes without turning
        // on double exp.
        Game.Do("dialog ok", "send " + Shop + " OnClickRestore");
        Assert.Equal("本当に復元しますか？", DialogManager.Instance.Top);
        Game.Do("dialog ok", "wait 2");
        Assert.Equal("復元が完了しました。", DialogManager.Instance.Top);
        Assert.False(Game.Data.doubleExp);
    }

    [Fact]
    public void APaidPurchaseGrantsItemsOrDoubleExpAndHidesTheButtons()
    {
        Game.Returning();
        OpenShop();
        SoomlaStore.PayNextPurchase();
        // A paid product 5 grants 80 items. A paid product 1 turns on double exp and removes both
        // the exp and restore buttons, with no dialog opened.
        Game.Do("send " + Shop + " OnClickPurchaseButton5", "wait 2");
        Assert.Equal(80, Game.Data.itemNum);
        SoomlaStore.PayNextPurchase();
        Game.Do("send " + Shop + " OnClickPurchaseButton1", "wait 2");
        Assert.True(Game.Data.doubleExp);
        Assert.False(Game.Find(Shop + "/ExpButton"));
        Assert.False(Game.Find(Shop + "/RestoreButton"));
        Assert.Equal(0, DialogManager.Instance.OpenCount);

        // With one clear, the shop opened from the bottom bar has no restore button. After a
        // purchase, clearing the save flag and calling restoreItem must set double exp again while
        // the store balance stays 1.
        Game.Returning(d => d.clearCount = 1);
        Game.Do("send uiroot/BottomButtonController OnClickBtn1 2", "wait 1");
        Assert.False(Game.Find("uiroot/PurchaseWindow(Clone)/RestoreButton"));
        SoomlaStore.PayNextPurchase();
        Game.Do("send uiroot/PurchaseWindow(Clone) OnClickPurchaseButton1", "wait 2");
        Assert.Equal(1, ItemData.DOUBLE_EXP.GetBalance());
        Game.Data.doubleExp = false;
        PurchaseController.instance.restoreItem();
        Game.Do("wait 2");
        Assert.True(Game.Data.doubleExp);
    }

    [Fact]
    public void TheSoomlaExampleRunsOnTheStore()
    {
        Game.Returning();
        var handler = new Soomla.Store.Example.ExampleEventHandler();
        new GameObject("Example").AddComponent<Soomla.Store.Example.Example>();
        SoomlaStore.PayNextPurchase();
        // Buying through the store inventory must grant 4 items; the example component only logs
        // its window.
        StoreInventory.BuyItem(ItemData.MAXENEMY_ITEM_ID_1);
        Game.Do("wait 2");
        Assert.Equal(4, Game.Data.itemNum);
        Assert.Contains("[Soomla] the example window would open", Game.Output.ToString());
    }

    [Fact]
    public void AfterTheTutorialPauseAndQuitScheduleComebackNotificationsStartAndResumeCancel()
    {
        // On a first run, 5 s in, pausing must schedule nothing.
        Game.Start();
        Game.Do("wait 5", "pause");
        Assert.Empty(AndroidNotifications.Scheduled);

        Game.Returning();
        Assert.Empty(AndroidNotifications.Scheduled);
        // A returning player's pause schedules 59 notifications, three days apart. The first is at
        // 3 × 24 × 3600 × 1000 = 259,200,000 ms and the 59th at 59 times that. Sounds start
        // normal, weak, damage, normal.
        Game.Do("pause");
        var scheduled = AndroidNotifications.Scheduled;
        Assert.Equal(59, scheduled.Count);
        Assert.Equal(3L * 24 * 3600 * 1000, scheduled[0].Delay);
        Assert.Equal(59L * 3 * 24 * 3600 * 1000, scheduled[58].Delay);
        Assert.Equal(new[] { "se_cat_normal", "se_cat_weak", "se_cat_damage", "se_cat_normal" }, scheduled.Take(4).Select(n => n.Sound));
        Assert.Equal("ノラが呼んでいます", scheduled[2].Body);
        // Resume cancels every scheduled notification, and quit schedules all 59 again.
        Game.Do("resume");
        Assert.Empty(AndroidNotifications.Scheduled);
        Game.Do("quit");
        Assert.Equal(59, AndroidNotifications.Scheduled.Count);
    }

    [Fact]
    public void TheBackupUploadsEveryMinuteInPlaceRestoresOnANewInstallAndDeletes()
    {
        Game.Returning(d => { d.itemNum = 7; d.stage = 3; d.gotRareChar = new[] { 1, 0, 2, 0, 0 }; d.clearCount = 2; });
        var store = Path.Combine(Application.persistentDataPath, "parse-store.json");
        // Offline at the first upload (the lookup fails): the next minute's upload still runs.
        File.WriteAllText(store, "offline");
        // At 60 s no upload has started yet; within the next 6 s it runs and logs its error, and
        // the store file keeps its content.
        Game.Do("wait 60");
        Assert.DoesNotContain("Starting Parse Upload", Game.Output.ToString());
        Game.Do("wait 6");
        Assert.True(Game.Until(() => Game.Output.ToString().Contains("Parse Upload Error")));
        Assert.Equal("offline", File.ReadAllText(store));
        // With the store file removed, the next minute's upload must create the record for this
        // device's unique identifier.
        File.Delete(store);
        Game.Do("wait 60");
        var query = ParseObject.GetQuery("UserData").WhereEqualTo("UniqueKey", SystemInfo.deviceUniqueIdentifier);
        Assert.True(Game.Until(() => query.FirstOrDefaultAsync().Result != null));
        Assert.Equal(7, query.FirstOrDefaultAsync().Result.Get<int>("itemNum"));
        // Changing itemNum and waiting another minute must update the same record; the local store
        // then holds exactly one entry.
        Game.Data.itemNum = 8;
        Game.Do("wait 60");
        Assert.True(Game.Until(() => query.FirstOrDefaultAsync().Result.Get<int>("itemNum") == 8));
        Assert.Single(System.Text.Json.JsonDocument.Parse(File.ReadAllText(store)).RootElement.EnumerateArray());

        // A new start on the same store begins with an empty save until LoadUserData copies the
        // record back, including stage, clears, rare characters and tutorial progress 999.
        Game.Start(parseStore: store);
        Game.Do("wait 5");
        Assert.Equal(0, Game.Data.itemNum);
        Game.Do("send ParseController LoadUserData");
        Assert.True(Game.Until(() => Game.Data.itemNum == 8));
        Assert.Equal((3, 2, 2, 999), (Game.Data.stage, Game.Data.clearCount, Game.Data.gotRareChar[2], Game.Data.tutoProgress));

        // deleteData must remove the record and then request the application to quit.
        Game.Do("send ParseController deleteData");
        Assert.True(Game.Until(() => StandIn.Engine.QuitRequested));
        Assert.Null(query.FirstOrDefaultAsync().Result);
    }

    [Fact]
    public void TrackerCallsHandTheirJsonToTheNativeTracker()
    {
        Game.Start(boot: false);
        var tracker = Tracker.Instance;
        tracker.Initialize("sdk-key");
        var item = new Item.Builder().SetName("かんづめ").SetCode("c1").SetQuantity(2).SetUnitPrice(120).Build();
        tracker.DisplayedItems(new List<Item> { item });
        tracker.BoughtItems("o1", 240, 0, 0, 0, new List<Item> { item });
        tracker.RegisteredMember(new Member.Builder().SetSex(Member.Sex.Female).SetGeneration(Member.Generation.Twenties).Build());
        tracker.CustomEvent("open", null);
        // Each call logs its native name and JSON. Keys are matched by value: en, eq and eup carry
        // the name, quantity 2 and price 120; eo and ez carry order o1 and total 240; sx 2 and gn
        // 20 stand for Female and Twenties.
        var log = Game.Output.ToString();
        Assert.Contains("[Nex8] InitializeTracker \"sdk-key\"", log);
        Assert.Matches("\\[Nex8\\] DisplayedItems \\[\\{.*\"en\":\"かんづめ\".*\"eq\":2.*\"eup\":120.*\\}\\]", log);
        Assert.Matches("\\[Nex8\\] BoughtItems \\{\"eo\":\"o1\",\"ez\":240.*\"items\":\\[\\{", log);
        Assert.Matches("\\[Nex8\\] RegisteredMember \\{\"sx\":2,\"gn\":20,", log);
        Assert.Contains("[Nex8] CustomEvent \"open\"", log);
    }
}
