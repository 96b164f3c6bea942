using System;
using System.IO;
using System.Linq;
using GameServer;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Drives the program from its start against the stand-in game server, as the README's Start says:
// the start's scenes, the server on free loopback ports, frames paced to real time while the network
// answers, and a user's action as the console's input takes it.
public sealed class GameKit : IDisposable
{
    public readonly StandInServer Server;
    readonly string data;
    // An exception logged in any callback: the program turns it into its error dialog and a restart.
    readonly System.Collections.Generic.List<string> exceptions = new System.Collections.Generic.List<string>();

    public GameKit(ServerOptions options = null)
    {
        Server = new StandInServer(options ?? new ServerOptions());
        Server.Start();
        data = Path.Combine(Path.GetTempPath(), "susun-test-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("SUSUN_CONFIG_URL", Server.ConfigUrl);
        Environment.SetEnvironmentVariable("SUSUN_DATA", data);
        EngineHost.Reset();
        Application.logMessageReceived += Logged;
        Program.Start();
        Advance(() => Scene == "TitleScene" && Find<Button>("btn_svSelect") != null, 10f);
    }

    public static string Scene { get { return SceneManager.GetActiveScene().name; } }

    // Frames paced to real time, for what waits on the network.
    public static void Until(Func<bool> done, float seconds = 20f)
    {
        Assert.True(EngineHost.RunUntil(done, seconds), "timed out");
    }

    // Frames as fast as they run, for what waits on the clock alone.
    public static void Advance(Func<bool> done, float seconds)
    {
        for (float t = 0; !done(); t += 0.1f)
        {
            Assert.True(t < seconds, "timed out");
            EngineHost.Advance(0.1f);
        }
    }

    // An active object's component by the object's name.
    public static T Find<T>(string name) where T : Component
    {
        return UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault(c => c.name == name);
    }

    // A line of the console's input (Program.Input): a button pressed or an object tapped by its name.
    public static void Click(string name) { Assert.True(Program.Input(name), "no button " + name); }

    // field=text, which ends the edit, or dropdown=option.
    public static void Type(string field, string text) { Assert.True(Program.Input(field + "=" + text), "no field " + field); }

    // The server choice and the test-ID login, as a desktop player does it.
    public void Login(string gsn)
    {
        Click("btn_svSelect");
        Until(() => Find<InputField>("ipl_testGsn") != null);
        Type("ipl_testGsn", gsn);
        Click("btn_TestLogin");
    }

    // From the title to the lobby's menu and channel wheel.
    public void ToLobby(string gsn)
    {
        Login(gsn);
        Until(() => Scene == "NewOutGame" && Find<MenuController>("Root_Menu") != null && Find<ChannelController>("Root_Lobby") != null);
        EngineHost.RunFrames(2);
    }

    // The lobby of a user who joined days ago and took today's attendance bonus, so no pop-up waits;
    // setup changes the user's record before the login.
    public User ToSettledLobby(long gsn, Action<User> setup = null)
    {
        User user;
        lock (Server.SyncRoot)
        {
            user = Server.UserFor(gsn, 1);
            user.RegDate = DateTime.Now.AddDays(-3);
            user.LastAttend = DateTime.Today;
            setup?.Invoke(user);
        }
        ToLobby(gsn.ToString());
        Until(() => UiRootMgr.Instance.GetComponentsInChildren<AttendanceBonusController>(true).Length > 0 && UiRootMgr.Instance.NowActiveRootPan == null);
        return user;
    }

    // From the title into a room of the channel by its card in a settled lobby, until the room
    // state came.
    public User ToRoom(long gsn, int channel, Action<User> setup = null)
    {
        User user = ToSettledLobby(gsn, setup);
        EnterRoom(channel);
        return user;
    }

    // The channel's card pressed by its name and its number among those of that name.
    public static void EnterRoom(int channel)
    {
        ChannelItem card = null;
        Until(() => (card = UnityEngine.Object.FindObjectsOfType<ChannelItem>().FirstOrDefault(c => c.channelID == channel)) != null);
        Button[] named = UnityEngine.Object.FindObjectsOfType<Button>().Where(b => b.name == card.name).ToArray();
        Click(card.name + "#" + (Array.IndexOf(named, card.GetComponent<Button>()) + 1));
        Until(() => InGameMgr.Instance != null && !InGameMgr.Instance.isSkipingPacketByAttach_);
    }

    void Logged(string condition, string stackTrace, LogType type)
    {
        if (type == LogType.Exception) exceptions.Add(condition + "\n" + stackTrace);
    }

    public void Dispose()
    {
        Application.logMessageReceived -= Logged;
        EngineHost.Reset();
        Server.Stop();
        try { Directory.Delete(data, true); } catch (IOException) { }
        Assert.True(exceptions.Count == 0, string.Join("\n", exceptions));
    }
}
