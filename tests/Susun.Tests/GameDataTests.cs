using System.Reflection;
using System.Runtime.CompilerServices;
using Xunit;

// Local game data: the last logged-in GSN kept encrypted in PlayerPrefs "LTLGGSN".
public class GameDataTests
{
    static string Call<T>(string method, params object[] args)
    {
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
