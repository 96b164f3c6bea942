// Stand-in for the Firebase SDK (Firebase, Firebase.Analytics): the dependencies check out, and
// analytics calls are accepted and go nowhere.
using System.Threading.Tasks;

namespace Firebase
{
    public enum DependencyStatus { Available, UnavailableOther }

    public static class FirebaseApp
    {
        /// <summary>
        /// Always Available here; the SDK checks Google Play services on Android.
        /// </summary>
        public static DependencyStatus CheckDependencies() { return DependencyStatus.Available; }

        public static Task<DependencyStatus> FixDependenciesAsync() { return Task.FromResult(CheckDependencies()); }
    }
}

namespace Firebase.Analytics
{
    public class Parameter
    {
        public Parameter(string parameterName, long parameterValue) { }
        public Parameter(string parameterName, string parameterValue) { }
    }

    public static class FirebaseAnalytics
    {
        public static string EventAppOpen { get { return "app_open"; } }

        /// <summary>
        /// Empty bodies: nothing is recorded or sent, unlike Firebase Analytics.
        /// </summary>
        public static void SetAnalyticsCollectionEnabled(bool enabled) { }
        public static void SetUserId(string userId) { }
        public static void SetUserProperty(string name, string property) { }
        public static void LogEvent(string name) { }
        public static void LogEvent(string name, string parameterName, long parameterValue) { }
        public static void LogEvent(string name, string parameterName, string parameterValue) { }
        public static void LogEvent(string name, params Parameter[] parameters) { }
    }
}
