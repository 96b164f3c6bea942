/*
 * Runs the lobby screens of the game end to end: each test creates a GameKit, brings a user to the
 * lobby on its server, clicks UI elements by name, and waits with GameKit.Until for the screen or
 * the state to change. Results are checked on both sides, in the client's copy of the user (Me,
 * from ServerConnectMgr) and in the server's User records, which are read under Server.SyncRoot so
 * they are not read while the server is changing them. Press, Label, Open and Tab find elements by
 * name under a component or bring a panel or tab fully into view. Where a second user is needed,
 * it is a KLP client logged in through KlpTestKit.
 */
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
    static void Press(Component under, string button)
    {
        // Only active buttons are searched; First throws when no button with that name is active.
        under.GetComponentsInChildren<Button>(false).First(b => b.name == button).onClick.Invoke();
    }

    static string Label(Component under, string name)
    {
        // Inactive labels are searched too, so a label can be read while it is hidden.
        return under.GetComponentsInChildren<Text>(true).First(t => t.name == name).text;
    }

    static string Text(string key) { return TableDataMgr.Instance.GetLocalizedTextFromKey(key); }

    /// <summary>
    /// The client's own copy of the user, as filled from server answers; the server's record is
    /// checked separately.
    /// </summary>
    static AppStructs.UserInfo Me { get { return ServerConnectMgr.Instance.UserGameInfo; } }

    // The other user's web request, through its own KLP client.
    static void Web(IKLPClient other, string json)
    {
        other.Send(new ReqBribevelBusinessContents { URL = "api", BusineesContentsMessage = json });
        // Every web call of the other user must report success before the test goes on.
        Assert.Contains("\"success\"", (string)KlpTestKit.WaitMessage<AnsBribevelBusinessContents>(other).BusinessContentsMessage);
    }

    [Fact]
    public void G12_ShopShowsItsItemsPaysNothingOnTheDesktopAndRefills()
    {
        using (GameKit game = new GameKit())
        {
            // Starting with no chips is what makes the refill button available.
            User user = game.ToSettledLobby(1201, u => u.Chips = 0);
            GameKit.Click("btn_Shop");
            GameKit.Until(() => GameKit.Find<ScrollItem_Shop>("shopItem") != null);
            ShopController shop = GameKit.Find<ShopController>("Root_Shop_New");
            ScrollItem_Shop[] rows = shop.GetComponentsInChildren<ScrollItem_Shop>(false);
            Assert.Equal(3, rows.Length);
            // The second row is the chips_large product, shown with thousands separators.
            Assert.Equal("1,200,000", Label(rows[1], "lbl_product"));
            Assert.True(TableDataMgr.Instance.TableData_ProductInfo.ContainsKey("chips_large"));

            Press(rows[1], "btn_shopItem");
            // Without payment in the editor, buying a paid item only shows an alert that names the
            // product id.
            Assert.Equal("Editor is No Pay No Ads!!\nchips_large", GameKit.Find<Text>("lbl_Alert").text);
            GameKit.Click("btn_alertOk");
            Press(rows[2], "btn_shopItem");
            // The third row shows only the ad message.
            Assert.Equal("Editor is No Ads!!", GameKit.Find<Text>("lbl_Alert").text);
            GameKit.Click("btn_alertOk");

            Assert.True(GameKit.Find<Button>("btn_refill").interactable);
            GameKit.Click("btn_refill");
            // The refill sets the balance from 0 to 10000.
            GameKit.Until(() => Me.chips == 10000);
            Assert.Equal(Text("LD_015"), GameKit.Find<Text>("lbl_Toast").text);
            Assert.False(GameKit.Find<Button>("btn_refill").interactable);
            // After this refill the server has 2 refills left.
            lock (game.Server.SyncRoot) Assert.Equal(2, user.RefillLeft);
        }
    }

    [Fact]
    public void G13_AttendanceBonusOpensAfterLoginGivesTheDaysRewardAndTheChainMovesOn()
    {
        using (GameKit game = new GameKit())
        {
            // ToLobby instead of ToSettledLobby: a brand-new user, so the first-day attendance
            // flow starts.
            game.ToLobby("1301");
            // A new user's first day: the welcome balloon, then the day's reward.
            GameKit.Until(() => GameKit.Find<Button>("btn_welcomBalloon")?.interactable == true);
            GameKit.Click("btn_welcomBalloon");
            GameKit.Until(() => GameKit.Find<Button>("btn_Ambil") != null);
            GameKit.Click("btn_Ambil");
            GameKit.Until(() => GameKit.Find<Transform>("DialogGuide") != null);
            Assert.Equal(51000, Me.chips);
            // The attendance panel is closed once the reward is taken.
            Assert.Null(GameKit.Find<AttendanceBonusController>("Root_AttendanceBonus"));
            User user = game.Server.Users[1301];
            // The chain moves on to day 1, stamped with today's date.
            lock (game.Server.SyncRoot) Assert.Equal((1, DateTime.Today), (user.AttendCount, user.LastAttend.Value));
        }
    }

    [Fact]
    public void G14_TimeBonusGivesItsChipsThenCoolsDown()
    {
        using (GameKit game = new GameKit())
        {
            User user = game.ToSettledLobby(1401);
            GameKit.Until(() => GameKit.Find<Button>("btn_TimeBonus")?.interactable == true);
            GameKit.Click("btn_TimeBonus");
            // Waits for both the chips and the panel's closing, since both depend on the server's
            // answer.
            GameKit.Until(() => Me.chips == 51000 && GameKit.Find<TimeBonusController>("Root_TimeBonus") == null);
            // One time bonus used: balance 51000, 4 left.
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
            // 3,000,000,000 chips is beyond the range of an int, so balances must be handled as
            // longs all the way through.
            User user = game.ToSettledLobby(1501, u => { u.Chips = 3000000000; u.Hearts = 4; });
            GameKit.Click("btn_LuckyBonus");
            GameKit.Until(() => GameKit.Find<LuckyBonusController>("Root_LuckyBonus") != null);
            GameKit.Click("btn_luckyBig");
            // With 4 hearts the big draw is refused and toast LG_006 is shown.
            Assert.Equal(Text("LG_006"), GameKit.Find<Text>("lbl_Toast").text);

            GameKit.Click("btn_luckySmall");
            GameKit.Until(() => GameKit.Find<Button>("img_scratchPan") != null);
            GameKit.Click("img_scratchPan");
            GameKit.Until(() => GameKit.Find<Button>("btn_luckyPopupClose") != null);
            // The small draw costs one heart and pays 20000: 3,000,000,000 + 20,000 =
            // 3,000,020,000 chips, 4 − 1 = 3 hearts.
            Assert.Equal((3000020000L, 3), (Me.chips, Me.hearts));
            // The server agrees, and has no lucky draws left.
            lock (game.Server.SyncRoot) Assert.Equal((3000020000L, 3, 0), (user.Chips, user.Hearts, user.LeftLuckyCnt));
            GameKit.Click("btn_luckyPopupClose");
            GameKit.Click("btn_luckyClose");
            GameKit.Click("btn_DisLuckyBonus");
            // With no draws left, the disabled lucky button gives toast LG_005 instead.
            Assert.Equal(Text("LG_005"), GameKit.Find<Text>("lbl_Toast").text);
        }
    }

    // A menu button's panel, once the server has answered and the panel has started.
    static T Open<T>(string button, string panel) where T : Component
    {
        GameKit.Click(button);
        GameKit.Until(() => GameKit.Find<T>(panel) != null);
        // Two frames let the panel run its start-up code before it is returned.
        EngineHost.RunFrames(2);
        return GameKit.Find<T>(panel);
    }

    // Clicks a tab until it shows (a tab ignores clicks while a list is asked for), then lets its
    // change run out.
    static T Tab<T>(string button, string shown) where T : Component
    {
        GameKit.Until(() => { GameKit.Click(button); return GameKit.Find<T>(shown) != null; });
        // 0.3 s of engine time lets the tab's change finish before the caller reads it.
        EngineHost.Advance(0.3f);
        return GameKit.Find<T>(shown);
    }

    [Fact]
    public void G16_MailBoxTakesHeartsAndGiftsPageByPageReadsAndDeletesMessagesAndShowsNotices()
    {
        using (GameKit game = new GameKit())
        {
            IKLPClient other = KlpTestKit.Login(game.Server, "1602");
            // Creates the server record for 1601 before it ever logs in, so the other user's heart
            // and message below have someone to reach.
            lock (game.Server.SyncRoot) game.Server.UserFor(1601, 1);
            Web(other, "{\"pg\":\"new_money_friendsend\",\"receiver\":\"1601\"}");
            Web(other, "{\"pg\":\"new_mail_send\",\"receiver\":[\"1601\"],\"msgContent\":\"Hello 1601\"}");
            User user = game.ToSettledLobby(1601, u =>
            {
                // Eleven gifts, one more than a page, so the second page must be loaded by
                // scrolling.
                for (int i = 0; i < 11; i++) u.Mail.Add(new Mail { Id = 100 + i, Kind = "gift", Product = "C1000", Text = "Gift", Sent = DateTime.Now });
                game.Server.Notices.Add(new Mail { Id = 1, Text = "Notice", Sent = DateTime.Now });
            });

            GameKit.Click("btn_Post");
            GameKit.Until(() => GameKit.Find<Button>("btn_Accept") != null);
            GameKit.Click("btn_Accept");
            GameKit.Until(() => GameKit.Find<Button>("btn_SendBack") != null);
            // Accepting takes in the hearts waiting in the mailbox, leaving the user with 11.
            Assert.Equal(11, Me.hearts);
            GameKit.Click("btn_SendBack");
            GameKit.Until(() => GameKit.Find<Text>("lbl_emptyMailText")?.text == Text("LH_014"));
            // Sending back puts a heart from 1601 into 1602's mail on the server.
            lock (game.Server.SyncRoot) Assert.Contains(game.Server.Users[1602].Mail, m => m.Kind == "heart" && m.FromGsn == 1601);

            LoopScrollRect gifts = Tab<LoopScrollRect>("btn_tabGift", "scroll_giftMail");
            // The first page shows 10 of the 11 gifts.
            GameKit.Until(() => gifts.content.childCount == 10);
            // Calling the end-of-scroll handler directly loads the next page, bringing in the
            // eleventh gift.
            GameKit.Find<PostController>("Root_Post").EndScroll_GiftMail();
            GameKit.Until(() => gifts.content.childCount == 11);
            GameKit.Click("btn_getGift");
            // Taking one C1000 gift brings the balance to 51000 and leaves 10 gifts in the list.
            GameKit.Until(() => Me.chips == 51000 && gifts.content.childCount == 10);

            LoopScrollRect messages = Tab<LoopScrollRect>("btn_tabMsg", "scroll_msgMail");
            // The notice and the other user's message, with the notice first.
            GameKit.Until(() => messages.content.childCount == 2);
            ScrollItem_MailMsg notice = messages.content.GetChild(0).GetComponent<ScrollItem_MailMsg>();
            Assert.Equal("Notice", Label(notice, "description"));
            Press(notice, "btn_read");
            // Reading a notice is recorded on the client, in its list of read notices, under key
            // "a1".
            Assert.Contains("a1", TableDataMgr.Instance.Data_PostReadNoticeList);
            GameKit.Click("Btn_close");
            Press(messages.content.GetChild(1), "btn_read");
            // Reading the message drops the client's count of unread messages to 1.
            GameKit.Until(() => ServerConnectMgr.Instance.UserPostCount.msgCount == 1);
            Assert.Equal("Hello 1601", Label(GameKit.Find<PostMsgRecivePopup>("Pan_msgRecive"), "lbl_contencts"));
            // The server marks the message as read.
            lock (game.Server.SyncRoot) Assert.True(user.Mail.Single(m => m.Kind == "msg").Read);
            GameKit.Click("btn_delete");
            GameKit.Until(() => messages.content.childCount == 1);
            // Deleting removes the message from the server as well as from the list.
            lock (game.Server.SyncRoot) Assert.DoesNotContain(user.Mail, m => m.Kind == "msg");
            other.Close(true);
        }
    }

    [Fact]
    public void G17_MessageGoesToAChosenPlayerOnlyWithARecipientAndTextAndLeavesTheSentBox()
    {
        using (GameKit game = new GameKit())
        {
            IKLPClient other = KlpTestKit.Login(game.Server, "1702");
            User user = game.ToSettledLobby(1701);
            Open<PostController>("btn_Post", "Root_Post");
            Tab<Button>("btn_tabMsg", "btn_write");
            GameKit.Click("btn_write");
            // The send button stays hidden until both a recipient and some text are set.
            Assert.Null(GameKit.Find<Button>("btn_EnableSendMsg"));
            GameKit.Click("btn_userSelect");
            Tab<scrollItem_msgUserSelect>("btn_choicePlayers", "cell_player").GetComponent<Button>().onClick.Invoke();
            GameKit.Click("Btn_select_on");
            // A recipient alone is not enough to show it.
            Assert.Null(GameKit.Find<Button>("btn_EnableSendMsg"));
            GameKit.Click("btn_msgText");
            GameKit.Type("lpl_sendMsgText", "Hi 1702");
            GameKit.Click("btn_EnableSendMsg");
            // The send popup closes when the server has taken the message.
            GameKit.Until(() => GameKit.Find<PostMsgSendPopup>("Pan_msgSend") == null);
            lock (game.Server.SyncRoot)
            {
                Assert.Equal("Hi 1702", game.Server.Users[1702].Mail.Single(m => m.FromGsn == 1701).Text);
                // The sender keeps one copy in its sent box.
                Assert.Single(user.Sent);
            }

            GameKit.Click("btn_pesan_Mailbox");
            GameKit.Until(() => GameKit.Find<ScrollItem_MailSendMsg>("cell_sent") != null);
            ScrollItem_MailSendMsg sent = GameKit.Find<ScrollItem_MailSendMsg>("cell_sent");
            // The sent box shows the recipient by nickname, Player1702.
            Assert.Equal("Player1702", Label(sent, "lbl_ReciverNickname"));
            sent.GetComponent<Button>().onClick.Invoke();
            GameKit.Click("btn_sentDelete");
            GameKit.Until(() => GameKit.Find<ScrollItem_MailSendMsg>("cell_sent") == null);
            // Deleting from the sent box clears it on the server.
            lock (game.Server.SyncRoot) Assert.Empty(user.Sent);
            other.Close(true);
        }
    }

    [Fact]
    public void G18_FriendsAddAPlayerFromTheProfileSendAHeartAndRemoveTheFriendAGuestGetsTheLoginPrompt()
    {
        using (GameKit game = new GameKit())
        {
            IKLPClient other = KlpTestKit.Login(game.Server, "1802");
            User user = game.ToSettledLobby(1801);
            Open<FriendsController>("btn_Friends", "Root_Friends_New");
            // The login button opens the login prompt offered to a guest; the test then backs out
            // of it.
            GameKit.Click("btn_loginAuth");
            Assert.NotNull(GameKit.Find<LoginController>("PopupLogin"));
            GameKit.Click("btn_loginBack");

            Tab<gridItem_Players>("btn_tabPlayers", "player");
            GameKit.Click("btn_playerProfile");
            // Waits until the profile popup shows the other player, since it fills in after the
            // server has answered.
            GameKit.Until(() => GameKit.Find<ProfileController>("Pan_ProfilePopup") is ProfileController p && Label(p, "lbl_nickName") == "Player1802");
            GameKit.Click("btn_addFriend");
            GameKit.Until(() => GameKit.Find<Transform>("Obj_MyFriendCover") != null);
            // Adding from the profile stores 1802 among 1801's friends on the server.
            lock (game.Server.SyncRoot) Assert.Contains(1802L, user.Friends);
            Press(GameKit.Find<ProfileController>("Pan_ProfilePopup"), "btn_Close");

            Button heart = Tab<Button>("btn_tabFriends", "btn_giftF");
            GameKit.Until(() => heart.interactable);
            GameKit.Click("btn_giftF");
            // After a heart is sent, the friend's next send time lies in the future, and until
            // then the heart button stays disabled.
            GameKit.Until(() => GameKit.Find<FriendsController>("Root_Friends_New").List_BribevelFriends[0].sendAbleTime > DateTime.Now);
            Assert.False(heart.interactable);
            // The heart lands in 1802's server mail, sent from 1801.
            lock (game.Server.SyncRoot) Assert.Contains(game.Server.Users[1802].Mail, m => m.Kind == "heart" && m.FromGsn == 1801);

            GameKit.Click("btn_friendProfile");
            GameKit.Until(() => GameKit.Find<Button>("btn_removeFriend") != null);
            GameKit.Click("btn_removeFriend");
            GameKit.Until(() => GameKit.Find<ScrollItem_FriendBribevel>("cell_friend") == null);
            // Removing the friend empties the list on the server too.
            lock (game.Server.SyncRoot) Assert.Empty(user.Friends);
            other.Close(true);
        }
    }

    [Fact]
    public void G19_ProfileShowsTheRecordAndMedalsTheSameOnEachOpening()
    {
        using (GameKit game = new GameKit())
        {
            // Adds a channel with Seq 10 so the profile has a two-digit channel to show a medal
            // for.
            game.Server.Data.Channels.Add(new Channel { Seq = 10, Name = "Legend", TableMoney = 1, MinMoney = 1, MaxMoney = 1 });
            game.ToSettledLobby(1901, u => { u.TotalGame = 8; u.WinCount = 2; u.BestChip = 7000; u.Emblems[10] = 3; });
            ProfileController profile = Open<ProfileController>("btn_profile", "Root_Profile_New");
            // The win rate is 2 wins out of 8 games, 25.0%; the best chips get 7000 reads "7,000".
            Assert.Equal(("50,000", "25.0%", "7,000"), (Label(profile, "lbl_chipAmount"), Label(profile, "lbl_winPoint"), Label(profile, "lbl_bestChipGet")));
            ProfileMedalItem medal = profile.GetComponentsInChildren<ProfileMedalItem>(false).Single(m => Label(m, "lbl_channel") == "CH.10");
            // Emblems[10] = 3 is shown as the count on channel 10's medal.
            Assert.Equal("3", Label(medal, "lbl_achievementCnt"));
            // The "today" marker where the art places it, beside a two-digit channel.
            RectTransform marker = medal.GetComponentsInChildren<Image>(true).First(i => i.name == "img_todayAchievement").rectTransform;
            marker.anchoredPosition = new Vector2(20, 8);

            GameKit.Click("btn_Close");
            Open<ProfileController>("btn_profile", "Root_Profile_New");
            // Reopening the profile must leave the marker where it was set, not move it again.
            Assert.Equal(new Vector2(20, 8), marker.anchoredPosition);
            // Reopening shows eight medal items, not a second set added to the first.
            Assert.Equal(8, profile.GetComponentsInChildren<ProfileMedalItem>(false).Length);
        }
    }
}
