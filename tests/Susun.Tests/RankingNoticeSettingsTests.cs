/*
 * Drives the lobby end to end through GameKit. Each test seeds the server's data under
 * game.Server.SyncRoot, logs a user in, then clicks UI objects by name and polls with
 * GameKit.Until until the expected panel or text appears. Server data is only changed inside that
 * lock, because the server reads the same objects while it answers the client. Localized texts are
 * compared through their TableDataMgr keys rather than as literal strings, so the asserts hold
 * whichever language table is loaded.
 */
using System;
using System.Linq;
using GameServer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// G20-G23, G25-G28: the lobby's ranking, King's order, hot time, settings, news and notices, event
// pop-ups, guides and review, run from the start against the stand-in server.
[Collection("engine")]
public class RankingNoticeSettingsTests
{
    // A text under an object, by the names the prefab or its placeholders give them.
    static string Label(string parent, string label)
    {
        // The true argument includes inactive children, so a label the prefab keeps hidden is
        // still found. First throws when no text has that name, which fails the test instead of
        // returning null.
        return GameKit.Find<Transform>(parent).GetComponentsInChildren<Text>(true).First(t => t.name == label).text;
    }

    // A user who joined days ago and attended yesterday after daysInARow days: the attendance opens
    // after the login and taking it moves the lobby's chain on (UiRootMgr.DisableRootPanToNext).
    static void TakeAttendance(GameKit game, long gsn, int daysInARow, Action<User> setup = null)
    {
        // The user is set up before the login so that the client gets these values from its first
        // answers.
        lock (game.Server.SyncRoot)
        {
            User user = game.Server.UserFor(gsn, 1);
            user.RegDate = DateTime.Now.AddDays(-3);
            // A run of daysInARow with the last attendance yesterday leaves today unclaimed, so
            // the attendance pop-up opens; G28 passes 3 to reach the review prompt.
            user.AttendCount = daysInARow;
            user.LastAttend = DateTime.Today.AddDays(-1);
            // The setup runs inside the same lock, so a test's extra fields, such as G22's failed
            // King's order, are in place before the login reads them.
            setup?.Invoke(user);
        }
        // ToLobby takes the login ID as a string, which here is the gsn written out.
        game.ToLobby(gsn.ToString());
        // Clicking before the pop-up exists would find nothing, so the test waits for the button
        // first.
        GameKit.Until(() => GameKit.Find<Button>("btn_Ambil") != null);
        GameKit.Click("btn_Ambil");
    }

    /// <summary>
    /// Reads the key from the currently loaded table, so after G25 switches the language the same
    /// key returns a different text.
    /// </summary>
    static string Text(string key) { return TableDataMgr.Instance.GetLocalizedTextFromKey(key); }

    [Fact]
    public void G20_TheRankingBoardShowsTheTotalAndEachChannel()
    {
        using (GameKit game = new GameKit())
        {
            lock (game.Server.SyncRoot)
            {
                // RankMoney is indexed by channel: 2001 has 70,000 on channel 1, and 2002 has
                // 50,000 on channel 1 and 900,000 on channel 2.
                game.Server.UserFor(2001, 1).RankMoney[1] = 70000;
                game.Server.UserFor(2002, 1).RankMoney[1] = 50000;
                game.Server.UserFor(2002, 1).RankMoney[2] = 900000;
                // This winner is what the board's winnerRanker row shows.
                game.Server.TopRanker = new Ranker { Gsn = 2002, Channel = 2, Money = 800000 };
            }
            game.ToSettledLobby(1001);
            GameKit.Click("btn_ranking");
            // rank2 exists only once both players' rows are built.
            GameKit.Until(() => GameKit.Find<RankingboardItem>("rank2") != null);
            // The total: each player's best channel, under the last ranking's winner.
            Assert.Equal("Player2002", Label("rank1", "nickname1"));
            // 2002's best channel is channel 2 with 900,000, which beats 2001's best of 70,000, so
            // 2002 is first and labelled CH.2.
            Assert.Equal("CH.2", Label("rank1", "channel"));
            Assert.Equal("Player2001", Label("rank2", "nickname1"));
            Assert.Equal("Player2002", Label("winnerRanker", "nickname1"));

            // On channel 1 alone the order flips: 2001's 70,000 ranks above 2002's 50,000. These
            // rows use the nickname0 and money0 labels.
            GameKit.Click("btn_tabCh1");
            // rank2 already exists from the total tab, so the test also waits for the row to show
            // channel 1's content.
            GameKit.Until(() => GameKit.Find<RankingboardItem>("rank2") != null && Label("rank2", "nickname0") == "Player2002");
            Assert.Equal("Player2001", Label("rank1", "nickname0"));
            Assert.Equal(AppUtilities.GetDisplayChip(70000, true), Label("rank1", "money0"));
            // Channel 1 has no top ranker set, so its no-winner text is shown.
            Assert.NotNull(GameKit.Find<Transform>("lbl_noWinnerText"));

            GameKit.Click("btn_close");
            // Closing destroys the board's root.
            Assert.Null(GameKit.Find<RankingboardController>("Root_Ranking"));
        }
    }

