using System;
using System.Linq;
using GameServer;
using KLP;
using Susun.Tests;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// G12 Shop, G13 Attendance bonus, G14 Time bonus, G15 Lucky bonus, G16 Mail box, G17 Write a message,
// G18 Friends and other players, G19 Profile: each run from the start in the lobby against the
// stand-in server; the other user is a second KLP client or the server's state.
[Collection("engine")]
public class LobbyScreensTests
{
    // A user who joined days ago and took today's attendance bonus: the lobby opens with no pop-up.
    static User Settled(GameKit game, long gsn)
    {
        lock (game.Server.SyncRoot)
        {
            User user = game.Server.UserFor(gsn, 1);
            user.RegDate = DateTime.Now.AddDays(-3);
            user.LastAttend = DateTime.Today;
            return user;
        }
    }

    static void Lobby(GameKit game, long gsn)
    {
        game.ToLobby(gsn.ToString());
        GameKit.Until(() => UiRootMgr.Instance.GetComponentsInChildren<AttendanceBonusController>(true).Length > 0 && UiRootMgr.Instance.NowActiveRootPan == null);
    }

    static void Press(Component under, string button)
    {
        under.GetComponentsInChildren<Button>(false).First(b => b.name == button).onClick.Invoke();
    }

    static string Label(Component under, string name)
    {
        return under.GetComponentsInChildren<Text>(true).First(t => t.name == name).text;
    }

    static string Text(string key) { return TableDataMgr.Instance.GetLocalizedTextFromKey(key); }

    static AppStructs.UserInfo Me { get { return ServerConnectMgr.Instance.UserGameInfo; } }

    // The other user's web request, through its own KLP client.
    static void Web(IKLPClient other, string json)
    {
        other.Send(new ReqBribevelBusinessContents { URL = "api", BusineesContentsMessage = json });
        Assert.Contains("\"success\"", (string)KlpTestKit.WaitMessage<AnsBribevelBusinessContents>(other).BusinessContentsMessage);
    }

    [Fact]
    public void G12_ShopShowsItsItemsPaysNothingOnTheDesktopAndRefills()
    {
        using (GameKit game = new GameKit())
        {
            User user = Settled(game, 1201);
            user.Chips = 0;
            Lobby(game, 1201);
            GameKit.Click("btn_Shop");
            GameKit.Until(() => GameKit.Find<ScrollItem_Shop>("shopItem") != null);
            ShopController shop = GameKit.Find<ShopController>("Root_Shop_New");
            ScrollItem_Shop[] rows = shop.GetComponentsInChildren<ScrollItem_Shop>(false);
            Assert.Equal(3, rows.Length);
            Assert.Equal("1,200,000", Label(rows[1], "lbl_product"));
            Assert.True(TableDataMgr.Instance.TableData_ProductInfo.ContainsKey("chips_large"));

            Press(rows[1], "btn_shopItem");
            Assert.Equal("Editor is No Pay No Ads!!\nchips_large", GameKit.Find<Text>("lbl_Alert").text);
            GameKit.Click("btn_alertOk");
            Press(rows[2], "btn_shopItem");
            Assert.Equal("Editor is No Ads!!", GameKit.Find<Text>("lbl_Alert").text);
            GameKit.Click("btn_alertOk");

            Assert.True(GameKit.Find<Button>("btn_refill").interactable);
            GameKit.Click("btn_refill");
            GameKit.Until(() => Me.chips == 10000);
            Assert.Equal(Text("LD_015"), GameKit.Find<Text>("lbl_Toast").text);
            Assert.False(GameKit.Find<Button>("btn_refill").interactable);
            lock (game.Server.SyncRoot) Assert.Equal(2, user.RefillLeft);
        }
    }

    [Fact]
    public void G13_AttendanceBonusOpensAfterLoginGivesTheDaysRewardAndTheChainMovesOn()
    {
        using (GameKit game = new GameKit())
        {
            game.ToLobby("1301");
            // A new user's first day: the welcome balloon, then the day's reward.
            GameKit.Until(() => GameKit.Find<Button>("btn_welcomBalloon")?.interactable == true);
            GameKit.Click("btn_welcomBalloon");
            GameKit.Until(() => GameKit.Find<Button>("btn_Ambil") != null);
            GameKit.Click("btn_Ambil");
            GameKit.Until(() => GameKit.Find<Transform>("DialogGuide") != null);
            Assert.Equal(51000, Me.chips);
            Assert.Null(GameKit.Find<AttendanceBonusController>("Root_AttendanceBonus"));
            User user = game.Server.Users[1301];
            lock (game.Server.SyncRoot) Assert.Equal((1, DateTime.Today), (user.AttendCount, user.LastAttend.Value));
        }
    }

    [Fact]
    public void G14_TimeBonusGivesItsChipsThenCoolsDown()
    {
        using (GameKit game = new GameKit())
        {
            User user = Settled(game, 1401);
            Lobby(game, 1401);
            GameKit.Until(() => GameKit.Find<Button>("btn_TimeBonus")?.interactable == true);
            GameKit.Click("btn_TimeBonus");
            GameKit.Until(() => Me.chips == 51000 && GameKit.Find<TimeBonusController>("Root_TimeBonus") == null);
            lock (game.Server.SyncRoot) Assert.Equal((51000L, 4), (user.Chips, user.TimeBonusLeft));
            // Cooling down: the menu counts the minutes down and the button waits.
            GameKit.Until(() => GameKit.Find<Text>("lbl_BonusTime").text.StartsWith("09:"));
            Assert.False(GameKit.Find<Button>("btn_TimeBonus").interactable);
        }
    }

    [Fact]
    public void G15_LuckyBonusDrawsForHeartsAndRefusesWhenHeartsOrDrawsAreShort()
    {
        using (GameKit game = new GameKit())
        {
            User user = Settled(game, 1501);
            user.Chips = 3000000000;
            user.Hearts = 4;
            Lobby(game, 1501);
            GameKit.Click("btn_LuckyBonus");
            GameKit.Until(() => GameKit.Find<LuckyBonusController>("Root_LuckyBonus") != null);
            GameKit.Click("btn_luckyBig");
            Assert.Equal(Text("LG_006"), GameKit.Find<Text>("lbl_Toast").text);

            GameKit.Click("btn_luckySmall");
            GameKit.Until(() => GameKit.Find<Button>("img_scratchPan") != null);
            GameKit.Click("img_scratchPan");
            GameKit.Until(() => GameKit.Find<Button>("btn_luckyPopupClose") != null);
            Assert.Equal((3000020000L, 3), (Me.chips, Me.hearts));
            lock (game.Server.SyncRoot) Assert.Equal((3000020000L, 3, 0), (user.Chips, user.Hearts, user.LeftLuckyCnt));
            GameKit.Click("btn_luckyPopupClose");
            GameKit.Click("btn_luckyClose");
            GameKit.Click("btn_DisLuckyBonus");
            Assert.Equal(Text("LG_005"), GameKit.Find<Text>("lbl_Toast").text);
        }
    }
}
