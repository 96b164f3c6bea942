/*
 * Drives the title and lobby screens through GameKit and a local game server, asserting on scene
 * names, UI text found by object name and the connection manager's state. Each test opens a
 * GameKit in a using block, so its disposal runs even when an assertion fails. ServerOptions given
 * at construction shape the server's answers, such as maintenance, a notice or a minimum version.
 * Shared state such as server users or the current culture is changed before the flow reads it, or
 * restored in finally.
 */
using System.Linq;
using GameServer;
using KLP;
using Susun.Tests;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// G2 Title, G3 Lobby, G29 Quit, G30 Restart: the start run against the stand-in server.
[Collection("engine")]
public class TitleTests
{
    [Fact]
    public void G2_TitleLogsInWithATestIdAndOpensTheLobby()
    {
        using (GameKit game = new GameKit())
        {
            // ToLobby logs in with the given id; the asserts expect the server to name the user
            // Player plus that id.
            game.ToLobby("1001");
            Assert.Equal("NewOutGame", GameKit.Scene);
            Assert.Equal("1001", ServerConnectMgr.Instance.UserGameInfo.uid);
            Assert.Equal("Player1001", ServerConnectMgr.Instance.UserGameInfo.nickName);
            Assert.True(TableDataMgr.Instance.TableData_ChannelInfo.Count > 0);
        }
    }

    [Fact]
    public void G2_DevModeConnectsToATypedAddress()
    {
        // Dev mode adds a server picker to the title; choosing Custom and typing an address should
        // store that address under DebugCustomIp.
        using (GameKit game = new GameKit(new ServerOptions { Mode = "dev" }))
        {
            game.Login("1001");
            GameKit.Until(() => GameKit.Find<Button>("btn_testServer") != null);
            GameKit.Type("dpd_testServer", "Custom");
            GameKit.Type("ipl_serverIp", "127.0.0.1");
            GameKit.Click("btn_testServer");
            GameKit.Until(() => GameKit.Scene == "NewOutGame");
            Assert.Equal("127.0.0.1", PlayerPrefs.GetString("DebugCustomIp"));
        }
    }

    [Fact]
    public void G3_LobbyShowsTheUserAndTheChannelsOpenByChips()
    {
        using (GameKit game = new GameKit())
        {
            // A second client joins a random room in category 2 before the lobby opens, so the
            // lobby's participant counts include it.
            IKLPClient other = KlpTestKit.Login(game.Server, "2002");
            other.Send(new ReqRandomJoinRoom { CategoryID = 2 });
            KlpTestKit.WaitMessage<AnsRandomJoinRoom>(other);
            // One heart mail is added before the lobby settles, which is why the post count below
            // must read 1.
            game.ToSettledLobby(1001, user => user.Mail.Add(new Mail { Id = 1, Kind = "heart", FromGsn = 2002, Sent = System.DateTime.Now }));

            Assert.Equal("Player1001", GameKit.Find<Text>("lbl_UserName").text);
            Assert.Contains("1", GameKit.Find<Text>("lbl_UserLevel").text);
            // Chips are shortened for display: 50,000 shows as 50K.
            Assert.Equal("50K", GameKit.Find<ImgNumFont_Mgr>("imgNum_chips").GetImageString());
            Assert.Equal("10", GameKit.Find<Text>("lbl_Hearts").text);
            Assert.Equal("1", GameKit.Find<Text>("lbl_postCount").text);
            // 50,000 chips open the channels whose minimum they reach; the other user sits in channel 2.
            ChannelItem[] cards = UnityEngine.Object.FindObjectsOfType<ChannelItem>();
            Assert.Equal(new[] { true, true, true, false, false, false }, cards.Select(c => c.ActiveInList).ToArray());
            Assert.Equal(new[] { "0", "1", "0", "0", "0", "0" }, cards.Select(c => c.Participant).ToArray());
            // The other client is closed once its seat has been counted; the menu checks below
            // need only the lobby user.
            other.Close(false);

            // Each menu button opens its panel (the attendance's opens only on a new day: G13).
            foreach (string[] pair in new[] { new[] { "btn_Shop", "Root_Shop_New" }, new[] { "btn_Chips", "Root_Shop_New" },
                new[] { "btn_Heart", "Root_Friends_New" }, new[] { "btn_Friends", "Root_Friends_New" }, new[] { "btn_profile", "Root_Profile_New" },
                new[] { "btn_Setting", "Root_Settings_New" }, new[] { "btn_Post", "Root_Post" }, new[] { "btn_LuckyBonus", "Root_LuckyBonus" },
                new[] { "btn_TimeBonus", "Root_TimeBonus" }, new[] { "btn_News", "Root_News" } })
            {
                GameKit.Until(() => GameKit.Find<Button>(pair[0]) != null);
                GameKit.Click(pair[0]);
                GameKit.Until(() => GameKit.Find<RootPanUi>(pair[1]) != null);
                // Closing each panel matters because two buttons share one: left open,
                // Root_Shop_New could already be found for btn_Chips without the click doing
                // anything.
                UiRootMgr.Instance.SetActiveRootPan(pair[1], false);
            }
        }
    }

