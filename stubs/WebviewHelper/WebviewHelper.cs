// Stand-in for the web-view plugin (class WebviewHelper, global namespace): there is no web view on
// this player, so nothing is shown (Url holds the page asked for until it is hidden) and its events
// are never raised.
using System;

public class WebviewHelper
{
    public static WebviewHelper Instance { get; } = new WebviewHelper();

    public event Action<string> OnLoadedWebView;
    public event Action<string> OnCallFromWebView;

    public string Url { get; private set; }

    public void ShowWebView(string url, int left, int right, int top, int bottom, bool transparent) { Url = url; }
    public void HideWebView() { Url = null; }
}