    [Fact]
    public void G20_TheRankingBoardOpensAgainWhileTheRanksAreCounted()
    {
        using (GameKit game = new GameKit())
        {
            // With RankUpdateEnd set, the board is opened while the ranks are being counted.
            lock (game.Server.SyncRoot) game.Server.Data.RankUpdateEnd = "1.00:00";
            game.ToSettledLobby(1001);
            // Opens and closes the board twice, so that the second opening is checked as well as
            // the first.
            for (int opening = 0; opening < 2; opening++)
            {
                GameKit.Click("btn_ranking");
                GameKit.Until(() => GameKit.Find<RankingboardController>("Root_Ranking") != null);
                GameKit.Click("btn_close");
            }
        }
    }

    [Fact]
    public void G21_TheRankingResultFollowsTheAttendanceWhenThereIsATopRanker()
    {
        using (GameKit game = new GameKit())
        {
            lock (game.Server.SyncRoot)
            {
                // This top ranker is kept in Data, not in Server.TopRanker as in G20; it feeds the
                // result pop-up that follows the attendance.
                game.Server.Data.TopRanker = new TopRankerEntry { Gsn = 900001, Nickname = "Ace", ProfileUrl = "3", Channel = 5, Money = 12000000 };
                game.Server.UserFor(2001, 1).RankMoney[3] = 70000;
            }
            // The result pop-up comes next in the lobby's chain, after the attendance is taken.
            TakeAttendance(game, 1001, 0);
            GameKit.Until(() => GameKit.Find<RankingResultController>("Root_RankingResult") != null);
            // Lets one frame run so the pop-up fills its texts before they are read.
            EngineHost.RunFrames(1);
            Assert.Equal("Ace", GameKit.Find<Text>("winnerNickname").text);
            Assert.Equal("CH.5", GameKit.Find<Text>("winnerChannel").text);
            // The two highest channels that 51,000 chips may enter, lower first.
            Assert.Equal("MIN " + AppUtilities.GetDisplayChip(5000), GameKit.Find<Text>("channelBetGold0").text);
            // The higher of the two channels is shown second, with a minimum of 20,000.
            Assert.Equal("MIN " + AppUtilities.GetDisplayChip(20000), GameKit.Find<Text>("channelBetGold1").text);

            // Closing the result pop-up hands control back to the menu.
            GameKit.Click("btn_close");
            Assert.Null(GameKit.Find<RankingResultController>("Root_RankingResult"));
            Assert.NotNull(GameKit.Find<MenuController>("Root_Menu"));
        }
    }

