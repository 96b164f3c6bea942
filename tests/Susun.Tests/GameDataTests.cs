/*
 * One test lets TableDataMgr load over half a second of engine time, then checks localized text,
 * level lookup, test-version flags and the saved notice list. It also adds to, deletes and reloads
 * that binary save. The other test calls the private encrypt and decrypt methods through
 * reflection to round-trip a GSN.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

// Local game data: the table data in Resources, the local saves, and the last logged-in GSN kept
// encrypted in PlayerPrefs "LTLGGSN".
[Collection("engine")]
public class GameDataTests
{
    [Fact]
    public void TableDataAndLocalSavesLoadAtStart()
    {
        EngineHost.Reset();
        // The stored language choice is removed so the LB_001 check does not depend on a language
        // left over from an earlier run.
        PlayerPrefs.DeleteKey("localizationClassification");
        // The list is written before the manager is first used, so the load it does at start picks
        // this list up.
        AppUtilities.SaveBinaryFile(new List<string> { "notice-1" }, "PostReadNoticeList");

        TableDataMgr tables = TableDataMgr.Instance;
        EngineHost.Advance(0.5f);

        Assert.True(tables.isTableDataLoaded);
        Assert.Equal("Memuat...", tables.GetLocalizedText("LB_001"));
        Assert.Equal(2, tables.GetLevelFromExp(150));
        Assert.False(tables.TableData_TestVersion["AOS"].isInspect);
        Assert.Equal(new List<string> { "notice-1" }, tables.Data_PostReadNoticeList);

        tables.AddPostReadNoticeList("notice-2");
        Assert.Equal(2, ((List<string>)AppUtilities.LoadBinaryData("PostReadNoticeList")).Count);
        AppUtilities.DeleteBinaryFile("PostReadNoticeList");
        Assert.Null(AppUtilities.LoadBinaryData("PostReadNoticeList"));
        EngineHost.Reset();
    }

    static string Call<T>(string method, params object[] args)
    {
        // GetUninitializedObject skips every constructor and field initializer, so the invoked
        // method must work without any instance state set up.
        object target = RuntimeHelpers.GetUninitializedObject(typeof(T));
        return (string)typeof(T).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);
    }

    [Fact]
    public void TheGsnTheTitleStoresIsReadBackAtLogin()
    {
        string stored = Call<TitleController>("Encrypt", "1234567890123", AppDefines.GSN_Encrp_Key);

        Assert.NotEqual("1234567890123", stored);
        Assert.Equal("1234567890123", Call<LoginController>("Decrypt", stored, "ENCRYPTION_KEY_PLACEHOLDER"));
    }
}
