/*
 * Drives a sample screen that exercises a native-plugin manager reached through
 * NativoMgr.Instance, showing its results in text labels. Start fills a random label and, on
 * Android, initializes the manager with CheckNativoInit as the callback; on other platforms it
 * calls CheckNativoInit at once. CheckNativoInit reports status and the key hash and reveals the
 * button panel. UI buttons are routed by their GameObject name through ChangeSceneBtn and
 * BtnClicked, and Update maps Escape to hiding an open web view or asking to quit. Asynchronous
 * results come back through callbacks that append lines to lbl_notice.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class NativoSample_Basic : MonoBehaviour {
    [SerializeField]
    private Text lbl_notice = null;

    [SerializeField]
    private Text lbl_rndText = null;

    [SerializeField]
    private Text lbl_netInfo = null;

    [SerializeField]
    private GameObject Obj_BtnPan = null;

    [SerializeField]
    private InputField ipl_url = null;

    [SerializeField]
    private InputField ipl_marginL = null;

    [SerializeField]
    private InputField ipl_marginT = null;

    [SerializeField]
    private InputField ipl_marginR = null;

    [SerializeField]
    private InputField ipl_marginB = null;

    /// <summary>
    /// Static, so one delegate is shared by every instance and reused across Escape presses; Update
    /// creates it lazily on first need.
    /// </summary>
    private static Action<bool> exitConfirmHandler;

	void Start () {
        // The int overload of Random.Range excludes its upper bound, so the number always has six
        // digits, from 100000 to 999999.
        lbl_rndText.text = string.Format("Nativo Random Text - {0}", (object)UnityEngine.Random.Range(100000, 1000000));
        // Off Android no initialization call is made, so the button panel is enabled immediately.
        if (Application.platform != RuntimePlatform.Android)
        {
            CheckNativoInit();
            return;
        }
        lbl_notice.text = "InitNativo...";
        NativoMgr.Instance.InitNativo(new System.Action(CheckNativoInit));
    }

    private void CheckNativoInit()
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            lbl_notice.text = "InitNativo UnityEditor";
        }
        else
        {
            lbl_notice.text = "InitNativo - Complete";
        }
        // Appends the key hash on a new line below whichever status text was just set.
        lbl_notice.text = string.Format("{0}\nPackage KeyHash : {1}", (object)lbl_notice.text, (object)NativoMgr.Instance.GetAppKeyHash());
        // The button panel becomes visible only after initialization has reported back.
        Obj_BtnPan.SetActive(true);
    }

    private void Update()
    {
        if (!Input.GetKeyDown(KeyCode.Escape))
        {
            return;
        }
        // An open web view takes precedence: Escape closes it instead of prompting to exit.
        if (NativoMgr.Instance.isWebViewVisible)
        {
            NativoMgr.Instance.HideWebView(false);
        }
        else
        {
            if (exitConfirmHandler == null)
            {
                exitConfirmHandler = new Action<bool>(ExitConfirmEvent);
            }
            NativoMgr.Instance.ShowConfirmDialog("Nativo Exit", "End App?", exitConfirmHandler, "OK", "Cancel");
        }
    }

    /// <summary>
    /// Buttons are identified by GameObject name; a name matching none of the checks does nothing.
    /// </summary>
    public void ChangeSceneBtn(Button _btn)
    {
        if (_btn.name.Equals("btn_dialog"))
        {
            SceneManager.LoadScene("Sample_Dialog");
            return;
        }
        if (_btn.name.Equals("btn_iap"))
        {
            SceneManager.LoadScene("Sample_IAP");
            return;
        }
        if (_btn.name.Equals("btn_TTS"))
        {
            SceneManager.LoadScene("Sample_TTS");
            return;
        }
    }

    public void BtnClicked(Button _btn)
    {
        if (_btn.name.Equals("btn_clearText"))
        {
            this.lbl_notice.text = "Clear Text";
            return;
        }
        if (_btn.name.Equals("btn_getGcmId"))
        {
            // The registration ID arrives later, in GcmRegistCallBack.
            NativoMgr.Instance.EnableSetGCM("YOUR_GCM_SENDER_ID", new System.Action<string>(this.GcmRegistCallBack));
            return;
        }
        if (_btn.name.Equals("btn_toast"))
        {
            NativoMgr.Instance.ShowToast("Nativo Toast Test");
            NativoMgr.Instance.Vibrate(100L);
            return;
        }
        if (_btn.name.Equals("btn_clipCopy"))
        {
            NativoMgr.Instance.CopyTextToClipboard(this.lbl_rndText.text);
            NativoMgr.Instance.ShowToast("Nativo CopyTextToClipboard Success");
            return;
        }
        if (_btn.name.Equals("btn_clipPaste"))
        {
            NativoMgr.Instance.PasteTextFromClipboard(new System.Action<string>(this.PasteCallBack));
            return;
        }
        if (_btn.name.Equals("btn_webview"))
        {
            // The dialog's boolean answer goes to WebViewConfirmEvent, which passes it as the last
            // ShowWebView argument to pick the background.
            NativoMgr.Instance.ShowConfirmDialog("Nativo WebView", "Select WebView Background Transparent", new Action<bool>(this.WebViewConfirmEvent), "Transparent", "White");
            return;
        }
        if (_btn.name.Equals("btn_restart"))
        {
            NativoMgr.Instance.AppRestart();
        }
    }

    private void PasteCallBack(string _pasteTxt)
    {
        // Appends rather than replaces, so notice text accumulates until btn_clearText resets it.
        lbl_notice.text = string.Format("{0}\nPaste Text - {1}", lbl_notice.text, _pasteTxt);
    }

    /// <summary>
    /// Null or empty margin fields become 0, and "12" gives 12; non-numeric text such as "a" makes
    /// int.Parse throw FormatException.
    /// </summary>
    private int GetStringToInt(string txt)
    {
        if (string.IsNullOrEmpty(txt))
        {
            return 0;
        }
        return int.Parse(txt);
    }

    private void WebViewCallBack(NativoMgr.WebCallBackType _type, string _msg)
    {
        lbl_notice.text = string.Format("{0}\nWebViewCallBack - Type : {1}, MSG : {2}", lbl_notice.text, _type.ToString(), _msg);
    }

    private void GcmRegistCallBack(string _regGcmId)
    {
        lbl_notice.text = string.Format("{0}\nGcmRegistCallBack _regGcmId - {1}", lbl_notice.text, _regGcmId);
        // An empty or null ID is still logged, but it is not shown, copied or toasted.
        if (string.IsNullOrEmpty(_regGcmId))
        {
            return;
        }
        lbl_rndText.text = _regGcmId;
        NativoMgr.Instance.CopyTextToClipboard(_regGcmId);
        NativoMgr.Instance.ShowToast("GcmRegistID CopyTextToClipboard Success");
    }

    /// <summary>
    /// Only a positive answer quits; a negative one leaves the app running.
    /// </summary>
    private static void ExitConfirmEvent(bool result)
    {
        if (result)
        {
            Application.Quit();
        }
    }

    private void WebViewConfirmEvent(bool result)
    {
        string text = this.ipl_url.text;
        // A fixed test keyword in the URL field swaps in a callback test address; any other text
        // is used as the URL unchanged.
        if (this.ipl_url.text.Equals("WebView_CallBack_Test"))
        {
            text = "http://callback-test.example/cs/";
        }
        // Margins are read from the four input fields in left, top, right, bottom order.
        NativoMgr.Instance.ShowWebView(new System.Action<NativoMgr.WebCallBackType, string>(this.WebViewCallBack), text, this.GetStringToInt(this.ipl_marginL.text), this.GetStringToInt(this.ipl_marginT.text), this.GetStringToInt(this.ipl_marginR.text), this.GetStringToInt(this.ipl_marginB.text), result);
    }
}
