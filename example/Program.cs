// The start: it plays the engine's part and no more. It places scene 0 (a GameObject with LogoMgr),
// then runs the engine stand-in's frame loop until the application quits, or for the seconds given.
// Usage: dotnet run --project example [-- SECONDS]
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

static class Program
{
    static int Main(string[] args)
    {
        float seconds = args.Length > 0 ? float.Parse(args[0]) : float.PositiveInfinity;
        EngineHost.Place("LogoMgr", typeof(LogoMgr));
        string scene = null;
        EngineHost.RunUntil(() =>
        {
            string now = SceneManager.GetActiveScene().name;
            if (now != scene) Console.WriteLine("scene: " + (scene = now));
            return false;
        }, seconds);
        return 0;
    }
}
