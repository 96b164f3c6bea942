/// <summary>
/// App-wide definitions. A static class, not a namespace: it also holds the GSN key, and files
/// that use its members unqualified say "using static AppDefines;".
/// </summary>
public static class AppDefines
{
    /// <summary>
    /// Key (and IV) of the AES encryption of the last logged-in GSN kept in PlayerPrefs "LTLGGSN";
    /// LoginController decrypts it with the same key written out.
    /// </summary>
    public const string GSN_Encrp_Key = "ENCRYPTION_KEY_PLACEHOLDER";

    public enum SceneType { Title, Login, Lobby, MultiGameRoom }

    /// <summary>
    /// Room error reasons, sent as a byte by the room (kick-out, tan tool) and as the contents
    /// error code of the room answers.
    /// </summary>
    public enum SusunErrorReason
    {
        kReasonOK,
        kReasonNotAutoRefillChannel,
        kReasonLimitRefillCount,
        kReasonExitReserv,
        kReasonSystemBounce,
    }

    /// <summary>
    /// "sendResult" of new_money_friendsend: SUCCESS and above is sent; -2 is still cooling down.
    /// </summary>
    public enum SendHeartResult { DENIED_TIME = -2, SUCCESS = 1 }

    public delegate void DelegateSoundEventListener(string clipName);
    public delegate void DelegateUIEventListener_void();
    public delegate void DelegateUIEventListener_int(int value);
}