    [Fact]
    public void G22_TheKingsOrderBadgeOpensItsMission()
    {
        using (GameKit game = new GameKit())
        {
            // An EndDate 1,830 seconds ahead is 30 minutes 30 seconds. Time passes before the
            // read, so only the minutes are fixed.
            game.ToSettledLobby(1001, u => u.KingsOrder = new KingsOrder
                { State = 1, CurrentStep = 31, EndDate = DateTime.Now.AddSeconds(1830), CompleteCnt = 5, ProgressCnt = 2 });
            // The timer shows minutes and seconds, and the pattern accepts any two-digit seconds
            // value.
            Assert.Matches("^30:[0-9]{2}$", GameKit.Find<Text>("lbl_KingsOrdertimer").text);

            GameKit.Click("kingsOrderOutGameCtrl");
            EngineHost.RunFrames(1);
            // ProgressCnt 2 out of CompleteCnt 5 is appended to the mission text as a coloured
            // (2/5).
            Assert.Equal(Text("LK_060") + " - <color=#691818>(2/5)</color>", GameKit.Find<Text>("missionDescriptionText").text);
            // The reward shown for step 31 is 3,000,000 chips.
            Assert.Equal(AppUtilities.GetDisplayChip(3000000), GameKit.Find<Text>("missionSuccessGoldText").text);
            GameKit.Click("btn_close");
            Assert.Null(GameKit.Find<KingsOrderController>("Pan_King_Mission"));
            // Closing the mission panel leaves the lobby badge in place.
            Assert.NotNull(GameKit.Find<KingsOrderOutGameController>("kingsOrderOutGameCtrl"));
        }
    }

    [Fact]
    public void G22_AFailedKingsOrderIsGivenUpAndItsPaidRescueRefused()
    {
        using (GameKit game = new GameKit())
        {
            // State -1 with an EndDate already past is a failed order. It is set through the
            // attendance setup, so the failure panel follows the login chain.
            TakeAttendance(game, 1001, 0, u => u.KingsOrder = new KingsOrder { State = -1, CurrentStep = 31, EndDate = DateTime.Now.AddMinutes(-1) });
            GameKit.Until(() => GameKit.Find<Transform>("FailedObj") != null);
            // The rescue price is shown in IDR with thousands separators.
            Assert.Equal("IDR " + AppUtilities.GetCommaNumber(10000), GameKit.Find<Text>("missionFailedTimeMoney").text);

            // No billing on this player: the purchase fails unpaid.
            long chips = ServerConnectMgr.Instance.UserGameInfo.chips;
            // btn_freePass is the paid rescue. With no billing available, it ends in the LD_017
            // alert.
            GameKit.Click("btn_freePass");
            Assert.Equal(Text("LD_017"), GameKit.Find<Text>("lbl_Alert").text);
            GameKit.Click("btn_alertOk");
            // Unchanged chips show that the refused purchase granted nothing.
            Assert.Equal(chips, ServerConnectMgr.Instance.UserGameInfo.chips);

            // Closing the failed mission asks again; quitting gives it up.
            GameKit.Click("btn_close");
            // btn_confirmNo answers the repeated question by quitting the mission.
            GameKit.Click("btn_confirmNo");
            GameKit.Until(() => GameKit.Find<KingsOrderController>("Pan_King_Mission") == null);
            // After quitting, the server holds State 0 for the order.
            lock (game.Server.SyncRoot) Assert.Equal(0, game.Server.Users[1001].KingsOrder.State);
        }
    }

    [Fact]
    public void G28_TheAttendanceAfterThreeDaysInARowAsksForAReview()
    {
        using (GameKit game = new GameKit())
        {
            // Three days in a row before today; the claim then triggers the review request.
            TakeAttendance(game, 1001, 3);
            GameKit.Until(() => GameKit.Find<Button>("btn_reviewOk") != null);
            GameKit.Click("btn_reviewOk");
            // The review button opens the server's install page. EngineHost.OpenedUrls records
            // every URL the game tries to open.
            Assert.Contains(game.Server.HttpBase + "/install", EngineHost.OpenedUrls);
            // ReviewCnt counts the review requests answered, which is 1 after the first.
            Assert.Equal(1, PlayerPrefs.GetInt("ReviewCnt", 0));
        }
    }

