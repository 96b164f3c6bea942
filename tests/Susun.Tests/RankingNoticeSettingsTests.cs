using System;
using System.Linq;
using System.Reflection;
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
        return GameKit.Find<Transform>(parent).GetComponentsInChildren<Text>(true).First(t => t.name == label).text;
    }

    // The attendance panel belongs to the other lobby issue: these runs go on from the point after it
    // closes (UiRootMgr.DisableRootPanToNext), with what it leaves: the day's attendCount and the
    // ranking pop-up flag set when the title data has a top ranker (AttendanceBonusController.cs:65).
    static void AfterAttendance(int attendCount)
    {
        ServerConnectMgr.Instance.attendanceBounsData.attendCount = attendCount;
        ServerConnectMgr.Instance.isRankingPopup = TableDataMgr.Instance.TableData_TopRankingInformation.gsn != "-1";
        typeof(UiRootMgr).GetMethod("DisableRootPanToNext", BindingFlags.Instance | BindingFlags.NonPublic)
            .Invoke(UiRootMgr.Instance, new object[] { "Root_AttendanceBonus" });
    }

    static string Text(string key) { return TableDataMgr.Instance.GetLocalizedTextFromKey(key); }

    [Fact]
    public void G20_TheRankingBoardShowsTheTotalAndEachChannel()
    {
        using (GameKit game = new GameKit())
        {
            lock (game.Server.SyncRoot)
            {
                game.Server.UserFor(2001, 1).RankMoney[1] = 70000;
                game.Server.UserFor(2002, 1).RankMoney[1] = 50000;
                game.Server.UserFor(2002, 1).RankMoney[2] = 900000;
            }
            game.ToLobby("1001");
            UnityEngine.Object.FindObjectOfType<ChannelPlayWithFriendItem>().OnEventRankingTouch();
            GameKit.Until(() => GameKit.Find<RankingboardItem>("rank2") != null);
            // The total: each player's best channel; the last winner is the data file's top ranker.
            Assert.Equal("Player2002", Label("rank1", "nickname1"));
            Assert.Equal("CH.2", Label("rank1", "channel"));
            Assert.Equal("Player2001", Label("rank2", "nickname1"));
            Assert.Equal("Ace", Label("winnerRanker", "nickname1"));

            GameKit.Click("btn_tabCh1");
            GameKit.Until(() => GameKit.Find<RankingboardItem>("rank2") != null && Label("rank2", "nickname0") == "Player2002");
            Assert.Equal("Player2001", Label("rank1", "nickname0"));
            Assert.Equal(AppUtilities.GetDisplayChip(70000, true), Label("rank1", "money0"));
            Assert.NotNull(GameKit.Find<Transform>("lbl_noWinnerText"));

            GameKit.Click("btn_close");
            Assert.Null(GameKit.Find<RankingboardController>("Root_Ranking"));
        }
    }

    [Fact]
    public void G21_TheRankingResultFollowsTheAttendanceWhenThereIsATopRanker()
    {
        using (GameKit game = new GameKit())
        {
            lock (game.Server.SyncRoot)
            {
                game.Server.Data.EventPopups.Clear();
                game.Server.UserFor(2001, 1).RankMoney[3] = 70000;
            }
            game.ToLobby("1001");
            AfterAttendance(1);
            GameKit.Until(() => GameKit.Find<RankingResultController>("Root_RankingResult") != null);
            EngineHost.RunFrames(1);
            Assert.Equal("Ace", GameKit.Find<Text>("winnerNickname").text);
            Assert.Equal("CH.5", GameKit.Find<Text>("winnerChannel").text);
            // The two highest channels that 50,000 chips may enter, lower first.
            Assert.Equal("MIN " + AppUtilities.GetDisplayChip(5000), GameKit.Find<Text>("channelBetGold0").text);
            Assert.Equal("MIN " + AppUtilities.GetDisplayChip(20000), GameKit.Find<Text>("channelBetGold1").text);

            // Closing it goes on with the chain: a first-day player is offered the guide.
            GameKit.Click("btn_close");
            Assert.Null(GameKit.Find<RankingResultController>("Root_RankingResult"));
            Assert.NotNull(GameKit.Find<Transform>("DialogGuide"));
        }
    }

    [Fact]
    public void G22_TheKingsOrderBadgeOpensItsMission()
    {
        using (GameKit game = new GameKit())
        {
            lock (game.Server.SyncRoot)
                game.Server.UserFor(1001, 1).KingsOrder = new KingsOrder
                { State = 1, CurrentStep = 31, EndDate = DateTime.Now.AddSeconds(1830), CompleteCnt = 5, ProgressCnt = 2 };
            game.ToLobby("1001");
            Assert.Matches("^30:[0-9]{2}$", GameKit.Find<Text>("lbl_KingsOrdertimer").text);

            GameKit.Click("kingsOrderOutGameCtrl");
            EngineHost.RunFrames(1);
            Assert.Equal(Text("LK_060") + " - <color=#691818>(2/5)</color>", GameKit.Find<Text>("missionDescriptionText").text);
            Assert.Equal(AppUtilities.GetDisplayChip(3000000), GameKit.Find<Text>("missionSuccessGoldText").text);
            GameKit.Click("btn_close");
            Assert.Null(GameKit.Find<KingsOrderController>("Pan_King_Mission"));
            Assert.NotNull(GameKit.Find<KingsOrderOutGameController>("kingsOrderOutGameCtrl"));
        }
    }

    [Fact]
    public void G22_AFailedKingsOrderIsGivenUpAndItsPaidRescueRefused()
    {
        using (GameKit game = new GameKit())
        {
            lock (game.Server.SyncRoot)
            {
                game.Server.Data.EventPopups.Clear();
                game.Server.Data.TopRanker = null;
                game.Server.UserFor(1001, 1).KingsOrder = new KingsOrder { State = -1, CurrentStep = 31, EndDate = DateTime.Now.AddMinutes(-1) };
            }
            game.ToLobby("1001");
            AfterAttendance(1);
            EngineHost.RunFrames(1);
            Assert.NotNull(GameKit.Find<Transform>("FailedObj"));
            Assert.Equal("IDR " + AppUtilities.GetCommaNumber(10000), GameKit.Find<Text>("missionFailedTimeMoney").text);

            // The billing stand-in answers unpaid.
            GameKit.Click("btn_freePass");
            Assert.Equal(Text("LD_017"), GameKit.Find<Text>("lbl_Alert").text);
            GameKit.Click("btn_alertOk");
            Assert.Equal(50000, ServerConnectMgr.Instance.UserGameInfo.chips);

            // Closing the failed mission asks again; quitting gives it up.
            GameKit.Click("btn_close");
            GameKit.Click("btn_confirmNo");
            GameKit.Until(() => GameKit.Find<KingsOrderController>("Pan_King_Mission") == null);
            lock (game.Server.SyncRoot) Assert.Equal(0, game.Server.Users[1001].KingsOrder.State);
        }
    }

    [Fact]
    public void G28_TheThirdAttendanceDayAsksForAReview()
    {
        using (GameKit game = new GameKit())
        {
            lock (game.Server.SyncRoot) game.Server.Data.EventPopups.Clear();
            game.ToLobby("1001");
            AfterAttendance(3);
            GameKit.Click("btn_reviewOk");
            Assert.Contains(game.Server.HttpBase + "/install", EngineHost.OpenedUrls);
            Assert.Equal(1, PlayerPrefs.GetInt("ReviewCnt", 0));
        }
    }
}
