/*
 * Drives the title scene from launch to the first game scene. Start picks a server from launch
 * extras, a desktop dropdown or the default, and GameStart runs GameCheckRoutine. That coroutine
 * waits on permissions and Google Play services, then requests the remote config. The config
 * callback starts a chain of callbacks: maintenance check, login, local data check, game-server
 * connect, title data, friends, invites and pending purchases. The coroutine only polls flags that
 * this chain and ServerConnectMgr set, moves the loading bar, and waits for isCheckAllComplete
 * before it loads the lobby or a room.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Firebase.Analytics;
using System.Security.Cryptography;
using System.Text;
using DG.Tweening;

/// <summary>
/// Scene component whose state is reached only through Unity messages (Start, OnDestroy,
/// OnApplicationPause), UI callbacks and the callbacks of the login chain, so the order of those
/// callbacks is what moves it forward.
/// </summary>
public class TitleController : MonoBehaviour
{
	#region /* Instance Value */



	// Public

	// Private
	private string Url_Config
	{
		// The environment variable, when set, wins over selectedServer. Otherwise "live" and "qa"
		// pick their own config, and any other value, including "dev", falls through to the dev
		// config.
		get
		{
			if (System.Environment.GetEnvironmentVariable ("SUSUN_CONFIG_URL") != null)
				return System.Environment.GetEnvironmentVariable ("SUSUN_CONFIG_URL");
			if (selectedServer == "live")
			{
				return "https://config.example/susun-live/susun-conf-live-new.json";
			}
			else if (selectedServer == "qa")
			{
				return "https://config.example/susun-qa/susun-conf-qa-new.json";
			}
			else
			{
				return "https://config.example/susun-qa/susun-conf-dev-new.json";
			}
		}
	}
    #endregion

    #region /* Inspector Value */
    // Public
    [SerializeField]
	private GameObject Pan_svSelect;
	/// <summary>
	/// Copied into ServerConnectMgr.DefaultAvatarList once permissions and Play services have
	/// passed.
	/// </summary>
	[SerializeField]
	private List<Sprite> sprite_AvatarList = new List<Sprite>();
	/// <summary>
	/// Loading bar whose width SetIntroLoadStep sets to a fraction of 300 by step.
	/// </summary>
	[SerializeField]
	private RectTransform rectTrans_LoadImg;
	[SerializeField]
	private LocalizeText lbl_LoadText;
	/// <summary>
	/// Maintenance panel, filled and shown by CheckInspect when the config marks the server as
	/// under inspection.
	/// </summary>
	[SerializeField]
	private GameObject Pan_Inspect;
	[SerializeField]
	private Text lbl_inspectTime;
	[SerializeField]
	private Text lbl_inspectReason;
	[SerializeField]
	private GameObject Pan_TestLogin;
	[SerializeField]
	private GameObject Pan_TestServer;
	[SerializeField]
	private GameObject Pan_Loading;
	/// <summary>
	/// Server dropdown, filled in Start only on desktop platforms; its chosen index is saved under
	/// "DebugSVval".
	/// </summary>
	[SerializeField]
	private Dropdown dpd_svSelect;
	/// <summary>
	/// Custom game-server address field, shown only when the dev-mode server list is set to
	/// "Custom".
	/// </summary>
	[SerializeField]
	private InputField ipl_serverIp;
	/// <summary>
	/// Test account id field, read by DebugLogin and CheckOwnLocalData; it is also filled from the
	/// launcher TestID or the saved id.
	/// </summary>
	[SerializeField]
	private InputField ipl_testGsn;

	/// <summary>
	/// Stored in UserAvatarDic under the "Default" key before the config request.
	/// </summary>
	[SerializeField]
	private Sprite sprite_BBMDefault;
	#endregion


	#region /* Private Value */
	/// <summary>
	/// Holds a numeric TestID launch extra, and is set only on Android. When it is non-empty on a
	/// mobile platform, VerifyAuth_Client skips normal login and logs in with this id.
	/// </summary>
	private string launcherSetTestID = string.Empty;
	/// <summary>
	/// Product id of a pending purchase being verified; VerifyIAP_Result sends it to tracking and
	/// then clears it.
	/// </summary>
	private string trackingPid = string.Empty;
	/// <summary>
	/// Read by Url_Config. Start or SelectServer must set it before GameStart, because
	/// GameCheckRoutine reads the URL after its waits.
	/// </summary>
	private string selectedServer = "live";
	/// <summary>
	/// GameCheckRoutine spins until this is true. Each final branch of the invite, IAP and
	/// purchase-consume chain sets it, so a new branch that forgets it leaves the title screen
	/// stuck.
	/// </summary>
	private bool isCheckAllComplete = false;
	/// <summary>
	/// Marks that the user was sent to the app settings page, so OnApplicationPause runs the
	/// permission check again on resume.
	/// </summary>
	private bool isGotoSetApp = false;
	private bool isGotoGooglePS = false;

	/// <summary>
	/// Current loading bar step, from 0 to 6; SetIntroLoadNextStep adds one to it and
	/// SetIntroLoadStep stores the new value.
	/// </summary>
	private int nowLoadStep = 0;
	#endregion

	#region /* Instance Method */
	/// <summary>
	/// Hands control to the login dialog with this object; LoginMemberComplete is the public entry
	/// point that carries on after a member login.
	/// </summary>
	private void SetActiveLogin ()
	{
		UiRootMgr.Instance.Dialog.ShowGotoLogin (this.gameObject);
	}

	/// <summary>
	/// Android reads launch extras on the UI thread and calls GameStart from inside that runnable,
	/// so the extras are applied before startup begins. iOS starts at once. Other platforms get
	/// super pass and wait for SelectServer from the server dropdown.
	/// </summary>
	private void Start()
	{
		GOSLog.QAtoFileLog ("App Start : TitleController");

		if (Application.platform == RuntimePlatform.Android)
		{
			AndroidJavaObject AOSUnityActivity = new AndroidJavaClass ("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject> ("currentActivity");

			AOSUnityActivity.Call ("runOnUiThread", new AndroidJavaRunnable(delegate() 
				{ 
					AndroidJavaObject getIntent = AOSUnityActivity.Call<AndroidJavaObject> ("getIntent");

					if (getIntent.Call<bool> ("hasExtra", "Server"))
					{
						string launcherServer = getIntent.Call<string> ("getStringExtra", "Server");

						// Compared in lower case; any value other than qa or dev selects live.
						if (launcherServer.ToLower ().Equals ("qa"))
						{
							selectedServer = "qa";
						}
						else if (launcherServer.ToLower ().Equals ("dev"))
						{
							selectedServer = "dev";
						}
						else
						{
							selectedServer = "live";
						}

						if (getIntent.Call<bool> ("hasExtra", "SuperPass"))
						{
							string superPass = getIntent.Call<string> ("getStringExtra", "SuperPass");
							ServerConnectMgr.Instance.isSuperPassUser = AppUtilities.ConvertStringToBool(superPass);

							// AutoSuperPlay is read only when a SuperPass extra exists.
							if (getIntent.Call<bool> ("hasExtra", "AutoSuperPlay"))
							{
								string autoSuperPlay = getIntent.Call<string> ("getStringExtra", "AutoSuperPlay");
								ServerConnectMgr.Instance.isAutoSuperPlay = AppUtilities.ConvertStringToBool(autoSuperPlay);
							}
						}

						if (getIntent.Call<bool> ("hasExtra", "HideDebug"))
						{
							string hideDebug = getIntent.Call<string> ("getStringExtra", "HideDebug");
							// HideDebug is inverted, so "true" turns the debug view off.
							ServerConnectMgr.Instance.activeDebugView = !AppUtilities.ConvertStringToBool(hideDebug);
						}

						if (getIntent.Call<bool> ("hasExtra", "TestID"))
						{
							launcherSetTestID = getIntent.Call<string> ("getStringExtra", "TestID");

							int outTestID = 0;

							// A non-numeric id is cleared so VerifyAuth_Client ignores it; for
							// example, "12a" becomes empty.
							if (!int.TryParse (launcherSetTestID, out outTestID))
							{
								launcherSetTestID = string.Empty;
							}
						}

						if (getIntent.Call<bool> ("hasExtra", "ShowMisiSetBtn"))
						{
							string showMisiSetBtn = getIntent.Call<string> ("getStringExtra", "ShowMisiSetBtn");
							ServerConnectMgr.Instance.ShowJoinMisiRoomBtn = AppUtilities.ConvertStringToBool(showMisiSetBtn);
						}

						GameStart ();
					}
					else
					{
						GameStart ();
					}
				}));
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			GameStart ();
		}
		else
		{
			// Desktop builds are always treated as super pass users, which lets them pass the
			// maintenance and newer-version checks.
			ServerConnectMgr.Instance.isSuperPassUser = true;

			dpd_svSelect.options.Add(new Dropdown.OptionData("dev"));
			dpd_svSelect.options.Add(new Dropdown.OptionData("qa"));
			dpd_svSelect.options.Add(new Dropdown.OptionData("live"));

			// Guards against a stale saved index. With three options, a saved 5 fails the check
			// and falls back to 0 ("dev").
			if (PlayerPrefs.GetInt ("DebugSVval", 0) < dpd_svSelect.options.Count)
			{
				dpd_svSelect.value = PlayerPrefs.GetInt ("DebugSVval", 0);
			}
			else
			{
				dpd_svSelect.value = 0;
			}

			Pan_svSelect.SetActive (true);
		}
	}

	/// <summary>
	/// Stops the pending HideInspectPanSuperPass invoke and GameCheckRoutine so neither runs on a
	/// destroyed object.
	/// </summary>
	private void OnDestroy()
	{
		this.CancelInvoke ();
		this.StopAllCoroutines ();
	}

	/// <summary>
	/// Dropdown confirm handler. It stores the option text as the server name, since Url_Config
	/// compares by text, and saves the index for the next launch.
	/// </summary>
	public void SelectServer()
	{
		Pan_svSelect.SetActive (false);

		selectedServer = dpd_svSelect.options [dpd_svSelect.value].text;
		PlayerPrefs.SetInt ("DebugSVval", dpd_svSelect.value);

		GameStart ();
	}

	/// <summary>
	/// InitServerMgr must run before the coroutine, because the coroutine's first check reads
	/// ServerConnectMgr flags.
	/// </summary>
	private void GameStart()
	{
		ServerConnectMgr.Instance.InitServerMgr ();

        Debug.Log("TitleController Name : " + ServerConnectMgr.Instance.name);
        
        StartCoroutine (GameCheckRoutine ());
    }

	private void GotoStoreGooglePS (bool _result)
	{
		isGotoGooglePS = true;
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.google.android.gms");
	}

	/// <summary>
	/// Status 2 asks the user to open the store; declining sets the status to 0, which ends the
	/// wait loop in GameCheckRoutine. Any other nonzero status shows an alert that quits the app
	/// when closed.
	/// </summary>
	private void ShowDialogGooglsPS ()
	{
		if (ServerConnectMgr.Instance.isGooglePlayServicesAvailable == 2)
		{
			UiRootMgr.Instance.Dialog.ShowConfirm (TableDataMgr.Instance.GetLocalizedTextFromKey ("LB_040"), delegate(bool _result) {
				if (_result)
				{
					GotoStoreGooglePS (true);
				}
				else
				{
					ServerConnectMgr.Instance.isGooglePlayServicesAvailable = 0;
				}
			}, TableDataMgr.Instance.GetLocalizedTextFromKey ("LB_041"), TableDataMgr.Instance.GetLocalizedTextFromKey ("LB_042"), false);
		}
		else
		{
			UiRootMgr.Instance.Dialog.ShowAlert (TableDataMgr.Instance.GetLocalizedTextFromKey ("LB_038"), delegate(bool _result) {
				Application.Quit ();
			});
		}
	}

	private void SetIntroLoadNextStep(bool _aniPass = false)
	{
		SetIntroLoadStep (nowLoadStep + 1, _aniPass);
	}

	/// <summary>
	/// Width is 300 / 6 * step, so step 2 gives 100. Without _aniPass the bar is set to the
	/// previous step's width and tweened to the new one over 0.4 s. Any running tween is killed
	/// first so that two quick calls do not fight over sizeDelta.
	/// </summary>
	private void SetIntroLoadStep(int _step, bool _aniPass = false)
	{
		if (DOTween.IsTweening (rectTrans_LoadImg))
		{
			rectTrans_LoadImg.DOKill ();
		}

		int maxStep = 6;
		float maxWidth = 300f;
		float viewWidth = maxWidth / maxStep * _step;

		if (_aniPass)
		{
			rectTrans_LoadImg.sizeDelta = new Vector2 (viewWidth, rectTrans_LoadImg.sizeDelta.y);
		}
		else
		{
			float preWidth = maxWidth / maxStep * nowLoadStep;
			rectTrans_LoadImg.sizeDelta = new Vector2 (preWidth, rectTrans_LoadImg.sizeDelta.y);

			rectTrans_LoadImg.DOSizeDelta (new Vector2 (viewWidth, rectTrans_LoadImg.sizeDelta.y), 0.4f);
		}

		nowLoadStep = _step;
	}

	/// <summary>
	/// Polls flags instead of awaiting callbacks, because permissions, Play services, connect and
	/// login are each set elsewhere. The load steps 1 and 2 are set here; the callbacks raise the
	/// step further, and the end fixes it at 6.
	/// </summary>
	private IEnumerator GameCheckRoutine ()
	{
		WaitForSeconds ws = new WaitForSeconds (1f);

		Pan_Loading.SetActive (true);

		GOSLog.QAtoFileLog ("GameCheckRoutine Start");

		lbl_LoadText.SetLocalizationKey ("LB_001");
		SetIntroLoadNextStep (true);

		// The permission dialog is shown only once, after a one-second wait. Later denials are
		// prompted again by CheckPermissions_Result after the user returns from settings.
		if (!ServerConnectMgr.Instance.isPermissionComplete)
		{
			Debug.Log ("isPermissionComplete : false");
			GOSLog.QAtoFileLog ("isPermissionComplete : false");

			yield return ws;

			UiRootMgr.Instance.Dialog.ShowConfirm (TableDataMgr.Instance.GetLocalizedTextFromKey ("LB_036"), delegate(bool _result) {
				if (_result)
				{
					isGotoSetApp = true;
					NativoMgr.Instance.GotoAppSettingPage ("com.bribevel.capsasusun.capsa.susun");
				}
				else
				{
					Application.Quit ();
				}
			});
		}

		while (!ServerConnectMgr.Instance.isPermissionComplete)
		{
			yield return null;
		}

		GOSLog.QAtoFileLog ("isPermissionComplete : true");

		if (ServerConnectMgr.Instance.isGooglePlayServicesAvailable != 0)
		{
			Debug.Log (string.Format("isGooglePlayServicesAvailable Failed: {0}", ServerConnectMgr.Instance.isGooglePlayServicesAvailable));
			GOSLog.QAtoFileLog (string.Format("isGooglePlayServicesAvailable Failed: {0}", ServerConnectMgr.Instance.isGooglePlayServicesAvailable));

			yield return ws;

			ShowDialogGooglsPS ();
		}

		// Shows the Play services dialog again whenever no dialog is open and the status is
		// positive. A negative status keeps the loop waiting without any dialog.
		while (ServerConnectMgr.Instance.isGooglePlayServicesAvailable != 0)
		{
			if (UiRootMgr.Instance.Dialog.NowState == DialogController.DialogState.None)
			{
				if (ServerConnectMgr.Instance.isGooglePlayServicesAvailable > 0)
				{
					ShowDialogGooglsPS ();
				}
			}

			yield return null;
		}

		GOSLog.QAtoFileLog ("isGooglePlayServicesAvailable Success");

		ServerConnectMgr.Instance.StartSdk_DepenanceGooglePS ();

		// Cleared first so that a repeat pass through the title scene does not add the same
		// sprites twice.
		ServerConnectMgr.Instance.DefaultAvatarList.Clear ();
		for (int i = 0; i < sprite_AvatarList.Count; i++)
		{
			ServerConnectMgr.Instance.DefaultAvatarList.Add (sprite_AvatarList [i]);
		}

        ServerConnectMgr.Instance.UserAvatarDic ["Default"] = sprite_BBMDefault;

        Application.targetFrameRate = 60; 
        // Defaults apply when nothing is saved: full BGM volume and 0.6 for effects.
        SoundPlayer.instance.volumeBGM = PlayerPrefs.GetFloat ("BGMVolumeSetting", 1f);
		SoundPlayer.instance.volumeEFS = PlayerPrefs.GetFloat ("EFSVolumeSetting", 0.6f);

		GOSLog.QAtoFileLog ("App Config Request(AWS S3)");

		// VersionCheck receives the config and starts the login chain that leads to ConnectKLP.
		// The coroutine then only waits for isConnectServer.
		ServerConnectMgr.Instance.NetRequestUrl (Url_Config, null, VersionCheck);
        

        SetIntroLoadNextStep ();

		while (!ServerConnectMgr.Instance.isConnectServer)
		{
			yield return null;
		}

		GOSLog.QAtoFileLog ("KLP : KLP_Login Request(KLPClient.Connect Complete)");
        
        // Sent only after the connect flag is set; the login flag polled next is set by
        // ServerConnectMgr.
        ServerConnectMgr.Instance.SendKLPLogin();

		while (!ServerConnectMgr.Instance.isLoginServer)
		{
			yield return null;
		}
        
		GOSLog.QAtoFileLog("KLP : KLP_Login Complete");

		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			ServerConnectMgr.Instance.InitRewaedAds ();
		}

		// Sends the locally held table versions. The verChk flags in the response then decide in
		// each Game*InfoCheck whether the cached table is replaced.
		Dictionary<string, object> dicCheckTitleData = new Dictionary<string, object> ();
		dicCheckTitleData.Add ("handsVer", TableDataMgr.Instance.TableData_SpecialHandRate ["Version"].ToString ());
		dicCheckTitleData.Add ("channelVer", TableDataMgr.Instance.Version_ChanelInfo.ToString ());
		dicCheckTitleData.Add ("productVer", TableDataMgr.Instance.Version_ProductInfo.ToString ());
		dicCheckTitleData.Add ("shopVer", TableDataMgr.Instance.Version_ShopItemInfo.ToString ());
		dicCheckTitleData.Add ("friendVer", TableDataMgr.Instance.Version_InviteGiftInfo.ToString ());

		ServerConnectMgr.Instance.RequestApiKLP ("new_check_title", dicCheckTitleData, CheckTitleResult);

		while (!isCheckAllComplete)
		{
			yield return null;
		}

		SetIntroLoadStep (6, true);

		UiRootMgr.Instance.SetVisibleLoading (false);

		// -1 means no room to rejoin; any other room number sends the user back into a multiplayer
		// room.
		if (ServerConnectMgr.Instance.curRoomNumber == -1)
		{
			UiRootMgr.Instance.LoadScene (AppDefines.SceneType.Lobby);
		}
		else
		{
			UiRootMgr.Instance.LoadScene (AppDefines.SceneType.MultiGameRoom);
		}
	}

	/// <summary>
	/// Reads the "android" config section on every platform. A forced update alert only opens the
	/// install URL and does not continue the chain. If the app is newer than a live server, super
	/// pass users may still proceed and others quit. Otherwise CheckInspect continues.
	/// </summary>
	private void VersionCheck(Dictionary<string, object> _reponseData)
	{
		GOSLog.QAtoFileLog ("App Config Response(AWS S3)");

        Dictionary<string, object> resConfigData = _reponseData ["android"] as Dictionary<string, object>;

        ServerConnectMgr.Instance.ConfigData.SetConfig (resConfigData);

        UiRootMgr.Instance.SetAppModeChange ();

        if (NeedUpdateVersion (ServerConnectMgr.Instance.ConfigData.min_ver))
		{
			UiRootMgr.Instance.Dialog.ShowAlert (TableDataMgr.Instance.GetLocalizedTextFromKey ("LB_018"), TableDataMgr.Instance.GetLocalizedTextFromKey ("LB_017"), delegate(bool _result) {

                Application.OpenURL (ServerConnectMgr.Instance.ConfigData.url_install);

			}, TableDataMgr.Instance.GetLocalizedTextFromKey ("LB_019"));
		}
		else if (HigherNewVersion (ServerConnectMgr.Instance.ConfigData.ver))
		{
			if (ServerConnectMgr.Instance.isSuperPassUser == true)
			{
				UiRootMgr.Instance.Dialog.ShowConfirm ("개발 버전으로 라이브 서버에 접속 하시겠습니까?", delegate(bool _result) {
					if (_result)
					{
						CheckInspect ();
					}
					else
					{
						Application.Quit ();
					}
				});
			}
			else
			{
				UiRootMgr.Instance.Dialog.ShowAlert ("Versi Live Server tidak sesuai.\n[Code: #000540]", delegate(bool _result) {

					Application.Quit ();

				});
			}
		}
		else
		{
			CheckInspect ();
		}
	}

	/// <summary>
	/// Returns true only in live mode when the app version is greater than the server version,
	/// comparing the first three dotted numbers in order. For example, app 1.2.10 against server
	/// 1.2.9 ties twice and wins on 10 &gt; 9. Extra parts are ignored, and fewer than three parts
	/// throws.
	/// </summary>
	private bool HigherNewVersion (string _ver)
	{
		if (!ServerConnectMgr.Instance.ConfigData.mode.Equals ("live"))
		{
			return false;
		}

		string[] splitAppVer = ServerConnectMgr.Instance.AppVer.Split (new string[] {"."}, System.StringSplitOptions.None);
		string[] splitServerVer = _ver.Split (new string[] {"."}, System.StringSplitOptions.None);

		int[] newAppVer = {int.Parse (splitAppVer [0]), int.Parse (splitAppVer [1]), int.Parse (splitAppVer [2])};
		int[] newServerVer = {int.Parse (splitServerVer [0]), int.Parse (splitServerVer [1]), int.Parse (splitServerVer [2])};

		if (newAppVer [0] > newServerVer [0])
		{
			return true;
		}
		else if (newAppVer [0] == newServerVer [0] && newAppVer [1] > newServerVer [1])
		{
			return true;
		}
		else if (newAppVer [0] == newServerVer [0] && newAppVer [1] == newServerVer [1] && newAppVer [2] > newServerVer [2])
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Mirror of HigherNewVersion without the mode check; true when the app is lower. For example,
	/// 1.2.4 against 1.2.5 is true on the third part, while 1.3.0 against 1.2.5 is false because 3
	/// &gt; 2.
	/// </summary>
	private bool NeedUpdateVersion (string _reqVer)
	{
		string[] splitAppVer = ServerConnectMgr.Instance.AppVer.Split (new string[] {"."}, System.StringSplitOptions.None);
		string[] splitReqVer = _reqVer.Split (new string[] {"."}, System.StringSplitOptions.None);

		int[] newAppVer = {int.Parse (splitAppVer [0]), int.Parse (splitAppVer [1]), int.Parse (splitAppVer [2])};
		int[] newReqVer = {int.Parse (splitReqVer [0]), int.Parse (splitReqVer [1]), int.Parse (splitReqVer [2])};

		if (newAppVer [0] < newReqVer [0])
		{
			return true;
		}
		else if (newAppVer [0] == newReqVer [0] && newAppVer [1] < newReqVer [1])
		{
			return true;
		}
		else if (newAppVer [0] == newReqVer [0] && newAppVer [1] == newReqVer [1] && newAppVer [2] < newReqVer [2])
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Setting the flag to true releases the permission wait in GameCheckRoutine; a false result
	/// asks again, to open settings or to quit.
	/// </summary>
	private void CheckPermissions_Result(bool _result)
	{
		ServerConnectMgr.Instance.isPermissionComplete = _result;

		if (_result)
		{
			isGotoSetApp = false;
		}
		else
		{
			UiRootMgr.Instance.Dialog.ShowConfirm (TableDataMgr.Instance.GetLocalizedTextFromKey ("LB_036"), delegate(bool _cResult) {
				if (_cResult)
				{
					isGotoSetApp = true;
					NativoMgr.Instance.GotoAppSettingPage ("com.bribevel.capsasusun.capsa.susun");
				}
				else
				{
					Application.Quit ();
				}
			});
		}
	}

	/// <summary>
	/// During maintenance only super pass users continue: login starts and the panel hides after
	/// one second. Everyone else stays on the panel. Outside maintenance, any config notice must be
	/// closed before login starts.
	/// </summary>
	private void CheckInspect()
	{
		if (ServerConnectMgr.Instance.ConfigData.inspect)
		{
			lbl_inspectTime.text = string.Format ("{0} ~ {1}", ServerConnectMgr.Instance.ConfigData.inspectStart.ToString("yyyy-MM-dd HH:mm"),ServerConnectMgr.Instance.ConfigData.inspectEnd.ToString("yyyy-MM-dd HH:mm"));
			lbl_inspectReason.text = ServerConnectMgr.Instance.ConfigData.inspectNotice;

			Pan_Inspect.SetActive (true);

			if (ServerConnectMgr.Instance.isSuperPassUser)
			{
				VerifyAuth_Client ();

				// Invoked by name, so renaming HideInspectPanSuperPass breaks this call without a
				// compile error.
				this.Invoke ("HideInspectPanSuperPass", 1f);
			}
		}
		else
		{
			if (!string.IsNullOrEmpty (ServerConnectMgr.Instance.ConfigData.notice))
			{
				UiRootMgr.Instance.Dialog.ShowAlert (ServerConnectMgr.Instance.ConfigData.notice, "Notice", delegate(bool _result) {
					VerifyAuth_Client ();
				}, "OK");
			}
			else
			{
				VerifyAuth_Client ();
			}
		}
	}

	private void HideInspectPanSuperPass()
	{
		Pan_Inspect.SetActive (false);
	}

	/// <summary>
	/// Desktop shows the test login panel. A launcher test id logs in automatically. A saved id
	/// with member type 1 is decrypted and used directly, type 4 goes through Google sign-in, and
	/// any other type opens the login dialog. No saved id registers a new guest.
	/// </summary>
	private void VerifyAuth_Client ()
	{
		if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer)
			{
			DebugLoginView ();
		}
		else if (!string.IsNullOrEmpty (launcherSetTestID))
		{
			ipl_testGsn.text = launcherSetTestID;
			DebugLogin ();
		}
		else
		{


			if (PlayerPrefs.HasKey ("LTLGGSN"))
			{
				int LastMemberType = PlayerPrefs.GetInt ("AuthMeberType", 0);

				if (LastMemberType == 1)
				{
					GOSLog.QAtoFileLog ("LastLoginGSN has CAPSA_Guest ConnectGameServer call");

					string decryptGSN = Decrypt (PlayerPrefs.GetString ("LTLGGSN"), AppDefines.GSN_Encrp_Key);

					ServerConnectMgr.Instance.UserGameInfo.uid = decryptGSN;
					ServerConnectMgr.Instance.UserGameInfo.memberType = LastMemberType;

					ConnectGameServer ();
				}
				else if (LastMemberType == 4)
				{
					GOSLog.QAtoFileLog ("LastLoginGSN has Google_Auth ValidateSessionBBM call");

					ServerConnectMgr.Instance.GoogleSignIn (GoogleLoginResult);
				}
				else
				{
					GOSLog.QAtoFileLog ("LastLoginGSN has Logout SetActiveLogin call");

					SetActiveLogin ();
				}
			}
			else
			{
				GOSLog.QAtoFileLog ("LastLoginGSN and LastLoginBBMID none RegistCapsaID call");

				RegistCapsaID ();
			}
		}
	}

	/// <summary>
	/// Public entry point after a member login: it closes the login dialog and continues through
	/// CheckOwnLocalData to the game-server connect.
	/// </summary>
	public void LoginMemberComplete()
	{
		UiRootMgr.Instance.Dialog.LoginCompleteTitle ();
		CheckOwnLocalData();
	}

	/// <summary>
	/// "none" is the sentinel for no saved id; any other saved value is decrypted into the field.
	/// </summary>
	private void DebugLoginView()
	{
		string lastGsn = PlayerPrefs.GetString ("LTLGGSN", "none");
		if(!lastGsn.Equals("none"))
		{
			ipl_testGsn.text = Decrypt(lastGsn, AppDefines.GSN_Encrp_Key);
		}

		Pan_TestLogin.SetActive (true);
	}

	/// <summary>
	/// Does nothing on empty input; long.Parse throws on non-numeric text. The range check is
	/// strict, so 550 and 661 pass while 551 to 660 are refused. In live mode, ids up to
	/// 9999999999999 are refused.
	/// </summary>
	public void DebugLogin()
	{
		if (!string.IsNullOrEmpty (ipl_testGsn.text))
		{
			if (long.Parse (ipl_testGsn.text) > 550 && long.Parse (ipl_testGsn.text) < 661)
			{
				UiRootMgr.Instance.Dialog.ShowAlert ("550 ~ 661 is Invite Test ID!!", null, "OK");
				return;
			}

			if (ServerConnectMgr.Instance.ConfigData.mode.Equals ("live"))
			{
				if (long.Parse (ipl_testGsn.text) <= 9999999999999)
				{
					UiRootMgr.Instance.Dialog.ShowAlert ("Test-ID can't connect to Live Server!!", null, "OK");
					return;
				}
			}

			ServerConnectMgr.Instance.isTestID = true;
			ServerConnectMgr.Instance.UserGameInfo.uid = ipl_testGsn.text;
			ServerConnectMgr.Instance.UserGameInfo.memberType = 1;
			
			ServerConnectMgr.Instance.UserGameInfo.nickName = string.Format("DevTest{0}", ServerConnectMgr.Instance.UserGameInfo.uid);

			// Connects to the game server before the per-id invite data below is loaded.
			CheckOwnLocalData ();

			Pan_TestLogin.SetActive (false);

			// Invite data is stored per test id; when nothing is saved, an empty dictionary is
			// used.
			ServerConnectMgr.Instance.TestInviteDic = AppUtilities.LoadBinaryData (string.Format ("TestInviteData{0}", ServerConnectMgr.Instance.UserGameInfo.uid), true) as Dictionary<string, System.DateTime>;

			if (ServerConnectMgr.Instance.TestInviteDic == null)
			{
				ServerConnectMgr.Instance.TestInviteDic = new Dictionary<string, System.DateTime> ();
			}
		}
	}

	/// <summary>
	/// Compares the last saved id, decrypted unless it is "none", with the id now logging in. A
	/// different id wipes the local mailbox and invite files. The current id is then saved
	/// encrypted, and the game-server connect starts.
	/// </summary>
	private void CheckOwnLocalData()
	{
		if (PlayerPrefs.HasKey ("LTLGBID"))
		{
			PlayerPrefs.DeleteKey ("LTLGBID");
		}

		string lastGSN = PlayerPrefs.GetString ("LTLGGSN", "none");

		if (!lastGSN.Equals ("none"))
		{
			lastGSN = Decrypt (lastGSN, AppDefines.GSN_Encrp_Key);
		}

		if (ServerConnectMgr.Instance.isTestID)
		{
			if (!lastGSN.Equals (ipl_testGsn.text))
			{
				DeleteOwnUserData ();
			}

			PlayerPrefs.SetString ("LTLGGSN", Encrypt (ipl_testGsn.text, AppDefines.GSN_Encrp_Key));
		}
		else
		{
			// 트래킹을 위한 로그인 아이디 보내기
			ServerConnectMgr.Instance.SendTrackingLoginID ();

			if (!lastGSN.Equals (ServerConnectMgr.Instance.UserGameInfo.uid))
			{
				DeleteOwnUserData ();
			}

			PlayerPrefs.SetString ("LTLGGSN", Encrypt (ServerConnectMgr.Instance.UserGameInfo.uid, AppDefines.GSN_Encrp_Key));
		}

		ConnectGameServer ();
	}

	private void DeleteOwnUserData()
	{
		AppUtilities.DeleteBinaryFile ("mailbox_friend", true);
		AppUtilities.DeleteBinaryFile ("mailbox_gift", true);
		AppUtilities.DeleteBinaryFile ("mailbox_note", true);
		AppUtilities.DeleteBinaryFile ("PostReadNoticeList", true);
		TableDataMgr.Instance.ClearData_InvitedList ();
	}


	/// <summary>
	/// Runs only on resume. A positive Play services status is checked again, which lets the wait
	/// loop move on after a store visit. The permission list is checked again only after a trip to
	/// settings.
	/// </summary>
	private void OnApplicationPause(bool _pause)
	{
		if (!_pause)
		{
			if (ServerConnectMgr.Instance.isGooglePlayServicesAvailable > 0)
			{
				ServerConnectMgr.Instance.CheckGooglePS ();
			}

			if (isGotoSetApp)
			{
				List<string> checkList = new List<string> ();
				checkList.Add ("READ_CONTACTS");
				checkList.Add ("READ_PHONE_STATE");
				checkList.Add ("GET_ACCOUNTS");
				checkList.Add ("WRITE_EXTERNAL_STORAGE");
				checkList.Add ("ACCESS_FINE_LOCATION");
				NativoMgr.Instance.CheckPermissions (checkList, CheckPermissions_Result);
			}
		}
	}

	/// <summary>
	/// Success looks up the game id for the signed-in member. There is no retry limit: each failure
	/// starts another sign-in.
	/// </summary>
	private void GoogleLoginResult(bool _googleSignInResult)
	{
		if (_googleSignInResult)
		{
			CheckCapsaID ();
		}
		else
		{
			// 기본 값들이 초기화 될 수 있으니 재로그인 처리
			ServerConnectMgr.Instance.GoogleSignIn (GoogleLoginResult);
		}
	}


	// 캡사 회원 가입
	private void RegistCapsaID()
	{
		// Marks the new account as member type 1 and shares CapsaID_CheckResult with CheckCapsaID.
		ServerConnectMgr.Instance.SendTrackingEvent ("OnBoarding - Account Check", "Success", "New");
		ServerConnectMgr.Instance.UserGameInfo.memberType = 1;
		Dictionary<string, object> dicJoinInfo = new Dictionary<string, object> ();
		dicJoinInfo.Add ("pg", "membership_register");

		ServerConnectMgr.Instance.NetRequestUrl ("membership", dicJoinInfo, CapsaID_CheckResult);
	}

	// 캡사 아이디 조회
	private void CheckCapsaID()
	{
		GOSLog.QAtoFileLog ("CheckCapsaID API call");

		// Saved before the request so that the next launch takes the Google path in
		// VerifyAuth_Client even if this lookup fails.
		PlayerPrefs.SetInt ("AuthMeberType", ServerConnectMgr.Instance.UserGameInfo.memberType);

		Dictionary<string, object> dicJoinInfo = new Dictionary<string, object> ();
		dicJoinInfo.Add ("pg", "membership_capsagsn");
		dicJoinInfo.Add ("memberType", ServerConnectMgr.Instance.UserGameInfo.memberType);
		dicJoinInfo.Add ("memberId", ServerConnectMgr.Instance.UserGameInfo.mid);

		ServerConnectMgr.Instance.NetRequestUrl ("membership", dicJoinInfo, CapsaID_CheckResult);
	}

	/// <summary>
	/// Takes gsn as the uid only when result is 1; otherwise the uid keeps its previous value. A
	/// uid shorter than three characters is treated as a failure and the game restarts after the
	/// network error alert.
	/// </summary>
	private void CapsaID_CheckResult(Dictionary<string, object> _reponseData)
	{
		Dictionary<string, object> getData = _reponseData ["data"] as Dictionary<string, object>;

		if (getData.ContainsKey ("result"))
		{
			if (int.Parse (getData ["result"].ToString ()) == 1)
			{
				ServerConnectMgr.Instance.UserGameInfo.uid = getData ["gsn"].ToString ();
			}
		}

		if (ServerConnectMgr.Instance.UserGameInfo.uid.Length < 3)
		{
			GOSLog.QAtoFileLog ("CapsaID_CheckResult not 1");

			GOSLog.LogError (string.Format ("CapsaID_CheckResult Err gsn : {0}", ServerConnectMgr.Instance.UserGameInfo.uid));

			UiRootMgr.Instance.Dialog.ShowNetErrAlert (delegate(bool _result) {
				UiRootMgr.Instance.RestartGame ();
			});
		}
		else
		{
			GOSLog.QAtoFileLog ("CapsaID_CheckResult success CheckOwnLocalData call");

			PlayerPrefs.SetInt ("AuthMeberType", ServerConnectMgr.Instance.UserGameInfo.memberType);

			// 로컬 실행 정보들 체크
			CheckOwnLocalData ();
		}
	}

	#region /* Server Methods */
	/// <summary>
	/// Raises the loading bar and sets the connecting text. Dev mode waits for TestServerCheck
	/// through the test server panel; other modes connect to the default address.
	/// </summary>
	private void ConnectGameServer()
	{
		SetIntroLoadNextStep ();
		lbl_LoadText.SetLocalizationKey ("LB_002");

		if (ServerConnectMgr.Instance.ConfigData.mode.Equals ("dev"))
		{
			ipl_serverIp.text = PlayerPrefs.GetString ("DebugCustomIp", string.Empty);

			Pan_TestServer.SetActive (true);
		}
		else
		{
			GOSLog.QAtoFileLog ("KLP : KLPClient.Connect Request");
            
            ServerConnectMgr.Instance.ConnectKLP (string.Empty);
            
        }
	}

	/// <summary>
	/// "Debug" connects to a fixed host. "Custom" needs exactly four dot-separated parts, for
	/// example "a.b.c.d", and is saved for next time. Any other choice uses the default. A rejected
	/// address returns early, so the panel stays open.
	/// </summary>
	public void TestServerCheck(Dropdown _serverList)
	{
		if (_serverList.options [_serverList.value].text.Equals ("Debug"))
		{
			GOSLog.QAtoFileLog ("KLP : KLPClient.Connect Request");

			ServerConnectMgr.Instance.ConnectKLP ("10.29.34.239");
		}
		else if (_serverList.options [_serverList.value].text.Equals ("Custom"))
		{
			if (!string.IsNullOrEmpty (ipl_serverIp.text))
			{
				if (ipl_serverIp.text.Split (new string[]{"."}, System.StringSplitOptions.None).Length == 4)
				{
					GOSLog.QAtoFileLog ("KLP : KLPClient.Connect Request");

					PlayerPrefs.SetString ("DebugCustomIp", ipl_serverIp.text);

					ServerConnectMgr.Instance.ConnectKLP (ipl_serverIp.text);
				}
				else
				{
					UiRootMgr.Instance.Dialog.ShowAlert ("Wrong IP", null, "OK");
					return;
				}
			}
			else
			{
				UiRootMgr.Instance.Dialog.ShowAlert ("Wrong IP", null, "OK");
				return;
			}
		}
		else
		{
			GOSLog.QAtoFileLog ("KLP : KLPClient.Connect Request");

			ServerConnectMgr.Instance.ConnectKLP (string.Empty);
		}

		Pan_TestServer.SetActive (false);
	}

	/// <summary>
	/// Shows the address field only while "Custom" is selected.
	/// </summary>
	public void ChangeDebugServerSelect(Dropdown _serverList)
	{
		if (_serverList.options [_serverList.value].text.Equals ("Custom"))
		{
			ipl_serverIp.gameObject.SetActive (true);
		}
		else
		{
			ipl_serverIp.gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Parses the title data. user_info and ranking_event are optional, while user_group, hands,
	/// channel, product, shop, friend_gift, announce_info, event_popup and myRankChannel must be
	/// present or parsing throws. ServerTimeCheck runs first because EventPopupCheck reads
	/// NowServerTime.
	/// </summary>
	private void CheckTitleResult(Dictionary<string, object> _reponseData)
	{
		SetIntroLoadNextStep ();

		Dictionary<string, object> getData = _reponseData ["data"] as Dictionary<string, object>;

		// 서버 시간 검사
		ServerTimeCheck (getData ["server_time"] as Dictionary<string, object>);

		if (getData.ContainsKey ("user_info"))
		{
			Dictionary<string, object> getData_user_info = getData ["user_info"] as Dictionary<string, object>;

			ServerConnectMgr.Instance.UserGameInfo.level = int.Parse (getData_user_info ["level"].ToString ());
			ServerConnectMgr.Instance.UserGameInfo.exp = int.Parse (getData_user_info ["exp"].ToString ());
			ServerConnectMgr.Instance.UserGameInfo.chips = long.Parse (getData_user_info ["chips"].ToString ());
			ServerConnectMgr.Instance.UserGameInfo.stars = int.Parse (getData_user_info ["stars"].ToString ());
			ServerConnectMgr.Instance.UserGameInfo.hearts = int.Parse (getData_user_info ["hearts"].ToString ());

			ServerConnectMgr.Instance.UserGameInfo.leftWatchCount = int.Parse (getData_user_info ["leftVideoCnt"].ToString ());
			ServerConnectMgr.Instance.UserGameInfo.leftChWatchCount = int.Parse (getData_user_info ["leftChVideoCnt"].ToString ());
			ServerConnectMgr.Instance.UserGameInfo.totalPlayCount = int.Parse (getData_user_info ["totalGame"].ToString ());

			ServerConnectMgr.Instance.UserGameInfo.picUrl = getData_user_info ["profileUrl"].ToString ();
			ServerConnectMgr.Instance.UserGameInfo.nickName = getData_user_info ["nickname"].ToString ();
		}

		UserGroupCheck (getData ["user_group"] as Dictionary<string, object>);
		GameHandsInfoCheck (getData ["hands"] as Dictionary<string, object>);
		GameChannelInfoCheck (getData ["channel"] as Dictionary<string, object>);
		GameProductInfoCheck (getData ["product"] as Dictionary<string, object>);
		GameShopItemInfoCheck (getData ["shop"] as Dictionary<string, object>);
		GameInviteGiftInfoCheck (getData ["friend_gift"] as Dictionary<string, object>);
		NoticeInfoCheck (getData ["announce_info"] as Dictionary<string, object>);
		EventPopupCheck (getData ["event_popup"] as List<object>);

		TableDataMgr.Instance.Data_LuckyBonusInfo = new AppStructs.LuckyBonusInfo (getData ["lucky_bonus"] as Dictionary<string, object>);

		// 핫타임
		HottimeCheck (getData ["hot_time"] as List<object>);

		GameRankInfoCheck (getData ["top_ranker"] as Dictionary<string, object>);
		// A value like "5,1,3" becomes the sorted list 1,3,5; an empty value or "none" leaves the
		// existing list untouched.
		string rrchstr = getData ["myRankChannel"].ToString ();
		if (!string.IsNullOrEmpty (rrchstr))
		{
			if (!rrchstr.Equals ("none"))
			{
				ServerConnectMgr.Instance.UserGameInfo.rankerChannelList.Clear ();

				string[] rrchSplit = rrchstr.Split (',');

				for (int i = 0; i < rrchSplit.Length; i++)
				{
					ServerConnectMgr.Instance.UserGameInfo.rankerChannelList.Add (int.Parse (rrchSplit [i]));
				}

				ServerConnectMgr.Instance.UserGameInfo.rankerChannelList.Sort ();
			}
		}


		if (getData.ContainsKey ("ranking_event"))
		{
			Dictionary<string, object> getData_ranking_event = getData ["ranking_event"] as Dictionary<string, object>;

			ServerConnectMgr.Instance.RankingEvent_Start = System.DateTime.Parse (getData_ranking_event ["startDate"].ToString ());
			ServerConnectMgr.Instance.RankingEvent_End = System.DateTime.Parse (getData_ranking_event ["endDate"].ToString ());
		}

		// 채널 제한 설정
		if (PlayerPrefs.HasKey ("FirstCh"))
		{
			// The five-channel permission is decided once per install: guests get false, others
			// true, and the saved value is reused afterwards.
			ServerConnectMgr.Instance.fiveChannelEnter = bool.Parse (PlayerPrefs.GetString ("FirstCh"));
		}
		else
		{
			if (ServerConnectMgr.Instance.UserGameInfo.memberGuest)
			{
				ServerConnectMgr.Instance.fiveChannelEnter = false;
				PlayerPrefs.SetString ("FirstCh", bool.FalseString);
			}
			else
			{
				ServerConnectMgr.Instance.fiveChannelEnter = true;
				PlayerPrefs.SetString ("FirstCh", bool.TrueString);
			}
		}

		// Continues the chain through SetMyAvatarResult to the friend and invite requests.
		ServerConnectMgr.Instance.SetMyAvatar (SetMyAvatarResult);
    }

	#region CheckTitle_Result

	/// <summary>
	/// Ignores the avatar result and always moves on to the friend list request.
	/// </summary>
	private void SetMyAvatarResult(bool _result)
	{
		ServerConnectMgr.Instance.RequestApiKLP ("new_friend_bribevel", null, UserBribevelFriendsCheck, false);
	}

	private void ServerTimeCheck(Dictionary<string, object> _getData)
	{
		System.DateTime nowServerTime = System.DateTime.Parse (_getData ["NowTime"].ToString());

		ServerConnectMgr.Instance.SetServerTime (nowServerTime);
	}

	private void HottimeCheck(List<object> _getData)
	{
		if (_getData != null)
		{
			TableDataMgr.Instance.SetDataHottimeInfo (_getData);
		}
	}

	private void GameRankInfoCheck(Dictionary<string, object> _getData)
	{
		if (_getData != null)
		{
			TableDataMgr.Instance.SetDataTopRankingInfo (_getData);
		}
	}

	private void UserGroupCheck(Dictionary<string, object> _getData)
	{
		ServerConnectMgr.Instance.UserGameInfo.groupId = int.Parse (_getData ["groupId"].ToString());
		ServerConnectMgr.Instance.UserGameInfo.isNRU = bool.Parse (_getData ["nru"].ToString());
		ServerConnectMgr.Instance.UserGameInfo.regDate = System.DateTime.Parse (_getData ["regDate"].ToString());

		ServerConnectMgr.Instance.WelcomeMoney = long.Parse (_getData ["signMoney"].ToString ());
		ServerConnectMgr.Instance.RefillAbleMoney = long.Parse (_getData ["onMoney"].ToString ());
	}

	/// <summary>
	/// A verChk of true means the cached table is current; false saves the received table and
	/// applies it.
	/// </summary>
	private void GameHandsInfoCheck(Dictionary<string, object> _getData)
	{
		if (!bool.Parse (_getData ["verChk"].ToString ()))
		{
			AppUtilities.SaveBinaryFile (_getData, "hands_info", true);
			TableDataMgr.Instance.SetDataHandsRate (_getData);
		}
	}

	private void GameChannelInfoCheck(Dictionary<string, object> _getData)
	{
		// 채널 정보 확인
		if (!bool.Parse (_getData ["verChk"].ToString ()))
		{
			AppUtilities.SaveBinaryFile (_getData, "chanel_info", true);
			TableDataMgr.Instance.SetDataChannelInfo (_getData);
		}
	}

	private void GameProductInfoCheck(Dictionary<string, object> _getData)
	{
		// 패키지 상품 정보 확인
		if (!bool.Parse (_getData ["verChk"].ToString ()))
		{
			AppUtilities.SaveBinaryFile (_getData, "product_info", true);
			TableDataMgr.Instance.SetDataProductInfo (_getData);
		}
	}

	private void GameShopItemInfoCheck(Dictionary<string, object> _getData)
	{
		// 상점 칩, 볼 아이템 정보 확인
		if (!bool.Parse (_getData ["verChk"].ToString ()))
		{
			AppUtilities.SaveBinaryFile (_getData, "shopitem_info", true);
			TableDataMgr.Instance.SetDataShopItemInfo (_getData);
		}
		else
		{
			// Unlike the other tables, shop items are reloaded from the cache when current, since
			// InitIAP_Result later reads TotalRegistShopItemIds.
			TableDataMgr.Instance.LoadData_ShopItemInfo ();
		}
	}

	private void GameInviteGiftInfoCheck(Dictionary<string, object> _getData)
	{
		// 친구초대 선물 정보 확인
		if (!bool.Parse (_getData ["verChk"].ToString ()))
		{
			AppUtilities.SaveBinaryFile (_getData, "invitegift_info", true);
			TableDataMgr.Instance.SetDataInviteGiftInfo (_getData);
		}
	}

	private void NoticeInfoCheck(Dictionary<string, object> _getData)
	{
		List<object> tmpAnnounceList = _getData ["Announce"] as List<object>;

		// Cleared before CheckNoticeInfo refills it, so the list always reflects only this
		// response.
		ServerConnectMgr.Instance.NoticeList.Clear ();

		for (int i = 0, max = tmpAnnounceList.Count; i < max; i++)
		{
			ServerConnectMgr.Instance.CheckNoticeInfo (tmpAnnounceList [i] as Dictionary<string, object>);
		}
	}

	/// <summary>
	/// Clears the do-not-show list once the server date is past the saved date. For example, a
	/// saved date of the 10th checked on the 11th gives 1 day, which is greater than 0, so the list
	/// is cleared; on the same day it is kept. The popup list is then rebuilt from the response.
	/// </summary>
	private void EventPopupCheck (List<object> _getData)
	{
		System.DateTime prevEvPopDate = System.DateTime.MinValue;

		if (PlayerPrefs.HasKey ("EvPopDate"))
		{
			prevEvPopDate = System.DateTime.Parse (PlayerPrefs.GetString ("EvPopDate")).Date;

			GOSLog.Log (string.Format ("Event No Popup Save Date : {0}, Check Pass Day : {1}", prevEvPopDate.ToString (), (ServerConnectMgr.Instance.NowServerTime.Date - prevEvPopDate).Days));

			if ((ServerConnectMgr.Instance.NowServerTime.Date - prevEvPopDate).Days > 0)
			{
				TableDataMgr.Instance.ClearEventPopupNoViewList ();
			}
		}

		ServerConnectMgr.Instance.EventPopupList.Clear ();
		for (int i = 0, max = _getData.Count; i < max; i++)
		{
			Dictionary<string , object>	tmpEventData = _getData [i] as Dictionary<string , object>;

			ServerConnectMgr.Instance.EventPopupList.Add (new AppStructs.EventPopupInfo (int.Parse (tmpEventData ["seq"].ToString()),
				tmpEventData["imgUrl"].ToString(),
				int.Parse(tmpEventData["linkType"].ToString()),
				tmpEventData["linkUrl"].ToString(),
			System.DateTime.Parse(tmpEventData["startDate"].ToString()),
			System.DateTime.Parse(tmpEventData["endDate"].ToString())
			));
		}
	}

    /// <summary>
    /// Replaces the friend id list, then sends the count of locally stored invites to get the
    /// invite reward state.
    /// </summary>
    private void UserBribevelFriendsCheck(Dictionary<string, object> _reponseData)
	{
		List<object> getData = _reponseData ["data"] as List<object>;

		ServerConnectMgr.Instance.List_MyBribevelFrirendsGSN.Clear ();
		for (int i = 0, max = getData.Count; i < max; i++)
		{
			ServerConnectMgr.Instance.List_MyBribevelFrirendsGSN.Add (getData [i].ToString ());
		}

		Dictionary<string, object> dicCheckInviteReward = new Dictionary<string, object> ();
		dicCheckInviteReward.Add ("cnt", TableDataMgr.Instance.Data_InvitedList.Count);

		ServerConnectMgr.Instance.RequestApiKLP ("new_friend_rewardinfo", dicCheckInviteReward, UserInviteInfoCheck, false);
	}

	/// <summary>
	/// rewardState such as "1,0,1" becomes one bool per reward through ConvertStringToBool. A
	/// non-empty inviteList is stored in reverse order and saved. An empty list with inviteMonth 0
	/// clears the local invites. Desktop finishes here, and mobile continues into IAP init.
	/// </summary>
	private void UserInviteInfoCheck(Dictionary<string, object> _reponseData)
	{
		SetIntroLoadNextStep ();

		Dictionary<string, object> getData = _reponseData ["data"] as Dictionary<string, object>;

		ServerConnectMgr.Instance.UserGameInfo.inviteCount = int.Parse (getData ["inviteCount"].ToString());
		string[] splitInviteRewardTF = getData ["rewardState"].ToString().Split (new string[]{","}, System.StringSplitOptions.None);

		ServerConnectMgr.Instance.UserGameInfo.inviteGetGiftList.Clear ();

		for (int i = 0, max = splitInviteRewardTF.Length; i < max; i++)
		{
			ServerConnectMgr.Instance.UserGameInfo.inviteGetGiftList.Add (AppUtilities.ConvertStringToBool(splitInviteRewardTF [i]));
		}

		List<object> resInviteList = getData ["inviteList"] as List<object>;

		if (resInviteList.Count > 0)
		{
			TableDataMgr.Instance.Data_InvitedList.Clear ();

            for (int i = resInviteList.Count - 1; i >= 0; i--)
			{
				TableDataMgr.Instance.Data_InvitedList.Add (resInviteList[i].ToString ());
			}

			AppUtilities.SaveBinaryFile (TableDataMgr.Instance.Data_InvitedList, "invitedList", true);
		}
		else
		{
			if (int.Parse (getData ["inviteMonth"].ToString ()) == 0)
			{
				if (TableDataMgr.Instance.Data_InvitedList.Count > 0)
				{
					TableDataMgr.Instance.Data_InvitedList.Clear ();
					TableDataMgr.Instance.ClearData_InvitedList ();
				}
			}
		}

		if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer)
		{
			ServerConnectMgr.Instance.isReadyIAP = true;
			isCheckAllComplete = true;
		}
		else
		{
			NativoMgr.Instance.InitIAP (ServerConnectMgr.Instance.AppApiKey, delegate(bool _result) {
				InitIAP_Result (_result);
			});
		}
	}

	/// <summary>
	/// On success, copies the registered shop ids into an array and asks the native side for a
	/// purchase left unconsumed. If init fails, the flow completes without a purchase check.
	/// </summary>
	private void InitIAP_Result(bool _result)
	{
		if (_result)
		{
			ServerConnectMgr.Instance.isReadyIAP = true;

            string[] proudctIds = new string[TableDataMgr.Instance.TotalRegistShopItemIds.Count];

			for (int i = 0, max = TableDataMgr.Instance.TotalRegistShopItemIds.Count; i < max; i++)
			{
				proudctIds [i] = TableDataMgr.Instance.TotalRegistShopItemIds [i];
			}

			NativoMgr.Instance.GetFailedConsumeProduct (proudctIds, FailedConsumeProduct_Result);
		}
		else
		{
			GOSLog.LogError ("InitIAP Failed");

			isCheckAllComplete = true;
		}
	}

	/// <summary>
	/// A pid key marks a pending purchase whose original receipt and signature are sent for
	/// verification; no pid means nothing is pending and the flow completes.
	/// </summary>
	private void FailedConsumeProduct_Result(Dictionary<string, object> _failedProductInfo)
{
        if (_failedProductInfo.ContainsKey("pid"))
		{
			GOSLog.QAtoFileLog (string.Format ("FailedConsumeProduct Exist - {0}, {1}\n{2}", _failedProductInfo ["pid"].ToString (), _failedProductInfo ["oid"].ToString (), MiniJSON.Json.Serialize (_failedProductInfo))); 

			trackingPid = _failedProductInfo ["pid"].ToString ();

			Dictionary<string, object> dicVerityIapData = new Dictionary<string, object>();
			dicVerityIapData.Add("oriJson", _failedProductInfo["oriJson"].ToString());
			dicVerityIapData.Add("sign", _failedProductInfo["sign"].ToString());

			ServerConnectMgr.Instance.VerifyIAP(dicVerityIapData, VerifyIAP_Result);
		}
		else
		{
			GOSLog.Log ("FailedConsumeProduct - None");

			isCheckAllComplete = true;
		}
        }

    /// <summary>
    /// Verified purchases are consumed and tracked. Code -3 is consumed with no alert. Any other
    /// failure offers a support mail link. trackingPid is cleared after the synchronous tracking
    /// call.
    /// </summary>
    private void VerifyIAP_Result(bool _resultVF, int _resultCode)
	{
		if (_resultVF)
		{
			NativoMgr.Instance.ConsumePurchaseItem (ConsumePurchase_Result);

			if (!string.IsNullOrEmpty (trackingPid))
			{
				ServerConnectMgr.Instance.SendTrackingPurchase (trackingPid, false);
			}
		}
		else
		{
			if (_resultCode == -3)
			{
				NativoMgr.Instance.ConsumePurchaseItem (delegate(Dictionary<string, object> _result) {
					isCheckAllComplete = true;
				});
			}
			else
			{
				UiRootMgr.Instance.Dialog.ShowAlert (TableDataMgr.Instance.GetLocalizedTextFromKey ("LB_033"), TableDataMgr.Instance.GetLocalizedTextFromKey ("LB_032"), CallBack_PurchaseMailLink, TableDataMgr.Instance.GetLocalizedTextFromKey ("LB_034"));
			}
		}

		trackingPid = string.Empty;
	}

	/// <summary>
	/// Every branch sets isCheckAllComplete only after its alert is closed, so the scene change
	/// waits for the user.
	/// </summary>
	private void ConsumePurchase_Result(Dictionary<string, object> _consumeInfo)
	{
		if (bool.Parse (_consumeInfo ["result"].ToString()))
		{
			GOSLog.Log (string.Format ("Consume Success - {0}", _consumeInfo ["pid"].ToString ()));

			UiRootMgr.Instance.Dialog.ShowAlert (TableDataMgr.Instance.GetLocalizedTextFromKey ("LB_021"), TableDataMgr.Instance.GetLocalizedTextFromKey ("LB_020"), delegate(bool _result) {
				isCheckAllComplete = true;
			}, TableDataMgr.Instance.GetLocalizedTextFromKey ("LB_022"));
		}
		else
		{
			int failResult = int.Parse(_consumeInfo["errCode"].ToString());

			if (failResult == 1)
			{
				GOSLog.Log ("Consume Failed - User Canceled");

				UiRootMgr.Instance.Dialog.ShowAlert (TableDataMgr.Instance.GetLocalizedTextFromKey ("LD_004"), delegate(bool _result) {
					isCheckAllComplete = true;
				});
			}
			else
			{
				if (failResult == 8)
				{
					GOSLog.LogError ("Consume Failed - ITEM_NOT_OWNED (Canceled Buy)");
				}
				else
				{
					GOSLog.LogError (string.Format ("Consume Failed - {0}", failResult));
				}

				UiRootMgr.Instance.Dialog.ShowAlert ("결제 소비 처리에 실패했습니다.\n고객센터로 문의 해주세요.", delegate(bool _result) {
					isCheckAllComplete = true;
				});
			}
		}
	}

	/// <summary>
	/// The mail subject ends with a member tag: G or B followed by mid for the two member kinds
	/// checked first, the bare uid for Google members, and C followed by uid otherwise. Subject and
	/// body are URI-escaped into a mailto link, and the flow completes.
	/// </summary>
	private void CallBack_PurchaseMailLink (bool _result)
	{
		string subject = string.Empty;

		//ID값에 따른 회원정보
		if (ServerConnectMgr.Instance.UserGameInfo.memberBBMGuest)
		{
			subject = string.Format("[BRIBEVEL Capsa Susun] G{0}", ServerConnectMgr.Instance.UserGameInfo.mid);
		}
		else if (ServerConnectMgr.Instance.UserGameInfo.memberBBM)
		{
			subject = string.Format("[BRIBEVEL Capsa Susun] B{0}", ServerConnectMgr.Instance.UserGameInfo.mid);
		}
		else if (ServerConnectMgr.Instance.UserGameInfo.memberGoogle)
		{
			subject = string.Format("[BRIBEVEL Capsa Susun] {0}", ServerConnectMgr.Instance.UserGameInfo.uid);
		}
		else
		{
			subject = string.Format("[BRIBEVEL Capsa Susun] C{0}", ServerConnectMgr.Instance.UserGameInfo.uid);
		}

		string address = "mailto:" + AppUtilities.GetCsEmailAddress();
		string mailTemplate = AppUtilities.GetCsEmailTemplate();

		string sendMail = address + "?subject=" + System.Uri.EscapeDataString(subject) + "&body=" + System.Uri.EscapeDataString(mailTemplate);
		Application.OpenURL(sendMail);

		isCheckAllComplete = true;
	}

	#endregion /* CheckTitle_Result */
	#endregion /* Server Methods */

	#region /* Data Encoding Methods */
	/// <summary>
	/// AES with a 128-bit block, CBC and PKCS7, returned as Base64. The UTF-8 key is cut or
	/// zero-padded to 16 bytes: a 20-byte key keeps its first 16 bytes, and a 10-byte key gets 6
	/// zero bytes. Decrypt must derive the key the same way, or stored ids cannot be read back.
	/// </summary>
	private string Encrypt(string textToEncrypt, string key)
	{
		RijndaelManaged rijndaelCipher = new RijndaelManaged();
		rijndaelCipher.Mode = CipherMode.CBC;
		rijndaelCipher.Padding = PaddingMode.PKCS7;
		rijndaelCipher.KeySize = 128;
		rijndaelCipher.BlockSize = 128;
		byte[] keyArray = UTF8Encoding.UTF8.GetBytes (key);
		byte[] realKey = new byte[16];
		int realKeyLen = keyArray.Length;
		if(realKeyLen > realKey.Length)
		{
			realKeyLen = realKey.Length;
		}
		System.Array.Copy (keyArray, realKey, realKeyLen);
		rijndaelCipher.Key = realKey;
		rijndaelCipher.IV = realKey;
		ICryptoTransform transform = rijndaelCipher.CreateEncryptor ();
		byte[] plainText = UTF8Encoding.UTF8.GetBytes(textToEncrypt);
		return System.Convert.ToBase64String (transform.TransformFinalBlock(plainText, 0, plainText.Length));
	}

	/// <summary>
	/// Reverses Encrypt. Input that is not Base64 throws in FromBase64String, and a wrong key
	/// usually throws on padding in TransformFinalBlock.
	/// </summary>
	private string Decrypt(string textToDecrypt, string key)
	{
		RijndaelManaged rijndaelCipher = new RijndaelManaged();
		rijndaelCipher.Mode = CipherMode.CBC;
		rijndaelCipher.Padding = PaddingMode.PKCS7;
		rijndaelCipher.KeySize = 128;
		rijndaelCipher.BlockSize = 128;
		byte[] encryptedData = System.Convert.FromBase64String (textToDecrypt);
		byte[] keyArray = UTF8Encoding.UTF8.GetBytes (key);
		byte[] realKey = new byte[16];
		int realKeyLen = keyArray.Length;
		if(realKeyLen > realKey.Length)
		{
			realKeyLen = realKey.Length;
		}
		System.Array.Copy (keyArray, realKey, realKeyLen);
		rijndaelCipher.Key = realKey;
		rijndaelCipher.IV = realKey;
		ICryptoTransform transform = rijndaelCipher.CreateDecryptor();
		byte[] plainText = transform.TransformFinalBlock(encryptedData, 0, encryptedData.Length);
		return UTF8Encoding.UTF8.GetString(plainText);
	}
	#endregion /* Data Encoding Methods */

	#endregion
}
