// The start: it plays the engine's part and no more. It places scene 0 (a GameObject with LogoMgr),
// has each later scene placed from its plain scene file in Scenes/ when SceneManager loads it, then
// runs the engine stand-in's frame loop until the application quits, or for the seconds given.
// Usage: dotnet run --project example [-- SECONDS]
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    static int Main(string[] args)
    {
        float seconds = args.Length > 0 ? float.Parse(args[0]) : float.PositiveInfinity;
        Start();
        string scene = null;
        EngineHost.RunUntil(() =>
        {
            string now = SceneManager.GetActiveScene().name;
            if (now != scene) Console.WriteLine("scene: " + (scene = now));
            return false;
        }, seconds);
        return 0;
    }

    // Scene 0 placed, the later scenes registered.
    public static void Start()
    {
        EngineHost.UseScenes(Path.Combine(AppContext.BaseDirectory, "Scenes"));
        EngineHost.Place("LogoMgr", typeof(LogoMgr));
    }
}
