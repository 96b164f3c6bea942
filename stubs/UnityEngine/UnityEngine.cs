// Stand-in for the Unity engine (UnityEngine): the members the project calls, with the plainest
// real behaviour. Not the engine; nothing is drawn.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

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
                    _persistentDataPath = Environment.GetEnvironmentVariable("SUSUN_DATA")
                        ?? Path.Combine(Path.GetTempPath(), "susun-data");
                    Directory.CreateDirectory(_persistentDataPath);
                }
                return _persistentDataPath;
            }
        }
    }
}
