/*
 * Places example behaviours on fresh game objects through EngineHost, drives the frame loop with
 * Advance, RunFrames and Pause, and checks what the scripts leave behind: transform positions,
 * Text contents and messages raised through Application.logMessageReceived. Every test resets
 * EngineHost both before and after its body, because objects, time and behaviours live in shared
 * static engine state. The engine collection keeps these tests from running alongside other tests
 * that use that state.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// G32: the engine's example scripts that ship with the code, placed on the engine stand-in as a
// scene would place them and run for some frames.
[Collection("engine")]
public class ExampleScriptsTests
{
    /// <summary>
    /// Places a game object carrying only the component T and hands back that component.
    /// </summary>
    static T Placed<T>(string name) where T : Component
    {
        return EngineHost.Place(name, typeof(T)).GetComponent<T>();
    }

    [Fact]
    public void TweenExamplesMoveTheirTargetsThereAndBack()
    {
        EngineHost.Reset();
        Basics basics = Placed<Basics>("Basics");
        Sequences sequences = Placed<Sequences>("Sequences");
        // The checks fall a little past whole seconds, at 1.05, 2.05 and 4.05 s of engine time, so
        // each check comes after the frame that reaches the position it expects.
        EngineHost.Advance(1.05f);
        Assert.Equal(new Vector3(-2, 2, 0), basics.cubeA.position);
        Assert.Equal(new Vector3(-2, 2, 0), basics.cubeB.position);
        EngineHost.Advance(1f);
        Assert.Equal(Vector3.zero, basics.cubeA.position);
        Assert.Equal(new Vector3(4, 2, 0), sequences.target.position);
        Assert.Equal(0.2f, sequences.target.localScale.y);
        EngineHost.Advance(2f);
        Assert.Equal(Vector3.zero, sequences.target.position);
        EngineHost.Reset();
    }

    [Fact]
    public void LifeCycleAndFpsReportWhatTheEngineDoes()
    {
        EngineHost.Reset();
        List<string> logged = new List<string>();
        // Only the message text is kept; the stack trace and log type are dropped.
        LogCallback log = (condition, stack, type) => logged.Add(condition);
        Application.logMessageReceived += log;
        // The handler is removed in finally, so it stops collecting messages into later tests even
        // when an assertion fails.
        try
        {
            GameObject go = EngineHost.Place("Probe", typeof(LifeCycleTest), typeof(FpsCheck));
            // The FPS label is the first Text below the object, inactive ones included, so it is
            // found before any frame has run.
            Text fps = go.transform.GetComponentsInChildren<Text>(true)[0];
            EngineHost.RunFrames(1);
            Assert.Equal("FPS Check", fps.text);
            // This pause is what puts "OnApplicationPause True" into the expected log below.
            EngineHost.Pause(true);
            EngineHost.Advance(1.1f);
            Assert.StartsWith("FPS ", fps.text);
            Assert.NotEqual("FPS Check", fps.text);
            // DestroyImmediate runs OnDestroy at once, so its message is already in the list when
            // the assertion runs. The suffix filter keeps only this object's lifecycle messages,
            // in the order they were raised.
            Object.DestroyImmediate(go);
            Assert.Equal(new[] { "Awake - Probe", "OnEnable - Probe", "Start - Probe", "OnApplicationPause True - Probe", "OnDestroy - Probe" },
                logged.FindAll(l => l.EndsWith(" - Probe")));
        }
        finally { Application.logMessageReceived -= log; }
        EngineHost.Reset();
    }

    [Fact]
    public void LoopScrollSampleCellsShowTheirItemsAndRemoveOne()
    {
        EngineHost.Reset();
        GameObject cell = new GameObject("Cell");
        // The cell template carries the sample item, and its lbl_name points at a Text on the same
        // object.
        cell.AddComponent<LoopScrollItem_Sample>().lbl_name = cell.AddComponent<Text>();
        LoopVerticalScrollRect scroll = Placed<LoopVerticalScrollRect>("List");
        GameObject pool = new GameObject("Pool");
        // The pool builds cells from the template and sits under the list object, keeping its
        // local placement.
        pool.AddComponent<LoopScrollPool>().CreatePoolObject = cell;
        pool.transform.SetParent(scroll.transform, false);
        scroll.totalCount = 3;
        scroll.RefillCells();
        // With false, only active cells are counted, both here and after the click below.
        LoopScrollItem_Sample[] cells = scroll.content.GetComponentsInChildren<LoopScrollItem_Sample>(false);
        Assert.Equal(new[] { "Item 0", "Item 1", "Item 2" }, System.Array.ConvertAll(cells, c => c.lbl_name.text));

        cells[0].BtnClicked(null);
        Assert.Equal(2, scroll.content.GetComponentsInChildren<LoopScrollItem_Sample>(false).Length);
        EngineHost.Reset();
    }

    [Fact]
    public void NativoSampleRunsItsDesktopBranch()
    {
        EngineHost.Reset();
        GameObject go = EngineHost.Place("Sample", typeof(NativoSample_Basic));
        Text[] texts = go.transform.GetComponentsInChildren<Text>(true);
        EngineHost.RunFrames(1);
        // The texts array was collected before the first frame, with inactive Text included.
        Assert.Contains(texts, t => t.text.StartsWith("Nativo Random Text - "));
        // The key hash comes from the Android plug-in, so on a desktop the notice stops there.
        Assert.Contains(texts, t => t.text == "InitNativo UnityEditor");

        GameObject button = new GameObject("btn_clearText");
        go.GetComponent<NativoSample_Basic>().BtnClicked(button.AddComponent<Button>());
        Assert.Contains(texts, t => t.text == "Clear Text");
        EngineHost.Reset();
    }
}
