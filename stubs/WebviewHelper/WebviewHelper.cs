// Stand-in for the web-view plugin (class WebviewHelper, global namespace): there is no web view on
// this player, so showing and hiding do nothing and its events are never raised.
using System;

public class WebviewHelper
{
    public static WebviewHelper Instance { get; } = new WebviewHelper();

    public event Action<string> OnLoadedWebView;
    public event Action<string> OnCallFromWebView;

    public void ShowWebView(string url, int left, int right, int top, int bottom, bool transparent) { }
    public void HideWebView() { }
}
