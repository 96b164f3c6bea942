// Stand-in for what the Unity player does around the scripts: it is how a host (the start program,
// the tests) runs the engine stand-in headless. Not part of Unity's API.
//
//   EngineHost.Scenes["TitleScene"] = () => ...;     builds a scene's objects when SceneManager loads it
//   void EngineHost.UseScenes(string folder)        each plain scene file <name>.scene there (PlainFiles.cs)
//                                                   builds the scene <name>
//   GameObject EngineHost.Place(string name, params Type[] components)
//                                                   places a root object with those components as a scene
//                                                   would: null serialized object references get blank
//                                                   placeholders, then Awake/OnEnable run; Start comes
//                                                   with the next frame. Placed objects are UI objects
//                                                   (RectTransform); set .tag on it for a tagged one
//   void EngineHost.RunFrames(int count)            runs frames of FrameTime each, at once
//   void EngineHost.Advance(float seconds)          runs frames until the clock has moved by seconds, at once
//   bool EngineHost.RunUntil(Func<bool> done, float timeoutSeconds)
//                                                   runs frames paced to real time (for network answers)
//                                                   until done() or the time-out or Application.Quit
//   float EngineHost.FrameTime                      1 / Application.targetFrameRate, or 1/60 when unset
//   void EngineHost.Pause(bool paused)              the application goes to the background or comes back
//                                                   (OnApplicationPause)
//   void EngineHost.PressKey(KeyCode key)           Input.GetKeyDown(key) is true during the next frame
//   void EngineHost.Reset()                         destroys every object, DontDestroyOnLoad ones too, and
//                                                   forgets the scene, a quit or scene load asked for; the next run
//                                                   reads SUSUN_DATA and its PlayerPrefs again
//   bool EngineHost.QuitRequested                   Application.Quit was called
//   IReadOnlyList<string> EngineHost.OpenedUrls     what Application.OpenURL was given
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace UnityEngine
{
    public static class EngineHost
    {
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();

        internal static readonly List<string> openedUrls = new List<string>();

        public static IReadOnlyList<string> OpenedUrls { get { return openedUrls; } }

        public static bool QuitRequested { get { return Engine.quitting; } }

        public static float FrameTime { get { return Application.targetFrameRate > 0 ? 1f / Application.targetFrameRate : 1f / 60; } }

        public static void UseScenes(string folder)
        {
            foreach (string file in System.IO.Directory.GetFiles(folder, "*.scene"))
                Scenes[System.IO.Path.GetFileNameWithoutExtension(file)] = () => PlainFiles.PlaceScene(file);
        }

        public static GameObject Place(string name, params Type[] components)
        {
            GameObject go = new GameObject(name, new RectTransform());
            go._activeSelf = false;
            foreach (Type t in components) go.AddComponent(t);
            Engine.Fill(go, new List<object>());
            go.SetActive(true);
            return go;
        }

        public static void RunFrames(int count)
        {
            for (int i = 0; i < count; i++) Engine.Step(FrameTime);
        }

        public static void Advance(float seconds)
        {
            double end = Engine.time + seconds;
            while (Engine.time < end) Engine.Step((float)Math.Min(FrameTime, end - Engine.time));
        }

        public static bool RunUntil(Func<bool> done, float timeoutSeconds)
        {
            Stopwatch clock = Stopwatch.StartNew();
            double last = 0;
            while (!done())
            {
                double now = clock.Elapsed.TotalSeconds;
                if (now >= timeoutSeconds || Engine.quitting) return false;
                Engine.Step((float)Math.Max(now - last, 0.001));
                last = now;
                double wait = FrameTime - (clock.Elapsed.TotalSeconds - now);
                if (wait > 0) Thread.Sleep(TimeSpan.FromSeconds(wait));
            }
            return true;
        }

        public static void Pause(bool paused)
        {
            foreach (MonoBehaviour mb in Engine.behaviours.ToArray())
                if (mb.awakened && !mb.destroyed && mb.go.activeInHierarchy) Engine.Call(mb, "OnApplicationPause", paused);
        }

        public static void PressKey(KeyCode key) { Engine.keysPressed.Add(key); }

        public static void Reset()
        {
            foreach (GameObject go in Engine.objects.ToArray())
                if (go._transform._parent == null) Engine.DestroyNow(go);
            Engine.toDestroy.Clear();
            Engine.pendingScene = null;
            Engine.activeScene = "";
            Engine.quitting = false;
            Application.Forget();
        }
    }
}