    [Fact]
    public void G23_HotTimeIsAnnouncedAndShownWhileItLasts()
    {
        using (GameKit game = new GameKit())
        {
            // With no announcements, lbl_Notice shows only the hot time's texts.
            lock (game.Server.SyncRoot) game.Server.Data.Announcements.Clear();
            game.ToSettledLobby(1001);
            // The start is taken from the client's view of server time and set one second ahead,
            // and the end five seconds after that. This lets the test see the hot time both start
            // and end.
            DateTime start = ServerConnectMgr.Instance.NowServerTime.AddSeconds(1);
            lock (game.Server.SyncRoot)
                game.Server.Data.HotTimes.Add(new HotTime
                {
                    GroupId = 1, RewardPlay = 5,
                    StartDate = start.ToString("yyyy-MM-dd HH:mm:ss"), EndDate = start.AddSeconds(5).ToString("yyyy-MM-dd HH:mm:ss")
                });
            // The push tells the already logged-in client about the new hot time without a second
            // login.
            game.Server.PushHotTimes();

            // The hot time badge appears once the start time passes, and the ticker then shows
            // LC_033.
            GameKit.Until(() => GameKit.Find<HottimeOutgameController>("hottimeCtrl") != null);
            Assert.Equal(Text("LC_033"), GameKit.Find<Text>("lbl_Notice").text);
            GameKit.Click("hottimeCtrl");
            // RewardPlay 5 is formatted into LC_037 in the badge's tooltip.
            Assert.Contains(string.Format(Text("LC_037"), 5), GameKit.Find<Text>("lbl_tooltip02").text);

            // Waits through the five seconds until the badge is removed; the ticker then shows the
            // end text LC_034.
            GameKit.Until(() => GameKit.Find<HottimeOutgameController>("hottimeCtrl") == null);
            Assert.Equal(Text("LC_034"), GameKit.Find<Text>("lbl_Notice").text);
        }
    }

    [Fact]
    public void G25_SettingsChangeSoundInvitationsLanguageAndFrameRateAndMailCustomerService()
    {
        using (GameKit game = new GameKit())
        {
            game.ToSettledLobby(1001);
            GameKit.Click("btn_Setting");
            EngineHost.RunFrames(1);
            // The user ID label shows the gsn the test logged in with.
            Assert.Equal("1001", GameKit.Find<Text>("lbl_uId").text);

            GameKit.Click("btn_bgmOff");
            Assert.False(SoundPlayer.instance.IsPlayingBGM());
            GameKit.Click("btn_bgmOn");
            Assert.True(SoundPlayer.instance.IsPlayingBGM());
            GameKit.Click("btn_efsOff");
            // Turning effects off sets their volume to 0, not just muting them.
            Assert.Equal(0f, SoundPlayer.instance.volumeEFS);

            GameKit.Click("btn_inviteBlockOn");
            // The block switch stores the bool as its string form, "True". G11's refusal test sets
            // the same key.
            Assert.Equal("True", PlayerPrefs.GetString("RefuseRoomInvitationSetting", ""));

            string notice = Text("LC_033");
            GameKit.Click("btn_language");
            // The language button switches the selection to English and reloads the table, so the
            // same key then reads differently.
            Assert.Equal("English", GameKit.Find<Text>("languageSelectionText").text);
            Assert.NotEqual(notice, Text("LC_033"));

            GameKit.Click("btn_fpsLow");
            // The low frame-rate option sets Application.targetFrameRate to 30.
            Assert.Equal(30, Application.targetFrameRate);

            GameKit.Click("btn_cs");
            GameKit.Click("btn_csOk");
            // Customer service opens a mail whose subject carries the user ID with a C prefix.
            // Only the start is compared, because the body comes after it.
            Assert.StartsWith("mailto:cs@helpdesk.example?subject=" + System.Uri.EscapeDataString("[BRIBEVEL Capsa Susun] C1001") + "&body=", EngineHost.OpenedUrls.Last());

            // A guest (the test ID) has nothing to log out of: the login is offered.
            GameKit.Click("btn_Login");
            Assert.NotNull(GameKit.Find<LoginController>("PopupLogin"));
        }
    }

