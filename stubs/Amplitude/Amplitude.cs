// Stand-in for the Amplitude analytics SDK (class Amplitude, global namespace): calls are accepted
// and nothing is sent anywhere.
using System.Collections.Generic;

public class Amplitude
{
    public static Amplitude Instance { get; } = new Amplitude();

    public bool logging { get; set; }

    public void init(string apiKey) { }
    public void trackSessionEvents(bool enabled) { }
    public void setUserId(string userId) { }
    public void setUserProperty(string property, int value) { }
    public void setUserProperty(string property, long value) { }
    public void setUserProperties(IDictionary<string, object> properties) { }
    public void addUserProperty(string property, int value) { }
    public void logEvent(string evt) { }
    public void logEvent(string evt, IDictionary<string, object> properties) { }
    public void logRevenue(string productId, int quantity, double price) { }
}
