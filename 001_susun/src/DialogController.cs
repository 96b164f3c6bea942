/*
 * Runs one reusable modal dialog layer: each Show method fills in labels, stores a single pending
 * callback and calls SetDialogState, which turns on the matching panel, the controller object and
 * the blocking backdrop, and records the state. Button handlers play a click sound, close through
 * SetDialogState(None) and only then call the stored callback, so a callback can open the next
 * dialog without it being closed at once. The login popup is treated apart from the others: it
 * gets no backdrop and can outlive a close. Web views, the exit prompt, the review prompt and the
 * support-mail prompt have their own handlers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DialogController : MonoBehaviour
{
	public enum DialogState
	{
		None,
		Alert,
		Confirm,
		WebView,
		Review,
		CS,
		Guide,
		GuestToBBM,
		Login,
		ChannelEnter,
		StoreLogin,
		Exit
	}

	#region Variables
	/// <summary>
	/// Starts as None, the enum's first member; only SetDialogState and LoginCompleteTitle write
	/// it.
	/// </summary>
	DialogController.DialogState _nowState;

	#region Common Components
	/// <summary>
	/// Shared backdrop behind every dialog except the login popup.
	/// </summary>
	[SerializeField] GameObject Obj_BlockBG;
	#endregion

	#region Alert Dialog Components
	[SerializeField] GameObject DialogAlert;
	[SerializeField] GameObject Obj_PanAlertTitle;
	[SerializeField] Text lbl_Alert, lbl_btnAlert, lbl_alertTitle;
	#endregion

	#region Confirm Dialog Components
	[SerializeField] GameObject DialogConfirm;
	[SerializeField] GameObject Obj_PanConfirmBtnDual, Obj_PanConfirmBtnSingle, Obj_PanConfirmTitle, Obj_btnConfirmCancel;
	[SerializeField] Text lbl_Confirm, lbl_confirmOk, lbl_confirmNo, lbl_confirmSingleOk, lbl_confirmTitle;
	/// <summary>
	/// Set from the caller's lock flag in ShowConfirm and cleared on any confirm click; this class
	/// never reads it.
	/// </summary>
	public bool LockConfirmCancel;
	#endregion

	#region WebView Dialog Components
	[SerializeField] GameObject Pan_WebView, Pan_LoadWebView, Obj_CloseWebView;
	[SerializeField] Text lbl_titleWebView, lbl_loadWebView;
	#endregion

	#region Exit Dialog Components
	[SerializeField] GameObject DialogExit;
	#endregion

	#region Review Dialog Components
	[SerializeField] GameObject DialogReview;
	#endregion

	#region CS Dialog Components
	[SerializeField] GameObject DialogCS;
	#endregion

	#region Guide Dialog Components
	[SerializeField] GameObject DialogGuide;
	#endregion

	#region Guest to BBM Dialog Components
	[SerializeField] GameObject DialogGuestToBBM;
	[SerializeField] Text lbl_guestID;
	#endregion

	#region ForceLoginPopup 공통 팝업
	[SerializeField] GameObject PopupLogin;
	[SerializeField] LoginController PopupLoginCtr;
	#endregion

	#region ChannelEnter

	[SerializeField] GameObject DialogChannel;

	#endregion

	[SerializeField] GameObject DialogStoreLogin;
	[SerializeField] Text DialogSaveGold;

	/// <summary>
	/// Holds one pending callback shared by the alert, confirm, guide, guest and login-recommend
	/// dialogs; each Show call replaces it, so the last one wins.
	/// </summary>
	event System.Action<bool> OnDialogComplete;
	#endregion

	#region Properties.
	public DialogController.DialogState NowState
	{
		get { return _nowState; }
	}
	#endregion

	#region Base Methods
	/// <summary>
	/// Showing a state never hides panels that are already open; only None hides them.
	/// </summary>
	void SetDialogState(DialogController.DialogState _setState)
	{
		switch (_setState)
		{
			case DialogController.DialogState.None:
				{
					DialogAlert.SetActive(false);
					DialogConfirm.SetActive(false);
					Pan_WebView.SetActive(false);
					DialogExit.SetActive(false);
					DialogReview.SetActive(false);
					DialogCS.SetActive(false);
					DialogGuide.SetActive(false);
					DialogGuestToBBM.SetActive(false);
					DialogChannel.SetActive(false);
					DialogStoreLogin.SetActive(false);

					// Banner ads turned on by the Exit dialog are hidden again only when the Exit
					// state itself is the one closing.
					if (NowState == DialogController.DialogState.Exit)
					{
						if (Application.platform == RuntimePlatform.Android ||
							Application.platform == RuntimePlatform.IPhonePlayer)
						{
							ServerConnectMgr.Instance.SetVisibleBannerAds(false);
						}
					}

					// If the login popup is still open under another dialog, closing that dialog
					// keeps the controller active and hands the state back to Login instead of
					// None.
					if (NowState != DialogController.DialogState.Login)
                    {
						if (PopupLogin.activeSelf == true)
                        {
							Obj_BlockBG.SetActive(false);
							_nowState = DialogController.DialogState.Login;
							return;
						}
                    }

					// In the Lobby scene a close also dismisses the login popup and deactivates
					// the whole controller.
					if (UiRootMgr.Instance.NowScene == AppDefines.SceneType.Lobby)
                    {
						PopupLogin.SetActive(false);
						Obj_BlockBG.SetActive(false);
						gameObject.SetActive(false);
					}
					else
                    {
						// In other scenes, closing while in Login hides only the other panels, so
						// the login popup and controller stay up.
						if(NowState != DialogController.DialogState.Login)
                        {
							Obj_BlockBG.SetActive(false);
							gameObject.SetActive(false);
						}
                    }

					_nowState = _setState;
					return;
				}

			case DialogController.DialogState.Alert: { DialogAlert.SetActive(true); } break;
			case DialogController.DialogState.Confirm: { DialogConfirm.SetActive(true); } break;
			case DialogController.DialogState.Guide:
				{
					PlayerPrefs.SetInt("NoViewGuidePopup", 1);
					DialogGuide.SetActive(true);
					// The guide panel is recorded as Confirm, so NowState reports Confirm while it
					// is shown; the opt-out flag is stored before the panel appears.
					_setState = DialogController.DialogState.Confirm;
				}
				break;
			case DialogController.DialogState.GuestToBBM:
				{
					DialogGuestToBBM.SetActive(true);
					// Also recorded as Confirm, like Guide.
					_setState = DialogController.DialogState.Confirm;
				}
				break;
			case DialogController.DialogState.WebView: { Pan_WebView.SetActive(true); } break;
			// On Android and iOS the exit prompt also sends tracking data, shows banner ads and,
			// once a scene is set, posts a banner log request whose reply is only logged.
			case DialogController.DialogState.Exit:
				{
					DialogExit.SetActive(true);

					if (Application.platform == RuntimePlatform.Android ||
						Application.platform == RuntimePlatform.IPhonePlayer)
					{
						// 트래킹 이벤트 전송
						ServerConnectMgr.Instance.SendTrackingEvent("View AppEnd AD");
						Amplitude.Instance.addUserProperty("Views", 1);

						ServerConnectMgr.Instance.SetVisibleBannerAds(true);

						if (UiRootMgr.Instance.NowScene != default(AppDefines.SceneType))
						{
							Dictionary<string, System.Object> sendApiData = new Dictionary<string, System.Object>();
							sendApiData.Add("type", 2);
							ServerConnectMgr.Instance.RequestApiKLP("new_bill_bannerlog", sendApiData,
							(Dictionary<string, object> _result) =>
							{
								Dictionary<string, object> _getData = _result["data"] as Dictionary<string, object>;
								GOSLog.Log(string.Format("bill_bannerlog 2 Result : {0}", _getData["getResult"].ToString()));
							}
							);
						}
					}
				}
				break;
			case DialogController.DialogState.Review: { DialogReview.SetActive(true); } break;
			case DialogController.DialogState.CS: { DialogCS.SetActive(true); } break;
			case DialogController.DialogState.Login: { PopupLogin.SetActive(true); } break;
			case DialogController.DialogState.ChannelEnter: { DialogChannel.SetActive(true); } break;
			case DialogController.DialogState.StoreLogin: { DialogStoreLogin.SetActive(true); } break;
		}

		// Any state other than None turns the controller on, since a previous close may have
		// turned it off.
		gameObject.SetActive(true);

		// The login popup draws without the shared backdrop.
		if (_setState != DialogController.DialogState.Login)
		{
			Obj_BlockBG.SetActive(true);
		}

		_nowState = _setState;
	}

	/// <summary>
	/// Follows the same rules as a None close, so an open login popup can survive it.
	/// </summary>
	public void AllDialogClose()
	{
		SetDialogState(DialogController.DialogState.None);
	}
	#endregion

	#region Alert Methods
	/// <summary>
	/// Hides the title panel; the overload below shows it with the given title.
	/// </summary>
	public void ShowAlert(string _msg, System.Action<bool> callback = null, string _okText = "OK")
	{
		Obj_PanAlertTitle.SetActive(false);
		lbl_Alert.text = _msg;
		lbl_btnAlert.text = _okText;
		OnDialogComplete = callback;
		SetDialogState(DialogController.DialogState.Alert);
	}

	public void ShowAlert(string _msg, string _title, System.Action<bool> callback = null, string _okText = "OK")
	{
		lbl_alertTitle.text = _title;
		Obj_PanAlertTitle.SetActive(true);
		lbl_Alert.text = _msg;
		lbl_btnAlert.text = _okText;
		OnDialogComplete = callback;
		SetDialogState(DialogController.DialogState.Alert);
	}

	public void ShowNetErrAlert(System.Action<bool> callback = null)
	{
		lbl_alertTitle.text = TableDataMgr.Instance.GetLocalizedTextFromKey("LA_004");
		Obj_PanAlertTitle.SetActive(true);
		lbl_Alert.text = TableDataMgr.Instance.GetLocalizedTextFromKey("LA_005");
		lbl_btnAlert.text = TableDataMgr.Instance.GetLocalizedTextFromKey("LA_015");
		OnDialogComplete = callback;
		SetDialogState(DialogController.DialogState.Alert);
	}

	public void ShowAppErrAlert(System.Action<bool> callback = null)
	{
		lbl_alertTitle.text = TableDataMgr.Instance.GetLocalizedTextFromKey("LA_013");
		Obj_PanAlertTitle.SetActive(true);
		lbl_Alert.text = TableDataMgr.Instance.GetLocalizedTextFromKey("LA_014");
		lbl_btnAlert.text = TableDataMgr.Instance.GetLocalizedTextFromKey("LA_015");
		OnDialogComplete = callback;
		SetDialogState(DialogController.DialogState.Alert);
	}

	/// <summary>
	/// Closes before invoking the callback; a callback that opens another dialog replaces
	/// OnDialogComplete while it runs.
	/// </summary>
	public void OnAlertBtnClick(bool _result = true)
	{
		SoundPlayer.instance.PlayEFS("sound_common_button");
		SetDialogState(DialogController.DialogState.None);
		if (OnDialogComplete != null)
		{
			OnDialogComplete(_result);
		}
	}
	#endregion

	#region Confirm Methods
	/// <summary>
	/// A null _noText throws NullReferenceException at ToLower.
	/// </summary>
	public void ShowConfirm(string _msg, System.Action<bool> callback = null, string _okText = "OK", string _noText = "Cancel", bool _lockBackCancel = false)
	{
		Obj_PanConfirmTitle.SetActive(false);
		lbl_Confirm.text = _msg;
		lbl_confirmOk.text = lbl_confirmSingleOk.text = _okText;
		lbl_confirmNo.text = _noText;
		LockConfirmCancel = _lockBackCancel;
		// The match ignores case: the defaults "Cancel" or "No" turn on the cancel button and the
		// single panel, while any other text such as "Later" turns on the dual panel and hides the
		// cancel button.
		if (_noText.ToLower().Equals("cancel") || _noText.ToLower().Equals("no"))
		{
			Obj_btnConfirmCancel.SetActive(true);
			Obj_PanConfirmBtnSingle.SetActive(true); Obj_PanConfirmBtnDual.SetActive(false);
		}
		else
		{
			Obj_btnConfirmCancel.SetActive(false);
			Obj_PanConfirmBtnSingle.SetActive(false); Obj_PanConfirmBtnDual.SetActive(true);
		}
		OnDialogComplete = callback;
		SetDialogState(DialogController.DialogState.Confirm);
	}

	public void ShowConfirm(string _msg, string _title, System.Action<bool> callback = null, string _okText = "OK", string _noText = "Cancel", bool _lockBackCancel = false)
	{
		lbl_confirmTitle.text = _title;
		Obj_PanConfirmTitle.SetActive(true);
		lbl_Confirm.text = _msg;
		lbl_confirmOk.text = lbl_confirmSingleOk.text = _okText;
		lbl_confirmNo.text = _noText;
		LockConfirmCancel = _lockBackCancel;
		if (_noText.ToLower().Equals("cancel") || _noText.ToLower().Equals("no"))
		{
			Obj_btnConfirmCancel.SetActive(true);
			Obj_PanConfirmBtnSingle.SetActive(true); Obj_PanConfirmBtnDual.SetActive(false);
		}
		else
		{
			Obj_btnConfirmCancel.SetActive(false);
			Obj_PanConfirmBtnSingle.SetActive(false); Obj_PanConfirmBtnDual.SetActive(true);
		}
		OnDialogComplete = callback;
		SetDialogState(DialogController.DialogState.Confirm);
	}

	/// <summary>
	/// The guide toggle below can reset the opt-out flag that SetDialogState writes on show.
	/// </summary>
	public void ShowGuidConfirm(System.Action<bool> callback = null)
	{
		OnDialogComplete = callback;
		SetDialogState(DialogController.DialogState.Guide);
	}

	public void NoViewGuideToggle(Toggle _tog)
	{
		if (_tog.isOn == true)
		{
			PlayerPrefs.SetInt("NoViewGuidePopup", 1);
		}
		else
		{
			PlayerPrefs.SetInt("NoViewGuidePopup", 0);
		}
	}

	public void ShowGuestToBBMConfirm(System.Action<bool> callback = null)
	{
		OnDialogComplete = callback;

		// PlayerPrefs.GetString returns an empty string when the key is missing, so the label then
		// ends after "Guest ID ".
		lbl_guestID.text = string.Format("Guest ID {0}", PlayerPrefs.GetString("LastUsedGuestID"));

		SetDialogState(DialogController.DialogState.GuestToBBM);
	}
	
	[Obsolete("삭제됨 포스트컨트롤러 작업 충돌안나도록 일단 함수만 비워둔체로 둠")]
	public void ShowGotoLoginBBM()
	{
	}

	/// <summary>
	/// The given object is handed to the login controller and is cleared again by
	/// LoginCompleteTitle.
	/// </summary>
	public void ShowGotoLogin(GameObject _titleCtrObj = null)
	{
		PopupLoginCtr.TitleCtrObj = _titleCtrObj;

		SetDialogState(DialogController.DialogState.Login);
	}

	/// <summary>
	/// Closes the login popup directly, bypassing SetDialogState, so other open panels stay active
	/// and the Exit banner logic does not run.
	/// </summary>
	public void LoginCompleteTitle()
	{
		PopupLoginCtr.TitleCtrObj = null;

		PopupLogin.SetActive(false);
		Obj_BlockBG.SetActive(false);
		gameObject.SetActive(false);

		_nowState = DialogController.DialogState.None;
	}

	/// <summary>
	/// Any confirm click clears the back-cancel lock.
	/// </summary>
	public void OnConfirmBtnClick(bool _result)
	{
		SoundPlayer.instance.PlayEFS("sound_common_button");
        LockConfirmCancel = false;
		// Accepting the guest dialog saves a JPEG of the whole screen while the dialog, with its
		// guest ID label, is still shown; closing and the callback with true are delayed 0.1
		// seconds.
		if (DialogGuestToBBM.activeSelf == true && _result == true)
		{
			// 캡쳐 놓치지 말도록!
			Texture2D screenTexture = new Texture2D(Screen.width, Screen.height);
			screenTexture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
			screenTexture.Apply();

			byte[] Bytes = screenTexture.EncodeToJPG();

			AppUtilities.SaveFilePersistentDataPath( Bytes, "UsedGuestID.jpg");

			// Invoke looks the method up by its name string, so renaming EndScreenShotGuestToBBM
			// breaks this call without a compile error.
			Invoke("EndScreenShotGuestToBBM", 0.1f);
		}
		else
		{
			// Declining the guide is tracked as a tutorial skip before closing.
			if (DialogGuide.activeSelf == true && _result == false)
			{
				ServerConnectMgr.Instance.SendTrackingEvent("OnBoarding - Game Tutorial", "Tutorial", "Skip");
			}

			SetDialogState(DialogController.DialogState.None);
			if (OnDialogComplete != null)
			{
				OnDialogComplete(_result);
			}
		}
	}

	void EndScreenShotGuestToBBM()
	{
		SetDialogState(DialogController.DialogState.None);
		if (OnDialogComplete != null)
		{
			OnDialogComplete(true);
		}
	}
	#endregion

	#region WebView Methods
	/// <summary>
	/// Removing each handler before adding it keeps repeated calls from subscribing it twice;
	/// nothing here unsubscribes them on close.
	/// </summary>
	public void ShowWebViewFullScreen(string _url, string _title = "", bool _exceptGsn = false, bool _isTransParent = true)
	{
		WebviewHelper.Instance.OnLoadedWebView -= WebViewLoaded;
		WebviewHelper.Instance.OnCallFromWebView -= WebCallUnity;
		WebviewHelper.Instance.OnLoadedWebView += WebViewLoaded;
		WebviewHelper.Instance.OnCallFromWebView += WebCallUnity;

		lbl_titleWebView.text = _title;
		lbl_loadWebView.text = string.Empty;
		Pan_LoadWebView.SetActive(true);
		Obj_CloseWebView.SetActive(false);

		// Unless _exceptGsn is true, the user's uid is appended as gsn with "&" when the URL
		// already has a query, e.g. "page?x=1" becomes "page?x=1&gsn=<uid>", else with "?".
		string url = _url;
		if (_exceptGsn == false)
		{
			// gsn 필요 [18.09.19]
			if (_url.Contains("?"))
			{
				url = string.Format("{0}&gsn={1}", _url, ServerConnectMgr.Instance.UserGameInfo.uid);
			}
			else
			{
				url = string.Format("{0}?gsn={1}", _url, ServerConnectMgr.Instance.UserGameInfo.uid);
			}
		}

		// Zero margins give the full-screen view, and its close button stays hidden.
		WebviewHelper.Instance.ShowWebView(url, 0, 0, 0, 0, _isTransParent);
		SetDialogState(DialogController.DialogState.WebView);
	}

	/// <summary>
	/// Builds the gsn query the same way as ShowWebViewFullScreen, but shows the close button.
	/// </summary>
	public void ShowWebView(string _url, string _title, int _marginLeft, int _marginRight, int _marginTop, int _marginBottom, bool _exceptGsn = false, bool _isTransParent = true)
	{
		WebviewHelper.Instance.OnLoadedWebView -= WebViewLoaded;
		WebviewHelper.Instance.OnCallFromWebView -= WebCallUnity;
		WebviewHelper.Instance.OnLoadedWebView += WebViewLoaded;
		WebviewHelper.Instance.OnCallFromWebView += WebCallUnity;

		lbl_titleWebView.text = _title;
		lbl_loadWebView.text = string.Empty;
		Pan_LoadWebView.SetActive(true);
		Obj_CloseWebView.SetActive(true);

		// The top margin is raised to at least 24; each margin then gets half of CanvasCompareSize
		// on its axis added, e.g. a left margin of 10 with x = 100 becomes 60.
		if (_marginTop < 24) _marginTop = 24;
		WebviewHelper.Instance.ShowWebView(_exceptGsn ? _url : string.Format(_url.Contains("?") ? "{0}&gsn={1}" : "{0}?gsn={1}", _url, ServerConnectMgr.Instance.UserGameInfo.uid),
			_marginLeft + (int)(UiRootMgr.Instance.CanvasCompareSize.x * 0.5f), _marginRight + (int)(UiRootMgr.Instance.CanvasCompareSize.x * 0.5f),
			_marginTop + (int)(UiRootMgr.Instance.CanvasCompareSize.y * 0.5f), _marginBottom + (int)(UiRootMgr.Instance.CanvasCompareSize.y * 0.5f), _isTransParent);
		SetDialogState(DialogController.DialogState.WebView);
	}

	void WebViewLoaded(string _url)
	{
		lbl_loadWebView.text = string.Empty;
		Pan_LoadWebView.SetActive(false);
	}

	/// <summary>
	/// Any message other than "webview_close" is ignored.
	/// </summary>
	void WebCallUnity(string _msg)
	{
		if (_msg.Equals("webview_close"))
		{
			CloseWebView();
		}
	}

	/// <summary>
	/// Reached both from the close button and from the page through WebCallUnity.
	/// </summary>
	public void CloseWebView()
	{
		SoundPlayer.instance.PlayEFS("sound_common_button");
		WebviewHelper.Instance.HideWebView();
		lbl_titleWebView.text = string.Empty;
		Pan_LoadWebView.SetActive(false);
		SetDialogState(DialogController.DialogState.None);
	}
	#endregion

	#region Exit Methods
	public void ShowExit()
	{
		SetDialogState(DialogController.DialogState.Exit);
	}

	/// <summary>
	/// Accepting sends a tracking event and quits without changing state; declining closes the
	/// dialog.
	/// </summary>
	public void ExitBtnClicked(bool _result)
	{
		SoundPlayer.instance.PlayEFS("sound_common_button");
		if (_result == true)
		{
			ServerConnectMgr.Instance.SendTrackingEvent("App Close");

			Application.Quit();
		}
		else SetDialogState(DialogController.DialogState.None);
	}
	#endregion

	#region Review Methods
	/// <summary>
	/// The review counter is stored before the prompt shows.
	/// </summary>
	public void ShowReview()
	{
		PlayerPrefs.SetInt("ReviewCnt", 1);
		SetDialogState(DialogController.DialogState.Review);
	}

	/// <summary>
	/// Accepting opens the install URL from the server config; either answer then closes the
	/// prompt.
	/// </summary>
	public void ReviewBtnClicked(bool _result)
	{
		SoundPlayer.instance.PlayEFS("sound_common_button");
		if (_result == true) Application.OpenURL(ServerConnectMgr.Instance.ConfigData.url_install);
		SetDialogState(DialogController.DialogState.None);

		// After the review prompt, the ranking result panel takes priority; the king mission panel
		// opens only when the order state is 2 or -1.
		if (ServerConnectMgr.Instance.isRankingPopup == true)
		{
			UiRootMgr.Instance.SetActiveRootPan("Root_RankingResult", true);
		}
		else
		{
			if (ServerConnectMgr.Instance.UserKingsOrderInfo.state == 2 || ServerConnectMgr.Instance.UserKingsOrderInfo.state == -1)
			{
				UiRootMgr.Instance.SetActiveRootPan("Pan_King_Mission", true);
			}
		}
	}
	#endregion

	#region CS Methods
	public void ShowCS()
	{
		SetDialogState(DialogController.DialogState.CS);
	}

	/// <summary>
	/// Declining just closes; accepting also opens a prefilled support mail.
	/// </summary>
	public void CSBtnClicked(bool _result)
	{
		SoundPlayer.instance.PlayEFS("sound_common_button");

		if (_result == true)
		{
			// 메일 제목에 플랫폼 종류를 넣어준다.
			string csEmailSubject = string.Empty;
			// Checked in this order, so the guest flag wins over the others: guest uses "G" plus
			// mid, the second flag "B" plus mid, Google the bare uid, and any other account "C"
			// plus uid.
			if (ServerConnectMgr.Instance.UserGameInfo.memberBBMGuest)
			{
				csEmailSubject = string.Format("[BRIBEVEL Capsa Susun] G{0}", ServerConnectMgr.Instance.UserGameInfo.mid);
			}
			else if (ServerConnectMgr.Instance.UserGameInfo.memberBBM)
			{
				csEmailSubject = string.Format("[BRIBEVEL Capsa Susun] B{0}", ServerConnectMgr.Instance.UserGameInfo.mid);
			}
			else if (ServerConnectMgr.Instance.UserGameInfo.memberGoogle)
			{
				csEmailSubject = string.Format("[BRIBEVEL Capsa Susun] {0}", ServerConnectMgr.Instance.UserGameInfo.uid);
			}
			else
			{
				csEmailSubject = string.Format("[BRIBEVEL Capsa Susun] C{0}", ServerConnectMgr.Instance.UserGameInfo.uid);
			}

			string address = "mailto:" + AppUtilities.GetCsEmailAddress();
			string template = AppUtilities.GetCsEmailTemplate();

			// Subject and body are escaped and concatenated into the mailto URL.
			string myMail = address + "?subject=" + Uri.EscapeDataString(csEmailSubject) + "&body=" + Uri.EscapeDataString(template);
			Application.OpenURL(myMail);
		}

		// Closes whether or not the mail was opened.
		SetDialogState(DialogController.DialogState.None);
	}
	#endregion

	/// <summary>
	/// The store variant shows the given gold through the comma-number helper; the other shows the
	/// channel-entry dialog and ignores _gold.
	/// </summary>
	public void ShowLoginRecommendDialogConfirm(bool _isStore, System.Action<bool> _callback, long _gold = 0)
	{
		OnDialogComplete = _callback;

		if (_isStore == true)
		{
			DialogSaveGold.text = AppUtilities.GetCommaNumber(_gold);
			SetDialogState(DialogController.DialogState.StoreLogin);
		}
		else
		{
			SetDialogState(DialogController.DialogState.ChannelEnter);
		}
	}
}