    [Fact]
    public void G25_LoggingOutRestartsToTheTitle()
    {
        using (GameKit game = new GameKit())
        {
            game.ToSettledLobby(1001);
            // A Google member, as the Google sign-in (Android only) makes one.
            ServerConnectMgr.Instance.UserGameInfo.memberType = (int)KLP.MembershipType.kMemberShipTypeGoogle;
            GameKit.Click("btn_Setting");
            EngineHost.RunFrames(1);
            GameKit.Click("btn_logout");
            // Logging out needs confirming before the game restarts.
            GameKit.Click("btn_confirmOk");
            // The title is ready once its server-select button exists.
            GameKit.Until(() => GameKit.Scene == "TitleScene" && GameKit.Find<Button>("btn_svSelect") != null);
        }
    }

    [Fact]
    public void G26_EventPopUpsAfterTheLoginNotShownAgainOrLinkingToAPanelAndTheBannersNews()
    {
        using (GameKit game = new GameKit())
        {
            lock (game.Server.SyncRoot)
            {
                // Two banners with one picture: the second download of it must not stop the image loads.
                game.Server.Data.Banners.Add(game.Server.Data.Banners[0]);
                // Two pop-ups, seq 1 and 2, each with LinkType 1 and LinkUrl "5". Their date range
                // covers the run, so both are current.
                for (int seq = 1; seq <= 2; seq++)
                    game.Server.Data.EventPopups.Add(new EventPopup
                    {
                        Seq = seq, Img = "event_" + seq, LinkType = 1, LinkUrl = "5", StartDate = "2020-01-01 00:00:00", EndDate = "2099-12-31 23:59:59"
                    });
            }
            TakeAttendance(game, 1001, 0);
            GameKit.Until(() => GameKit.Find<Image>("img_event") != null);
            // Checking the texture's width confirms that the pop-up's picture loaded, even though
            // the duplicated banner downloaded its picture twice.
            Assert.Equal(1, GameKit.Find<Image>("img_event").sprite.texture.width);
            GameKit.Click("tog_noView");
            // Ticking don't-show-again stores the pop-up's Seq, 1, in the no-view list.
            Assert.Equal(new[] { 1 }, TableDataMgr.Instance.Data_EventPopupNoViewList);

            // The next pop-up's image links to the settings.
            GameKit.Until(() => GameKit.Find<Image>("img_event") != null);
            GameKit.Click("img_event");
            // Clicking the linked image closes the pop-up and opens the linked panel.
            Assert.Null(GameKit.Find<EventPopupController>("Root_EventPopup"));
            // Closes the settings panel that the link opened.
            GameKit.Click("btn_close");

            // The menu's banner links to the news, shown in the web view.
            GameKit.Until(() => GameKit.Find<Transform>("Trans_BannerParent") != null);
            GameKit.Click("btn_News");
            // The news button points the web view at the server's news page, and the loading label
            // shows until the page loads.
            Assert.Equal(game.Server.HttpBase + "/news", WebviewHelper.Instance.Url);
            Assert.Equal("Web Loading...", GameKit.Find<Text>("lbl_loadWebView").text);
            GameKit.Click("btn_Close");
            // Closing the web view clears its URL.
            Assert.Null(WebviewHelper.Instance.Url);

            // The next login shows the second pop-up once.
            UiRootMgr.Instance.RestartGame();
            GameKit.Until(() => GameKit.Scene == "TitleScene" && GameKit.Find<Button>("btn_svSelect") != null);
            game.ToLobby("1001");
            GameKit.Until(() => GameKit.Find<Image>("img_event") != null);
            GameKit.Click("btn_close");
            // Only seq 2 appeared this time, because seq 1 is in the no-view list. RunUntil
            // returning false means no further pop-up came within one second.
            Assert.False(EngineHost.RunUntil(() => GameKit.Find<Image>("img_event") != null, 1f));
        }
    }

