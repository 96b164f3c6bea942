using GameServer;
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
}
