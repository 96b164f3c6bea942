// Stand-in for the Facebook SDK (Facebook.Unity): calls are accepted and do nothing else; the SDK
// never initializes here, so no callback is called and nothing is sent anywhere.
using System.Collections.Generic;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public interface IResult
    {
        string RawResult { get; }
    }

    public interface IAppLinkResult : IResult
    {
        string Url { get; }
        string TargetUrl { get; }
    }

    public static class FB
    {
        public static bool IsInitialized { get { return false; } }

        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null) { }
        public static void ActivateApp() { }
        public static void GetAppLink(FacebookDelegate<IAppLinkResult> callback) { }
        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null) { }

        public static class Mobile
        {
            public static void FetchDeferredAppLinkData(FacebookDelegate<IAppLinkResult> callback = null) { }
        }
    }
}