    [Fact]
    public void G26_NoticesFromTheTitleDataAndPushesAndMaintenanceRestarts()
    {
        using (GameKit game = new GameKit())
        {
            // Creates user 2001 on the server so that the special-hand broadcast below refers to a
            // known user.
            lock (game.Server.SyncRoot) game.Server.UserFor(2001, 1);
            game.ToSettledLobby(1001);
            // The first notice comes from the title data's announcement, read at login.
            GameKit.Until(() => GameKit.Find<Text>("lbl_Notice") != null && GameKit.Find<Text>("lbl_Notice").text == "Welcome to the stand-in server.");

            // An announcement pushed after the login replaces the ticker's text without a new
            // login.
            game.Server.Announce(new Announcement
            {
                Seq = 2, Platform = 1, Status = 1, StartDate = "2020-01-01 00:00:00", EndDate = "2099-12-31 23:59:59", DisplayLoc = 3, Description = "Restart at midnight."
            });
            GameKit.Until(() => GameKit.Find<Text>("lbl_Notice").text == "Restart at midnight.");

            game.Server.BroadcastSpecialHand(2001, 12, 5000000);
            // The broadcast panel appears, and its first special-hand image is enabled.
            GameKit.Until(() => GameKit.Find<Transform>("Pan_SpecialBroadCast") != null);
            Assert.True(GameKit.Find<Image>("img_specialhand1").enabled);

            // Maintenance: everyone is told and sent back to the title.
            game.Server.Announce(new Announcement
            {
                Seq = 3, Platform = 1, Status = 4, StartDate = "2020-01-01 00:00:00", EndDate = "2099-12-31 23:59:59", DisplayLoc = 3, Description = "Maintenance"
            });
            // This announcement's Status 4 brings the LA_023 alert to the user already in the
            // lobby.
            GameKit.Until(() => GameKit.Find<Text>("lbl_Alert") != null);
            Assert.Equal(Text("LA_023"), GameKit.Find<Text>("lbl_Alert").text);
            GameKit.Click("btn_alertOk");
            // Confirming the alert restarts the game to the title.
            GameKit.Until(() => GameKit.Scene == "TitleScene" && GameKit.Find<Button>("btn_svSelect") != null);

            // The maintenance is over: the next login stays in the lobby.
            lock (game.Server.SyncRoot) game.Server.Data.Announcements.RemoveAll(a => a.Seq == 3);
            game.ToLobby("1001");
            // No alert within two seconds shows that the login stays in the lobby.
            Assert.False(EngineHost.RunUntil(() => GameKit.Find<Text>("lbl_Alert") != null, 2f));
        }
    }

    [Fact]
    public void G27_TheTutorialTurnsItsPagesAndTabs()
    {
        using (GameKit game = new GameKit())
        {
            game.ToSettledLobby(1001);
            GameKit.Click("btn_Setting");
            EngineHost.RunFrames(1);
            GameKit.Click("btn_tutorial");
            EngineHost.RunFrames(1);
            // The guide replaces the settings panel rather than opening on top of it.
            Assert.Null(GameKit.Find<SettingsController>("Root_Settings_New"));
            // The first page shows the payout rates, such as X13 and X20.
            Assert.Equal("X13", GameKit.Find<Text>("lbl_RateDragon").text);
            Assert.Equal("X20", GameKit.Find<Text>("lbl_RateRoyalFlush_M").text);

            GameKit.Click("btn_right");
            // Half a second lets the page-turn animation finish, since the previous page is only
            // removed after it.
            EngineHost.Advance(0.5f);
            Assert.NotNull(GameKit.Find<Transform>("page2"));
            Assert.Null(GameKit.Find<Transform>("page1"));
            // The left arrow appears once there is a page before the current one.
            Assert.NotNull(GameKit.Find<Button>("btn_left"));

            GameKit.Click("tab5");
            EngineHost.Advance(0.5f);
            // Tab 5 jumps straight to page 9 and turns its toggle on. No page follows it, so
            // btn_right is gone.
            Assert.NotNull(GameKit.Find<Transform>("page9"));
            Assert.True(GameKit.Find<Toggle>("tab5").isOn);
            Assert.Null(GameKit.Find<Button>("btn_right"));

            GameKit.Click("btn_guideClose");
            Assert.Null(GameKit.Find<GuideController>("Root_Guide"));
        }
    }
}
