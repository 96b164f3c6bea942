// The start: it plays the engine's part and no more. It places scene 0 (a GameObject with LogoMgr),
// has each later scene placed from its plain scene file in Scenes/ when SceneManager loads it, then
// runs the engine stand-in's frame loop until the application quits, or for the seconds given.
// Nothing is drawn; input is a line on the console, as the user's touch (Input below), e.g.
// "btn_svSelect", "ipl_testGsn=1001", "btn_TestLogin"; in a room "M0" then "B2" swaps two cards.
// A name ending in #N is the Nth active object of that name: "channelItem(Clone)#2", the third channel.
// Usage: dotnet run --project example [-- SECONDS]
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    static int Main(string[] args)
    {
        float seconds = args.Length > 0 ? float.Parse(args[0]) : float.PositiveInfinity;
        ConcurrentQueue<string> lines = new ConcurrentQueue<string>();
        new Thread(() => { for (string line; (line = Console.ReadLine()) != null;) lines.Enqueue(line.Trim()); }) { IsBackground = true }.Start();
        Start();
        string scene = null;
        EngineHost.RunUntil(() =>
        {
            string now = SceneManager.GetActiveScene().name;
            if (now != scene) Console.WriteLine("scene: " + (scene = now));
            if (lines.TryDequeue(out string line)) Input(line);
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

    // A line as the user's touch: a button's name presses it; the name of an object with pointer
    // handlers taps it (down, then up); "field=text" types into an input field and ends the edit;
    // "dropdown=option" picks that option; "name#N" is the Nth of that name. False when nothing has
    // that name.
    public static bool Input(string line)
    {
        string[] parts = line.Split('=', 2);
        string name = parts[0];
        int hash = name.LastIndexOf('#'), n;
        if (hash <= 0 || !int.TryParse(name.Substring(hash + 1), out n)) n = 1;
        else name = name.Substring(0, hash);
        if (parts.Length == 2)
        {
            InputField field = Named<InputField>(name, n);
            Dropdown dropdown = Named<Dropdown>(name, n);
            int option = dropdown == null ? -1 : dropdown.options.FindIndex(o => o.text == parts[1]);
            if (field != null)
            {
                field.text = parts[1];
                field.onEndEdit.Invoke(field.text);
            }
            else if (option >= 0) dropdown.value = option;
            else Console.WriteLine("no input field or option " + line);
            return field != null || option >= 0;
        }
        Button button = Named<Button>(name, n);
        MonoBehaviour touched = Named<MonoBehaviour>(name, n, c => c is IPointerUpHandler);
        if (button != null) button.onClick.Invoke();
        else if (touched != null)
        {
            (touched as IPointerDownHandler)?.OnPointerDown(new PointerEventData());
            ((IPointerUpHandler)touched).OnPointerUp(new PointerEventData());
        }
        else Console.WriteLine("no button " + line);
        return button != null || touched != null;
    }

    // The Nth active object of that name, counting from 1, or null.
    static T Named<T>(string name, int n, Func<T, bool> also = null) where T : Component
    {
        return UnityEngine.Object.FindObjectsOfType<T>().Where(c => c.name == name && (also == null || also(c))).ElementAtOrDefault(n - 1);
    }
}
