// Stand-in for the AppsFlyer attribution SDK (class AppsFlyer, global namespace): calls are accepted
// and nothing is sent anywhere.
using System.Collections.Generic;

public static class AppsFlyer
{
    public static void init(string devKey) { }
    public static void setAppID(string appID) { }
    public static void setCustomerUserID(string id) { }
    public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues) { }
}
