// Stand-in for the Unity engine's services (UnityEngine.Debug, Application, Time, Screen, SystemInfo,
// Input, PlayerPrefs, Network, StackTraceUtility): the members the project calls, with the plainest
// real behaviour of a desktop player. Not the engine; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text.Json;
using System.Threading;

namespace UnityEngine
{
    public enum LogType { Error, Warning, Log, Exception }

    public delegate void LogCallback(string condition, string stackTrace, LogType type);

    // Messages go to the console; on the main thread they are also raised through
    // Application.logMessageReceived, as in the engine.
    public static class Debug
    {
        public static void Log(object message) { Write(LogType.Log, message, null); }
        public static void LogWarning(object message) { Write(LogType.Warning, message, null); }
        public static void LogError(object message) { Write(LogType.Error, message, null); }

        internal static void LogException(Exception e)
        {
            Write(LogType.Exception, e.GetType().Name + ": " + e.Message, e.StackTrace ?? "");
        }

        static void Write(LogType type, object message, string stackTrace)
        {
            string condition = message == null ? "Null" : message.ToString();
            Console.WriteLine(type == LogType.Log ? condition : type + ": " + condition + (type == LogType.Exception ? "\n" + stackTrace : ""));
            if (Thread.CurrentThread == Engine.mainThread) Application.Raise(condition, stackTrace ?? new StackTrace(2, true).ToString(), type);
        }
    }

    public enum RuntimePlatform { OSXPlayer, WindowsPlayer, IPhonePlayer, Android, LinuxPlayer, tvOS }

    public static class Application
    {
        static string _persistentDataPath;

        // A folder of this machine's user data, as the engine gives one per application.
        public static string persistentDataPath
        {
            get
            {
                if (_persistentDataPath == null)
                {
                    // The folder comes from the SUSUN_DATA variable, or else from the temp folder,
                    // and it is created on first read. Unity instead derives it from the company
                    // and product names.
                    _persistentDataPath = Environment.GetEnvironmentVariable("SUSUN_DATA")
                        ?? Path.Combine(Path.GetTempPath(), "susun-data");
                    Directory.CreateDirectory(_persistentDataPath);
                }
                return _persistentDataPath;
            }
        }

        internal static void Forget()
        {
            _persistentDataPath = null;
            PlayerPrefs.Forget();
        }

        /// <summary>
        /// This gives the folder of the running assembly. In a Unity player it is the player's own
        /// data folder.
        /// </summary>
        public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar); } }

        // A desktop player: the code's non-mobile branches.
        public static RuntimePlatform platform
        {
            get
            {
                if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows)) return RuntimePlatform.WindowsPlayer;
                return RuntimeInformation.IsOSPlatform(OSPlatform.OSX) ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
            }
        }

        public static bool isPlaying { get { return true; } }

        public static int targetFrameRate { get; set; } = -1;

        public static event LogCallback logMessageReceived;

        internal static void Raise(string condition, string stackTrace, LogType type)
        {
            try { logMessageReceived?.Invoke(condition, stackTrace, type); }
            catch (Exception e) { Console.WriteLine("logMessageReceived: " + e); }
        }

        // Nothing is opened here: the host can read what was asked for (EngineHost.OpenedUrls).
        public static void OpenURL(string url) { EngineHost.openedUrls.Add(url); }

        // Tells every behaviour (OnApplicationQuit); the host's frame loop then stops.
        public static void Quit()
        {
            if (Engine.quitting) return;
            Engine.quitting = true;
            foreach (MonoBehaviour mb in Engine.behaviours.ToArray())
                if (mb.awakened && !mb.destroyed) Engine.Call(mb, "OnApplicationQuit");
        }
    }

    public static class Time
    {
        public static float time { get { return (float)Engine.time; } }
        public static float deltaTime { get { return Engine.deltaTime; } }
        public static float realtimeSinceStartup { get { return (float)Engine.realtime.Elapsed.TotalSeconds; } }
    }

    public static class Screen
    {
        /// <summary>
        /// The size is a fixed 1280 by 720 in this stub, whatever the display; Unity reports the
        /// current screen or window size.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        public static bool fullScreen { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    // A machine without a graphics device: nothing is drawn.
    public static class SystemInfo
    {
        public static string deviceModel { get { return Environment.MachineName; } }
        /// <summary>
        /// These are fixed values in this stub; Unity reports the limits of the actual graphics
        /// device.
        /// </summary>
        public static int maxTextureSize { get { return 16384; } }
        public static int graphicsMemorySize { get { return 0; } }
        public static int graphicsShaderLevel { get { return 0; } }
        public static bool supportsImageEffects { get { return false; } }
        public static bool supportsRenderTextures { get { return false; } }
        public static bool supportsComputeShaders { get { return false; } }
    }

    public enum KeyCode { Escape = 27 }

    // Keys come from the host (EngineHost.PressKey).
    public static class Input
    {
        public static bool multiTouchEnabled { get; set; } = true;
        public static bool GetKeyDown(KeyCode key) { return Engine.keysDown.Contains(key); }
    }

    public struct NetworkPlayer
    {
        public string ipAddress { get; internal set; }
    }

    public static class Network
    {
        // This machine's first IPv4 address that is up, else the loopback address.
        public static NetworkPlayer player
        {
            get
            {
                string ip = NetworkInterface.GetAllNetworkInterfaces()
                    .Where(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                    .SelectMany(n => n.GetIPProperties().UnicastAddresses)
                    .Select(a => a.Address).FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork)?.ToString();
                return new NetworkPlayer { ipAddress = ip ?? "127.0.0.1" };
            }
        }
    }

    public static class StackTraceUtility
    {
        public static string ExtractStackTrace() { return new StackTrace(1, true).ToString(); }
    }

    // Ints, floats and strings by key, kept in a file under persistentDataPath after each change.
    // Main thread only, as in the engine.
    public static class PlayerPrefs
    {
        sealed class Store
        {
            public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> Floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
        }

        static Store store;

        internal static void Forget() { store = null; }

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Store Prefs
        {
            get
            {
                if (store == null)
                {
                    try { store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : null; }
                    catch (JsonException) { }
                    store = store ?? new Store();
                }
                return store;
            }
        }

        static void Set<T>(Dictionary<string, T> into, string key, T value)
        {
            Remove(key);
            into[key] = value;
            Save();
        }

        static bool Remove(string key) { return Prefs.Ints.Remove(key) | Prefs.Floats.Remove(key) | Prefs.Strings.Remove(key); }

        /// <summary>
        /// The whole store is written out after every Set and every DeleteKey that removed
        /// something. Unity keeps changes in memory and writes them on PlayerPrefs.Save or on quit,
        /// and this stub has no public Save.
        /// </summary>
        static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(store)); }

        public static void SetInt(string key, int value) { Set(Prefs.Ints, key, value); }
        public static void SetFloat(string key, float value) { Set(Prefs.Floats, key, value); }
        public static void SetString(string key, string value) { Set(Prefs.Strings, key, value); }

        public static int GetInt(string key, int defaultValue) { return Prefs.Ints.TryGetValue(key, out int v) ? v : defaultValue; }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { return Prefs.Floats.TryGetValue(key, out float v) ? v : defaultValue; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return Prefs.Strings.TryGetValue(key, out string v) ? v : defaultValue; }

        public static bool HasKey(string key)
        {
            return Prefs.Ints.ContainsKey(key) || Prefs.Floats.ContainsKey(key) || Prefs.Strings.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            if (Remove(key)) Save();
        }
    }
}
