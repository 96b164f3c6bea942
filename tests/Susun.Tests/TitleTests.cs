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
            game.ToLobby("1001");
            Assert.Equal("NewOutGame", GameKit.Scene);
            Assert.Equal("1001", ServerConnectMgr.Instance.UserGameInfo.uid);
            Assert.Equal("Player1001", ServerConnectMgr.Instance.UserGameInfo.nickName);
            Assert.True(TableDataMgr.Instance.TableData_ChannelInfo.Count > 0);
        }
    }

    [Fact]
    public void G3_LobbyShowsTheUserAndTheChannelsOpenByChips()
    {
        using (GameKit game = new GameKit())
        {
            IKLPClient other = KlpTestKit.Login(game.Server, "2002");
            other.Send(new ReqRandomJoinRoom { CategoryID = 2 });
            KlpTestKit.WaitMessage<AnsRandomJoinRoom>(other);
            KlpTestKit.Login(game.Server, "1001").Close(false);
            lock (game.Server.SyncRoot) game.Server.Users[1001].Mail.Add(new Mail { Id = 1, Kind = "heart", FromGsn = 2002 });
            game.ToLobby("1001");

            Assert.Equal("Player1001", GameKit.Find<Text>("lbl_UserName").text);
            Assert.Contains("1", GameKit.Find<Text>("lbl_UserLevel").text);
            Assert.Equal("50K", GameKit.Find<ImgNumFont_Mgr>("imgNum_chips").GetImageString());
            Assert.Equal("10", GameKit.Find<Text>("lbl_Hearts").text);
            Assert.Equal("1", GameKit.Find<Text>("lbl_postCount").text);
            // 50,000 chips open the channels whose minimum they reach; the other user sits in channel 2.
            ChannelItem[] cards = UnityEngine.Object.FindObjectsOfType<ChannelItem>();
            Assert.Equal(new[] { true, true, true, false, false, false }, cards.Select(c => c.ActiveInList).ToArray());
            Assert.Equal(new[] { "0", "1", "0", "0", "0", "0" }, cards.Select(c => c.Participant).ToArray());
            other.Close(false);
        }
    }

    [Fact]
    public void G29_BackKeyInTheLobbyAsksAndQuits()
    {
        using (GameKit game = new GameKit())
        {
            game.ToLobby("1001");
            EngineHost.PressKey(KeyCode.Escape);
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
            lock (game.Server.SyncRoot) game.Server.Users[1001].Friends.Add(2002);
            game.ToLobby("1001");
            UiRootMgr.Instance.RestartGame();
            GameKit.Advance(() => GameKit.Scene == "RestartScene", 1f);
            GameKit.Until(() => GameKit.Scene == "TitleScene" && GameKit.Find<Button>("btn_svSelect") != null);
            game.ToLobby("1001");
            Assert.Equal(10, ServerConnectMgr.Instance.DefaultAvatarList.Count);
            Assert.Equal(new[] { "2002" }, ServerConnectMgr.Instance.List_MyBribevelFrirendsGSN);
        }
    }
}
