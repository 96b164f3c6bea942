/*
 * Shows a news web page in an embedded web view while the panel is enabled: OnEnable hooks the
 * helper's load and message events, shows a loading indicator and opens the page, and OnDisable
 * unhooks them and hides the view. A finished load clears the indicator.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewsController : RootPanUi {

    [SerializeField] private Text lbl_loadWebView;
    [SerializeField] private GameObject Pan_imgLoading;



    // Use this for initialization
    void Start () {
		
	}

    void OnEnable()
    {
        WebviewHelper.Instance.OnLoadedWebView += WebViewLoaded;
        WebviewHelper.Instance.OnCallFromWebView += WebCallUnity;
        lbl_loadWebView.text = "Web Loading...";
        Pan_imgLoading.SetActive(true);

        RectTransform CanvasRect = UiRootMgr.Instance.CanvasRectTrans;
        // The margins are half of the canvas size beyond 800x480 plus fixed offsets; for example,
        // a 1920x1080 canvas gives a width of 560 and a height of 300, so left and right are 620,
        // top is 390 and bottom is 345.
        Vector2 Size = new Vector2(CanvasRect.sizeDelta.x - 800f, CanvasRect.sizeDelta.y - 480f);

        float width = Size.x * 0.5f;
        float height = Size.y * 0.5f;

        int left = 60 + (int)width;
        int right = 60 + (int)width;
        int top = 90 + (int)height;
        int bottom = 45 + (int)height;

        WebviewHelper.Instance.ShowWebView(string.Format("{0}/{1}", ServerConnectMgr.Instance.ConfigData.root_webview, "news"), left, right, top, bottom, true);
    }

    void OnDisable()
    {
        // Removing both handlers here stops repeated enables from registering them twice.
        WebviewHelper.Instance.OnLoadedWebView -= WebViewLoaded;
        WebviewHelper.Instance.OnCallFromWebView -= WebCallUnity;
        WebviewHelper.Instance.HideWebView();
    }

    void WebViewLoaded(string _url)
    {
        lbl_loadWebView.text = string.Empty;
        Pan_imgLoading.SetActive(false);
    }

    void WebCallUnity(string _msg)
    {
        lbl_loadWebView.text = string.Format("CallFromWeb : {0}", _msg);
    }

    public void BtnClicked(Button _btn)
    {
        SoundPlayer.instance.PlayEFS("sound_common_button", false, true, null);

        if (_btn.name.Equals("btn_Close"))
        {
            UiRootMgr.Instance.SetActiveRootPan("Root_News", false, null);
        }

    }
}