    [Fact]
    public void G3_ChipsAreShortenedOnADeviceThatGroupsDigitsWithADot()
    {
        System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
        // id-ID groups digits with a dot, so the shortened text must still come out as 1.23M for
        // 1,234,567 rather than a culture-formatted number.
        System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("id-ID");
        try
        {
            Assert.Equal("1.23M", AppUtilities.GetDisplayChip(1234567));
        }
        finally
        {
            // CurrentCulture belongs to the running thread, so it is restored here to keep id-ID
            // out of later tests.
            System.Globalization.CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public void G29_BackKeyInTheLobbyAsksAndQuits()
    {
        using (GameKit game = new GameKit())
        {
            game.ToLobby("1001");
            EngineHost.PressKey(KeyCode.Escape);
            // One frame lets the lobby read the Escape key and open the exit dialog before its
            // state is checked.
            EngineHost.RunFrames(1);
            Assert.Equal(DialogController.DialogState.Exit, UiRootMgr.Instance.Dialog.NowState);
            GameKit.Click("btn_exitOk");
            Assert.True(EngineHost.QuitRequested);
        }
    }

    [Fact]
    public void G30_RestartGoesThroughTheTitleAgainToTheLobby()
    {
        using (GameKit game = new GameKit())
        {
            KlpTestKit.Login(game.Server, "1001").Close(false);
            // Logging in once and closing makes the server hold user 1001; its friend list is then
            // changed under SyncRoot so the server does not read it mid-change.
            lock (game.Server.SyncRoot) game.Server.Users[1001].Friends.Add(2002);
            game.ToLobby("1001");
            // The menu's banner downloads first: its answer is not awaited by a restart.
            GameKit.Until(() => GameKit.Find<Image>("Obj_bannerPrefab(Clone)") != null);
            UiRootMgr.Instance.RestartGame();
            // RestartGame must reach RestartScene within one second of engine time, then land on
            // the title, ready once btn_svSelect exists.
            GameKit.Advance(() => GameKit.Scene == "RestartScene", 1f);
            GameKit.Until(() => GameKit.Scene == "TitleScene" && GameKit.Find<Button>("btn_svSelect") != null);
            game.ToLobby("1001");
            // A second login after the restart must rebuild these lists, not append: exactly ten
            // avatars and the single friend 2002 show nothing was duplicated.
            Assert.Equal(10, ServerConnectMgr.Instance.DefaultAvatarList.Count);
            Assert.Equal(new[] { "2002" }, ServerConnectMgr.Instance.List_MyBribevelFrirendsGSN);

            // A restart while a request waits for its answer (the server held back until the restart
            // scene): the old answer is dropped, the title goes on to the lobby.
            lock (game.Server.SyncRoot)
            {
                // While SyncRoot is held the server cannot answer the post request; the lock is
                // released only after the restart and two frames have run.
                GameKit.Click("btn_Post");
                UiRootMgr.Instance.RestartGame();
                EngineHost.RunFrames(2);
            }
            GameKit.Until(() => GameKit.Scene == "TitleScene" && GameKit.Find<Button>("btn_svSelect") != null);
            game.ToLobby("1001");
        }
    }

    /// <summary>
    /// Expected texts come from the loaded tables by key, not from literals.
    /// </summary>
    static string Localized(string key) { return TableDataMgr.Instance.GetLocalizedTextFromKey(key); }

    [Fact]
    public void G2_MaintenanceShowsItsPanelAndANoticeWaitsForOk()
    {
        // Inspect puts the server in maintenance; the reason text must reach lbl_inspectReason
        // unchanged.
        using (GameKit game = new GameKit(new ServerOptions { Inspect = true, InspectNotice = "Server work" }))
        {
            GameKit.Click("btn_svSelect");
            GameKit.Until(() => GameKit.Find<Text>("lbl_inspectReason") != null);
            Assert.Equal("Server work", GameKit.Find<Text>("lbl_inspectReason").text);
            // A desktop player is a super-pass user: the panel goes after a second and the login comes.
            GameKit.Advance(() => GameKit.Find<Text>("lbl_inspectReason") == null, 2f);
            // The test-id field shows that the login screen followed the maintenance panel.
            Assert.NotNull(GameKit.Find<InputField>("ipl_testGsn"));
        }
        using (GameKit game = new GameKit(new ServerOptions { Notice = "Hello" }))
        {
            GameKit.Click("btn_svSelect");
            GameKit.Until(() => GameKit.Find<Text>("lbl_Alert") != null);
            Assert.Equal("Hello", GameKit.Find<Text>("lbl_Alert").text);
            // The login field stays hidden until the notice is confirmed with btn_alertOk.
            Assert.Null(GameKit.Find<InputField>("ipl_testGsn"));
            GameKit.Click("btn_alertOk");
            Assert.NotNull(GameKit.Find<InputField>("ipl_testGsn"));
        }
    }

    [Fact]
    public void G2_AnOlderAppMustUpdateFromTheInstallUrl()
    {
        // With MinVer 2.0.3 the app counts as older: the alert shows the LB_018 text, its OK opens
        // url_install from the config, and the login field never appears.
        using (GameKit game = new GameKit(new ServerOptions { MinVer = "2.0.3" }))
        {
            GameKit.Click("btn_svSelect");
            GameKit.Until(() => GameKit.Find<Text>("lbl_Alert") != null);
            Assert.Equal(Localized("LB_018"), GameKit.Find<Text>("lbl_Alert").text);
            GameKit.Click("btn_alertOk");
            Assert.Equal(ServerConnectMgr.Instance.ConfigData.url_install, EngineHost.OpenedUrls[EngineHost.OpenedUrls.Count - 1]);
            Assert.Null(GameKit.Find<InputField>("ipl_testGsn"));
        }
    }

    [Fact]
    public void G2_InviteTestIdsAreRefusedAndAnEmptyIdDoesNothing()
    {
        using (GameKit game = new GameKit())
        {
            game.Login("");
            // Five frames give an empty id time to start a connection; none may start.
            EngineHost.RunFrames(5);
            Assert.False(ServerConnectMgr.Instance.isConnectServer);
            // 551 lies in the 550 to 661 invite range, so the login is refused with an alert and
            // no connection follows.
            GameKit.Type("ipl_testGsn", "551");
            GameKit.Click("btn_TestLogin");
            Assert.Equal("550 ~ 661 is Invite Test ID!!", GameKit.Find<Text>("lbl_Alert").text);
            EngineHost.RunFrames(5);
            Assert.False(ServerConnectMgr.Instance.isConnectServer);
        }
    }
}
