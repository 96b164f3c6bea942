/*
 * Checks the splash start: with LogoMgr placed, one second of engine time keeps the first scene,
 * and four seconds reach TitleScene with tables loaded and a connection manager present.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// G1: the program's start, as example/Program.cs runs it.
[Collection("engine")]
public class StartTests
{
    [Fact]
    public void SplashLoadsTheTablesThenTheTitleScene()
    {
        EngineHost.Reset();
        EngineHost.Place("LogoMgr", typeof(LogoMgr));
        EngineHost.Advance(1f);
        Assert.NotEqual("TitleScene", SceneManager.GetActiveScene().name);

        EngineHost.Advance(3f);
        Assert.Equal("TitleScene", SceneManager.GetActiveScene().name);
        Assert.True(TableDataMgr.Instance.isTableDataLoaded);
        Assert.NotNull(ServerConnectMgr.GetInstanceNotNewMake);
        // Resetting again leaves no placed objects for the next test.
        EngineHost.Reset();
    }
}
