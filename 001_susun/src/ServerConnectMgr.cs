/*
 * Keeps one persistent component that owns the KLP socket client and routes the game's server
 * traffic, web requests, image downloads, analytics, ads and sign-in through it. Callers append
 * work to FIFO lists (API calls, web form posts, image and avatar fetches), and each list is
 * drained by one coroutine that starts only when its list was empty, so only the head item is in
 * flight at a time. Update polls the client for one event per frame. Connection events set the
 * connect and login flags, and received messages are dispatched by type in GetKLPAnswer, which
 * completes queued API calls, room joins and searches through callbacks stored in fields.
 * InitServerMgr must run before any connect or send, because it creates the client that every KLP
 * method uses.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Firebase;
using KLP;
using KLP.MELDARA;

using MiniJSON;

using Facebook.Unity;

using GoogleMobileAds.Api;

using AppStructs;
using static AppDefines;

using UnityEngine.UI;
using UnityEngine.Advertisements;


public class ServerConnectMgr : MonoBehaviour
{
	#region Base
	/// <summary>
	/// Sent to the server as "client_ver" inside the member info that SendKLPLogin builds for
	/// non-plain membership types.
	/// </summary>
	public readonly string AppVer = "2.0.2";
	public readonly string AppApiKey = "YOUR_GOOGLE_PLAY_LICENSE_KEY";

	private readonly string GcmSenderId = "YOUR_GCM_SENDER_ID";
	/// <summary>
	/// Written only by GcmRegistCallBack, and only when the registration id it receives is
	/// non-empty, so a failed registration keeps the previous value.
	/// </summary>
	public string GcmRegisterId = string.Empty;

	private static ServerConnectMgr _instance = null;
	/// <summary>
	/// First access from anywhere creates a GameObject carrying this component; Awake then stores
	/// it in _instance and marks it to survive scene loads, so later accesses return the same
	/// object.
	/// </summary>
	public static ServerConnectMgr Instance
	{
		get
		{
			if (_instance == null)
			{
				GameObject _mgrObject = new GameObject("ServerConnectMgr");
				_instance = _mgrObject.AddComponent<ServerConnectMgr>();
			}
			return _instance;
		}
	}
	/// <summary>
	/// Returns the current instance or null, without creating one; useful during shutdown, where
	/// Instance would spawn a new manager.
	/// </summary>
	public static ServerConnectMgr GetInstanceNotNewMake
	{
		get { return _instance; }
	}

	//Server Connect
	private bool isRequestApiKLP = false;
	/// <summary>
	/// One queued API call. isComplete is set by ResponseApiKLP once a reply with the same "pg" tag
	/// has been handed to callBack, and that releases ApiSyncAccessKLP to drop the entry and send
	/// the next one. InvisibleLoading keeps the lobby loading overlay hidden for this call.
	/// </summary>
	private class ApiQueData
	{
		public string apiTag;
		public Dictionary<string, object> sendData;
		public Action<Dictionary<string, object>> callBack;
		public bool isComplete;
		public bool InvisibleLoading;

		public ApiQueData(string _apiTag, Dictionary<string, object> _sendData, Action<Dictionary<string, object>> _callBack, bool _isComplete = false)
		{
			apiTag = _apiTag;
			sendData = _sendData;
			callBack = _callBack;
			isComplete = _isComplete;
			InvisibleLoading = false;
		}
	}
	/// <summary>
	/// Index 0 is always the request currently on the wire; ResponseApiKLP matches every reply
	/// against that entry only.
	/// </summary>
	List<ApiQueData> ApiQueList = new List<ApiQueData>();

	public AppStructs.AppConfig ConfigData = new AppStructs.AppConfig();
	public UserInfo UserGameInfo = new UserInfo();
	public KingOrderInfo UserKingsOrderInfo = new KingOrderInfo();
	public PostCount UserPostCount = new PostCount();
	public TimeBonusInfo UserTimeBonus = new TimeBonusInfo();
	public List<int> ChannelUserCountList = new List<int>();

	/// <summary>
	/// Read and written only by the two JSON test helpers below.
	/// </summary>
	private string versionJson = string.Empty;
	/// <summary>
	/// Counts user-confirmed resends after error replies. It is reset by the first reply whose
	/// transport code is Success; once it reaches three, the next error shows the restart alert
	/// instead of offering another retry.
	/// </summary>
	int retryCountApiKLP = 0;

	/// <summary>
	/// A queued image download: the loaded sprite is put on targetImg when that is not null, and
	/// callBack receives the texture.
	/// </summary>
	public struct NetAsyncImageData
	{
		public string imgUrl;
		public Image targetImg;
		public System.Action<Texture2D> callBack;

		public NetAsyncImageData(string _imgUrl, Image _targetImg, System.Action<Texture2D> _callBack = null)
		{
			imgUrl = _imgUrl;
			targetImg = _targetImg;
			callBack = _callBack;
		}
	}
	List<NetAsyncImageData> NetImgLoadList = new List<NetAsyncImageData>();
	/// <summary>
	/// Sprites that finished downloading, keyed by URL, so a second NetImageLoad for the same URL
	/// completes at once without a new request. Failed downloads are not stored, so asking again
	/// retries them.
	/// </summary>
	Dictionary<string, Sprite> NetLoadedTextures = new Dictionary<string, Sprite>();

	private WWW netImgHttp;
	/// <summary>
	/// Measured by summing Time.deltaTime inside the wait loop, so it counts frame time rather than
	/// wall-clock time.
	/// </summary>
	private float netImgTimeOut = 30f;

	/// <summary>
	/// tag is either a full http or https URL fetched with GET, or a path appended to
	/// ConfigData.root_webview and posted with sendData serialized into the form field "param".
	/// </summary>
	public class NetRequestUrlData
	{
		public string tag;
		public Dictionary<string, object> sendData;
		public Action<Dictionary<string, object>> callBack;

		public NetRequestUrlData(string _tag, Dictionary<string, object> _sendData, Action<Dictionary<string, object>> _callBack = null)
		{
			tag = _tag;
			sendData = _sendData;
			callBack = _callBack;
		}
	}
	List<NetRequestUrlData> NetRequestUrlList = new List<NetRequestUrlData>();
	private WWW netUrlHttp;
	float netUrlTimeOut = 30f;

	private WWW netUserImgHttp;
	/// <summary>
	/// An avatar download keyed by the user's gsn; the callback receives the gsn and the sprite, so
	/// a caller can tell which user the reply belongs to.
	/// </summary>
	private class AvatarRequest
	{
		public string gsn = string.Empty;
		public string imgUrl = string.Empty;
		public Action<string, Sprite> callBack;
		public DateTime rqTime = DateTime.MinValue;
		public bool isComplete = false;

		public AvatarRequest(string _gsn, Action<string, Sprite> _callBack)
		{
			gsn = _gsn;
			callBack = _callBack;
		}
		public AvatarRequest(string _gsn, string _url, Action<string, Sprite> _callBack)
		{
			gsn = _gsn;
			imgUrl = _url;
			callBack = _callBack;
		}
	}
	List<AvatarRequest> userPicRequestList = new List<AvatarRequest>();
	/// <summary>
	/// Created by InitServerMgr; every connect, send, pause and close call goes through it.
	/// </summary>
	private IKLPClient klpClient;

	/// <summary>
	/// _isConnectServer is set by the Connected event, _isLoginServer by NtfLoginComplete, and both
	/// are cleared by Disconnected. Waiting coroutines spin on these flags.
	/// </summary>
	private bool _isConnectServer = false;
	private bool _isLoginServer = false;
	/// <summary>
	/// Host reported by the last Connected event; ReconnectKLP reconnects to it rather than to the
	/// configured address.
	/// </summary>
	string curConnectServer = string.Empty;
	/// <summary>
	/// Set by ReconnectKLP so that the next Connected event sends a login on its own; the Connected
	/// handler clears it after doing so.
	/// </summary>
	bool isReconnect = false;

	private int retryConnectMaxCount = 12;
	private int retryConnectCount = 0;

	/// <summary>
	/// Channel asked for by the last SendKLPPlayNow; set back to -2 after a successful random join.
	/// </summary>
	public int rqChId = -2;
	/// <summary>
	/// -1 means not in a room; SetCurChannelInfo fills it from a join answer, and IntoScene and
	/// NtfLoginComplete reset it.
	/// </summary>
	public long curRoomNumber = -1;
	public long curBetMoney = 0;
	public float curTableFee = 0f;
	/// <summary>
	/// seq -1 is the "no channel" marker that GetChannelInfoFromCategoryID also returns for unknown
	/// ids; SendKLP_InviteRoomP2P refuses to send invites while it holds.
	/// </summary>
	public ChannelInfo curChannelInfo = new ChannelInfo(-1, string.Empty, 0, 0, 0, 0, false);
    public bool IsExceptionInGame_ = false;

	public bool isAttatch = false;

	public bool isConnectServer{ get{ return _isConnectServer; } }
	public bool isLoginServer{ get{ return _isLoginServer; } }

    /// <summary>
    /// Zero makes SendKLP_InviteRoomUser send invites of type "user", any other value makes them
    /// "friend"; the receiver applies the maximum-chips limit only to non-friend invites.
    /// </summary>
    public int roomNumber = 0;

    /// <summary>
    /// Reason for the last removal from a game room; ExitGameRoom uses it to choose between the
    /// shop prompt, a new random join and a plain return, and IntoScene skips the end-of-game ad
    /// for the two refill reasons.
    /// </summary>
    public SusunErrorReason LastKickOutInfo_ = SusunErrorReason.kReasonOK;
    /// <summary>
    /// Set once the exit from a game room has begun, so that ExitGameRoom and the
    /// ErrorForwardMessage handler do not start a second exit.
    /// </summary>
    public bool isKickOutProcessDisable = false;
	public bool isKickOutGotoShop = false;

	/// <summary>
	/// DateTime.MinValue means no pause has been recorded; OnApplicationPause resets it to that
	/// after each resume.
	/// </summary>
	private DateTime pauseTime = DateTime.MinValue;

	/// <summary>
	/// Stores the inverse of the argument: passing false sets IsExceptionInGame_ to true.
	/// </summary>
	public void SetInGamePacketReceiveEnable(bool IsEnable)
	{
		IsExceptionInGame_ = !IsEnable;
	}

	/// <summary>
	/// Builds a sample version document with "AOS" and "IOS" sections into versionJson;
	/// ConvertJsonToObjectTest reads that field, so it must run after this one.
	/// </summary>
	private void MakeJsonStringTest()
	{
		Dictionary<string, Dictionary<string, object>> aosData = new Dictionary<string, Dictionary<string, object>>();

		Dictionary<string, object> aosInfo = new Dictionary<string, object>();
		aosInfo.Add("MinVer", 0.01f);
		aosInfo.Add("MaxVer", 1f);
		aosInfo.Add("Inspect", false);
		aosInfo.Add("MarketUrl", "market://com.torreren.capsasusun");
		aosData.Add("AOS", aosInfo);

		Dictionary<string, object> iosInfo = new Dictionary<string, object>();
		iosInfo.Add("MinVer", 100f);
		iosInfo.Add("MaxVer", 100f);
		iosInfo.Add("Inspect", true);
		iosInfo.Add("MarketUrl", "http://com.torreren.capsasusun");
		aosData.Add("IOS", iosInfo);

		versionJson = Json.Serialize(aosData);
		GOSLog.Log(versionJson);
	}

	private void ConvertJsonToObjectTest()
	{
		Dictionary<string, object> jsonInfo = Json.Deserialize(versionJson) as Dictionary<string, object>;
		Dictionary<string, object> aosInfo = jsonInfo["AOS"] as Dictionary<string, object>;

		// MinVer is read back through ToString and float.Parse; with the sample value 0.01 the
		// comparison is below 1, so the log line is written.
		if(float.Parse(aosInfo["MinVer"].ToString()) < 1f)
		{
			GOSLog.Log(string.Format("AOS MinVer = {0}", aosInfo["MinVer"].ToString()));
		}
	}

    /// <summary>
    /// Appends the call and starts the drain coroutine only when the queue was empty, because a
    /// running loop picks up new entries itself. Example: three calls made in one frame start one
    /// coroutine, which sends them in order, each after the previous one completes. The coroutine
    /// is started by name so that InitServerMgr can stop it with StopCoroutine by name.
    /// </summary>
    public void RequestApiKLP(string _tag, Dictionary<string, object> _sendData, Action<Dictionary<string, object>> _callBack, bool invisibleLoad = false)
    {
		int reserveCount = ApiQueList.Count;
		ApiQueData api = new ApiQueData(_tag, _sendData, _callBack);
		if (invisibleLoad) api.InvisibleLoading = invisibleLoad;

		ApiQueList.Add(api);
		if (reserveCount == 0)
		{
			StartCoroutine("ApiSyncAccessKLP");
		}
    }

	/// <summary>
	/// Copies the dictionary before masking, so the request that is actually sent keeps the real
	/// session key; only a top-level "sessionKey" entry is hidden, and any other input is
	/// serialized unchanged.
	/// </summary>
	private string GetLogSafeJson(Dictionary<string, object> _sendData)
	{
		if (_sendData == null || !_sendData.ContainsKey("sessionKey"))
		{
			return Json.Serialize(_sendData);
		}

		Dictionary<string, object> logData = new Dictionary<string, object>(_sendData);
		logData["sessionKey"] = "***";
		return Json.Serialize(logData);
	}

    /// <summary>
    /// Sends queued calls one at a time: shows the overlay when in the lobby (unless the call asks
    /// not to), reconnects and waits for login when the socket is down, tags the payload with "pg",
    /// sends it, then waits until ResponseApiKLP marks the head complete before removing it.
    /// </summary>
    private IEnumerator ApiSyncAccessKLP()
    {
		while (ApiQueList.Count > 0)
		{
			if (UiRootMgr.Instance.NowScene == SceneType.Lobby)
            {
				if (!ApiQueList[0].InvisibleLoading)
                {
					UiRootMgr.Instance.SetVisibleLoading(true);
				}				
			}
			if (!isConnectServer)
            {
				// This overlay covers the reconnect only and is hidden once login completes; the
				// lobby overlay set above stays until ResponseApiKLP hides it for a matching
				// reply.
				UiRootMgr.Instance.SetVisibleLoading(true);
				ReconnectKLP();
				while (!isLoginServer) yield return null;
				UiRootMgr.Instance.SetVisibleLoading(false);
			}

			// "pg" carries the API tag; the server echoes it back and ResponseApiKLP compares it
			// with the head's tag. A "pg" the caller already put in the payload is kept.
			if (ApiQueList[0].sendData == null) ApiQueList[0].sendData = new Dictionary<string, object>();
			if (!ApiQueList[0].sendData.ContainsKey("pg"))
				ApiQueList[0].sendData.Add("pg", ApiQueList[0].apiTag);
			string sJson = Json.Serialize(ApiQueList[0].sendData);
			GOSLog.QAtoFileLog(string.Format("API KLP Request : {0}", ApiQueList[0].apiTag));
			GOSLog.Log(string.Format("API KLP Send Json rq :\n{0}", GetLogSafeJson(ApiQueList[0].sendData)));
			ReqBribevelBusinessContents req = new ReqBribevelBusinessContents();
			req.URL = ConfigData.root_api;
			req.BusineesContentsMessage = sJson;
			SendKLP(req);
			// Stays set for the whole wait below, so a disconnect while the reply is pending is
			// treated as a failed API call.
			isRequestApiKLP = true;

			while (!ApiQueList[0].isComplete) yield return null;   //작업 끝나기를 대기함.
			// The head is removed only after completion, because a retry in ResponseApiKLP
			// re-serializes ApiQueList[0] to resend it.
			ApiQueList.RemoveAt(0);
			isRequestApiKLP = false;
		}
    }

    /// <summary>
    /// Handles a reply to the head API call. A non-Success transport code offers a resend through a
    /// confirm dialog; after three resends, or with an empty queue, it shows the restart alert.
    /// Trace: errors with the count at 0, 1 and 2 each allow a resend (count becomes 1, 2, 3), and
    /// the fourth error, with the count at 3, goes to restart. A Success code with an empty body, a
    /// payload "result" other than "success", or a "pg" different from the head's tag also ends in
    /// the restart alert.
    /// </summary>
    public void ResponseApiKLP(AnsBribevelBusinessContents _data)
    {
        if (_data.Result.Code != ErrorCode.Success)
        {
            if (retryCountApiKLP >= 3 || ApiQueList.Count == 0)
            {
				if (ApiQueList.Count == 0)
				{
					GOSLog.LogError(string.Format("ResponseApiKLP Err {0} : {1} , No SendTag", _data.Result.Code, _data.Result.ErrorString));
				}
				else
				{
					GOSLog.LogError(string.Format("ResponseApiKLP Retry max Err {0} : {1} , SendTag : {2}", _data.Result.Code, _data.Result.ErrorString, ApiQueList[0].apiTag));
				}
				UiRootMgr.Instance.Dialog.ShowNetErrAlert((bool _result) => { UiRootMgr.Instance.RestartGame(); });
            }
            else
            {
                UiRootMgr.Instance.Dialog.ShowConfirm(TableDataMgr.Instance.GetLocalizedTextFromKey("LA_011"),
                    TableDataMgr.Instance.GetLocalizedTextFromKey("LA_010"),
                    (bool _btnSelected) =>
                    {
                        if (_btnSelected)
						{
							retryCountApiKLP++;
							// The resend goes straight to SendKLP and skips the queue loop; the
							// head stays in place, and its payload already holds "pg" from the
							// first send.
							string sJson = Json.Serialize(ApiQueList[0].sendData);
							GOSLog.QAtoFileLog(string.Format("API Retry KLP Request : {0}", ApiQueList[0].apiTag));
							GOSLog.Log(string.Format("API Retry KLP Send Json rq :\n{0}", GetLogSafeJson(ApiQueList[0].sendData)));
							ReqBribevelBusinessContents req = new ReqBribevelBusinessContents();
							req.URL = ConfigData.root_api;
							req.BusineesContentsMessage = sJson;
							SendKLP(req);
						}
						else
                        {
                            UiRootMgr.Instance.RestartGame();
                        }
                    }, TableDataMgr.Instance.GetLocalizedTextFromKey("LA_012"), "Cancel", false);
            }
            return;
        }

		// Any Success transport reply resets the retry budget, even when the payload later proves
		// to be a failure.
		retryCountApiKLP = 0;
		var responseJson = (string)_data.BusinessContentsMessage;
		GOSLog.QAtoFileLog(string.Format("AnsBribevelBusinessContents Get Size : {0}", responseJson.Length));
		if (string.IsNullOrEmpty(responseJson))
        {
			if (ApiQueList.Count > 0)
			{
				GOSLog.LogError(string.Format("ResponseApiKLP Err : response data is Null, SendTag : {0}", ApiQueList[0].apiTag));
			}
			else
			{
				GOSLog.LogError("ResponseApiKLP Err : response data is Null, No SendTag.");
			}
			UiRootMgr.Instance.Dialog.ShowNetErrAlert((bool _result) => { UiRootMgr.Instance.RestartGame(); });
			return;
        }

		GOSLog.QAtoFileLog(string.Format("API KLP Response : {0}", ApiQueList[0].apiTag));
		GOSLog.Log("GetWebKLP_Data\n" + responseJson);
		var getData = Json.Deserialize(responseJson) as Dictionary<string, object>;
		if(ApiQueList.Count > 0)
        {
			// A missing "result" key counts as failure here, unlike NetRequestUrlAccess, which
			// accepts payloads without one.
			if (!getData.ContainsKey("result") || !getData["result"].ToString().Equals("success"))
            {
				GOSLog.LogError(string.Format("ResponseApiKLP Err : getData result failed, SendTag : {0}", ApiQueList[0].apiTag));
				UiRootMgr.Instance.Dialog.ShowNetErrAlert((bool _result) => { UiRootMgr.Instance.RestartGame(); });
			}				
			else if (getData["pg"].ToString().Equals(ApiQueList[0].apiTag))
			{
                // The overlay is hidden before the callback runs; setting isComplete afterwards
                // lets the drain loop remove this entry on its next frame and send the next call.
                UiRootMgr.Instance.SetVisibleLoading(false);
                if (AppUtilities.isCallbackExist(ApiQueList[0].callBack))
                {
                    ApiQueList[0].callBack(getData);
                }
				ApiQueList[0].isComplete = true;
			}
			else
            {
				GOSLog.LogWarning(string.Format("ResponseApiKLP Warning : getData {0} pg not match SendTag : {1}", getData["pg"].ToString(), ApiQueList[0].apiTag));
				UiRootMgr.Instance.Dialog.ShowNetErrAlert((bool _result) => { UiRootMgr.Instance.RestartGame(); });
			}
		}
    }

	/// <summary>
	/// Records the server time together with the local clock at that moment; NowServerTime adds the
	/// local time that has passed since to the stored server time.
	/// </summary>
	public void SetServerTime(DateTime _svTime)
	{
		_serverTime = _svTime;
		_checkLocalTime = DateTime.Now;
		GOSLog.Log(string.Format("NowSetServerTime : {0}, SetLocalTime : {1}", _serverTime.ToString(), _checkLocalTime.ToString()));
		GOSLog.Log(string.Format("UnixDefaultTime : {0}", UnixDefaultTime.ToString()));
	}

	public bool CheckMyFriend(string _gsn)
	{
		if(List_MyBribevelFrirendsGSN.Contains(_gsn))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Inserts or replaces the profile for the id, so calling it again for the same user overwrites
	/// the earlier entry.
	/// </summary>
	public void AddCapsaUserDicData(string _userid, UserProfileInfo _userProfile)
	{
		if (CapsaUserDic.ContainsKey(_userid))
		{
			CapsaUserDic[_userid] = _userProfile;
		}
		else
		{
			CapsaUserDic.Add(_userid, _userProfile);
		}
	}

	/// <summary>
	/// Updates only users already in CapsaUserDic; an unknown id is logged and nothing is added.
	/// </summary>
	public void AddCapsaFriendSendAbleTimeData(string _userid, DateTime _ableTime)
	{
		if (CapsaUserDic.ContainsKey(_userid))
		{
			CapsaUserDic[_userid].sendAbleTime = _ableTime;
		}
		else
		{
			GOSLog.LogError(string.Format("{0} is not your friend", _userid));
		}
	}

	public void AddCapsaAvatarDicData(string _userid, Sprite _imgSprite)
	{
		if (UserAvatarDic.ContainsKey(_userid))
		{
			UserAvatarDic[_userid] = _imgSprite;
		}
		else
		{
			UserAvatarDic.Add(_userid, _imgSprite);
		}
	}

	/// <summary>
	/// A numeric string is used directly as an index into DefaultAvatarList, for example "3" gives
	/// DefaultAvatarList[3]; any non-numeric string returns the "Default" entry of UserAvatarDic.
	/// </summary>
	public Sprite GetDefaultAvatar(string _idxNumStr)
	{
		int _idx = -1;
		if (int.TryParse(_idxNumStr, out _idx))
		{
			return DefaultAvatarList[_idx];
		}
		return UserAvatarDic["Default"];
	}

	/// <summary>
	/// Indexes at or past the list count fall back to the "Default" sprite; for example, with ten
	/// defaults, index 12 returns UserAvatarDic["Default"].
	/// </summary>
	public Sprite GetDefaultAvatar(int _idx)
	{
		if (_idx < DefaultAvatarList.Count)
		{
			return DefaultAvatarList[_idx];
		}
		return UserAvatarDic["Default"];
	}

	/// <summary>
	/// Applies one server notice message to NoticeList. On a device, messages for the other
	/// platform are ignored (1 is accepted on Android, 2 on iPhone); in other players every message
	/// is applied. A missing "status" counts as 1 (add). Status 4 flags every existing notice for
	/// deletion and adds an inspection notice; 2 updates the notice with the same seq, or adds it
	/// when none exists; any other status flags that notice for deletion.
	/// </summary>
	public void CheckNoticeInfo(Dictionary<string, object> _getData)
	{
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			if(!((Application.platform == RuntimePlatform.Android && int.Parse(_getData["platform"].ToString()) == 1) ||
				(Application.platform == RuntimePlatform.IPhonePlayer && int.Parse(_getData["platform"].ToString()) == 2)))
			{
				return;
			}
		}

		int statusCode = 1;
		if (_getData.ContainsKey("status"))
		{
			statusCode = int.Parse(_getData["status"].ToString());
		}

		if (statusCode == 4)
		{
			// Existing notices are only flagged here; ToastNoticeCheck removes flagged entries on
			// its next one-second tick.
			for (int i = 0, len = NoticeList.Count; i < len; i++) NoticeList[i].reserveDelete = true;
			NoticeList.Add(new NoticeInfo(_getData["seq"].ToString(), DateTime.Parse(_getData["startDate"].ToString()),
				DateTime.Parse(_getData["endDate"].ToString()), _getData["repeatYN"].ToString().Equals("1"),
				float.Parse(_getData["repeatSec"].ToString()), int.Parse(_getData["display_loc"].ToString()), _getData["description"].ToString(), true));
			GOSLog.Log("Notice Add - Inspect Start");
			return;
		}

		if (statusCode == 1)
		{
			NoticeList.Add(new NoticeInfo(_getData["seq"].ToString(), DateTime.Parse(_getData["startDate"].ToString()),
				DateTime.Parse(_getData["endDate"].ToString()), _getData["repeatYN"].ToString().Equals("1"),
				float.Parse(_getData["repeatSec"].ToString()), int.Parse(_getData["display_loc"].ToString()), _getData["description"].ToString(), false));
			GOSLog.Log("Notice Add");
		}
		else
		{
			// The seq is compared as a string, so "7" and "07" are different notices.
			NoticeInfo targetNotice = NoticeList.Find(x => x.seq.Equals(_getData["seq"].ToString()));
			if (targetNotice == null)
			{
				if (statusCode == 2)
				{
					NoticeList.Add(new NoticeInfo(_getData["seq"].ToString(), DateTime.Parse(_getData["startDate"].ToString()),
						DateTime.Parse(_getData["endDate"].ToString()), _getData["repeatYN"].ToString().Equals("1"),
						float.Parse(_getData["repeatSec"].ToString()), int.Parse(_getData["display_loc"].ToString()), _getData["description"].ToString(), false));
					GOSLog.Log("Notice Modify, but add");
				}

				return;
			}
			
			if (statusCode == 2)
			{
				targetNotice.startDate = DateTime.Parse(_getData["startDate"].ToString());
				targetNotice.endDate = DateTime.Parse(_getData["endDate"].ToString());
				targetNotice.isRepeat = _getData["repeatYN"].ToString().Equals("1");
				targetNotice.repeatSec = float.Parse(_getData["repeatSec"].ToString());
				targetNotice.display_loc = int.Parse(_getData["display_loc"].ToString());
				targetNotice.description = _getData["description"].ToString();
				targetNotice.reserveDelete = false;
				GOSLog.Log("Notice Modify");
			}
			else
			{
				// A delete or unknown status for a seq that is not in the list was already dropped
				// by the early return above; here the existing notice is only flagged.
				targetNotice.reserveDelete = true;
				GOSLog.Log("Notice Delete reserve");
			}
		}
	}
	
	/// <summary>
	/// Dispatches a server push by its "ntf" field to notices, the special broadcast banner or
	/// hot-time data; a push without "ntf", or with any other value, is ignored.
	/// </summary>
	private void NtfServerApiProcess(Dictionary<string, object> _getData)
	{
        if (!_getData.ContainsKey("ntf")) return;

        if (_getData["ntf"].ToString().Equals("SystemAnnounce"))
		{
			CheckNoticeInfo(_getData);
		}
		else if (_getData["ntf"].ToString().Equals("SystemBroadcastSP"))
		{
			// The special broadcast is shown only in the lobby and only when the menu root panel
			// can be found; otherwise the push is dropped.
			if(UiRootMgr.Instance.NowScene == SceneType.Lobby)
			{
				MenuController _menuController = UiRootMgr.Instance.GetRootPanUi("Root_Menu") as MenuController;
				if(_menuController != null)
				{
					_menuController.ShowSpecialBroadCast(_getData["gsn"].ToString(), _getData["profileUrl"].ToString(),
						int.Parse( _getData["idx"].ToString()), long.Parse( _getData["money"].ToString()));
				}
			}
		}
		else if (_getData["ntf"].ToString().Equals("SystemHottime"))
		{
			TableDataMgr.Instance.SetDataHottimeInfo(_getData["hot_time"] as List<object>);
		}
	}

	/// <summary>
	/// Feeds a fake special broadcast for the local user through the normal push handler;
	/// Random.Range with ints excludes the upper bound, so idx is 11 to 16 and money is 1000 to
	/// 99999999.
	/// </summary>
	public void ClientTest_BroadCastSpecial()
	{
		Dictionary<string, object> _testData = new Dictionary<string, object>();
		_testData.Add("ntf", "SystemBroadcastSP");
		_testData.Add("gsn", UserGameInfo.uid);
		_testData.Add("profileUrl", UserGameInfo.picUrl);
		_testData.Add("idx", UnityEngine.Random.Range(11, 17));
		_testData.Add("money", UnityEngine.Random.Range(1000, 100000000));

		NtfServerApiProcess(_testData);
	}

	/// <summary>
	/// Adds platform, session key, member type and package name to the purchase data and sends it
	/// as "new_bill_receipt". Dictionary.Add throws if any of those keys is already present, so the
	/// caller's dictionary must not contain them. SUCCESS and ALREADY_USED both report true;
	/// illegal-request and sandbox failures show an alert that restarts the game without calling
	/// back; every other result reports false.
	/// </summary>
	public void VerifyIAP(Dictionary<string, object> _purchaseInfo, Action<bool, int> _callBack)
	{

		if (Application.platform == RuntimePlatform.Android)
		{
			_purchaseInfo.Add("platform", "android");
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_purchaseInfo.Add("platform", "ios");
		}
		else
		{
			_purchaseInfo.Add("platform", "unity");
		}

		_purchaseInfo.Add("sessionKey", UserGameInfo.ssKey);
		_purchaseInfo.Add("memberType", UserGameInfo.memberType);
		_purchaseInfo.Add("packageName", "com.bribevel.capsasusun.capsa.susun");
		RequestApiKLP("new_bill_receipt", _purchaseInfo, delegate (Dictionary<string, object> _reponseData)
		{
			Dictionary<string, object>	resultData = _reponseData["data"] as Dictionary<string, object>;
			int iapVerifyResult = int.Parse(resultData["getResult"].ToString());
			// The returned totals replace the local values rather than being added to them; a
			// total of zero or below leaves the local value as it was. Example: accChips 5000 sets
			// chips to 5000, accChips 0 keeps the current chips.
			if (iapVerifyResult == (int)VerifyResult.SUCCESS)
			{
				if (long.Parse(resultData["accChips"].ToString()) > 0)
				{
					UserGameInfo.chips = long.Parse(resultData["accChips"].ToString());
				}
				if (int.Parse(resultData["accStars"].ToString()) > 0)
				{
					UserGameInfo.stars = int.Parse(resultData["accStars"].ToString());
				}
				if (int.Parse(resultData["accHearts"].ToString()) > 0)
				{
					UserGameInfo.hearts = int.Parse(resultData["accHearts"].ToString());
				}

				if (int.Parse(resultData["kingsorder"].ToString()) > 0)
				{
					// The order date is applied only when the order count is positive and the date
					// field is not the literal "none".
					if (!resultData["kingsorderDate"].ToString().Equals("none"))
					{
						ServerConnectMgr.Instance.UserKingsOrderInfo.timeExtension = true;
						ServerConnectMgr.Instance.UserKingsOrderInfo.endDate = DateTime.Parse(resultData["kingsorderDate"].ToString());
					}
				}

				if (AppUtilities.isCallbackExist(_callBack))
				{
					_callBack(true, iapVerifyResult);
				}
			}
			else if (iapVerifyResult == (int)VerifyResult.ALREADY_USED)
			{
				UiRootMgr.Instance.ToastTooltip.ShowToast(TableDataMgr.Instance.GetLocalizedTextFromKey("LC_013"), 2);
				if (AppUtilities.isCallbackExist(_callBack))
				{
					_callBack(true, iapVerifyResult);
				}
			}
			else
			{
				GOSLog.LogError(string.Format(
					"VerifyIAP Error - ErrCode : {0}, oriJson : {1}",
					iapVerifyResult, _purchaseInfo["oriJson"].ToString()
				));

                if (iapVerifyResult == (int)VerifyResult.ERROR_ILLEGALREQUEST
					|| iapVerifyResult == (int)VerifyResult.SANDBOXVALIDATE_FAIL)
				{
					UiRootMgr.Instance.Dialog.ShowAlert(TableDataMgr.Instance.GetLocalizedTextFromKey("LD_006"),
						TableDataMgr.Instance.GetLocalizedTextFromKey("LD_005"),
						(bool _result) =>
						{
							UiRootMgr.Instance.RestartGame();
						}, TableDataMgr.Instance.GetLocalizedTextFromKey("LD_007"));
				}
				else
				{
					if (AppUtilities.isCallbackExist(_callBack))
					{
						_callBack(false, iapVerifyResult);
					}
				}
			}
		});
	}

	/// <summary>
	/// Picks the local user's sprite: a one-character picUrl selects a built-in avatar by index, a
	/// test account uses "Default", and anything else is downloaded through RequestUserPic. The
	/// callback always receives true, even when the download fell back to the default sprite.
	/// </summary>
	public void SetMyAvatar(Action<bool> _callback = null)
	{
		if (UserGameInfo.picUrl.Length == 1)
		{
			UserGameInfo.profileSprite = GetDefaultAvatar(UserGameInfo.picUrl);
			if (AppUtilities.isCallbackExist(_callback))
			{
				_callback(true);
			}
		}
		else if (isTestID)
		{
            UserGameInfo.profileSprite = UserAvatarDic["Default"];
            if (AppUtilities.isCallbackExist(_callback))
            {
                _callback(true);
            }
        }
        else
        {
            RequestUserPic(UserGameInfo.uid, UserGameInfo.picUrl, delegate (string _uid, Sprite _sprite)
            {
                UserGameInfo.profileSprite = _sprite;

                if (AppUtilities.isCallbackExist(_callback))
                {
                    _callback(true);
                }
            });
        }
	}

	/// <summary>
	/// A cached URL is applied to the image and reported to the callback at once; otherwise the
	/// request joins the queue, and the coroutine starts only if the queue was empty.
	/// </summary>
	public void NetImageLoad(string _imgUrl, Image _targetImg, Action<Texture2D> _callBack = null)
	{
		if(NetLoadedTextures.ContainsKey(_imgUrl))
		{
			Sprite _loadedTex = NetLoadedTextures[_imgUrl];
			if(_targetImg != null)
			{
				_targetImg.sprite = _loadedTex;
			}

			if(AppUtilities.isCallbackExist(_callBack))
			{
				_callBack(_loadedTex.texture);
			}
			return;
		}

		int reserveCount = NetImgLoadList.Count;
		NetImgLoadList.Add(new NetAsyncImageData(_imgUrl, _targetImg, _callBack));
		if (reserveCount == 0)
		{
			StartCoroutine(NetImgAsyncAccess());
		}
	}

    /// <summary>
    /// Downloads queued images one by one, waiting until the request is done, reports an error, or
    /// the timeout passes. Only a finished request is turned into a sprite, cached and delivered; a
    /// timed-out or failed entry is logged without a callback, and the entry is removed either way.
    /// </summary>
    IEnumerator NetImgAsyncAccess()
    {
        while (NetImgLoadList.Count > 0)
        {
			netImgHttp = new WWW(NetImgLoadList[0].imgUrl);
            float netTimeCheck = 0;

			while(!netImgHttp.isDone && string.IsNullOrEmpty(netImgHttp.error) && netTimeCheck < netImgTimeOut)
			{
				netTimeCheck += Time.deltaTime;
				yield return null;   //작업 끝나기를 대기함.
			}
			
			if(netImgHttp.isDone)
            {
				Sprite _loadedTex = Sprite.Create(netImgHttp.texture, new Rect(0, 0, netImgHttp.texture.width, netImgHttp.texture.height), new Vector2(0.5f, 0.5f));
				NetLoadedTextures[NetImgLoadList[0].imgUrl] = _loadedTex;
				if (NetImgLoadList[0].targetImg != null)
				{
					NetImgLoadList[0].targetImg.sprite = _loadedTex;
				}

				if (AppUtilities.isCallbackExist(NetImgLoadList[0].callBack))
				{
					NetImgLoadList[0].callBack(_loadedTex.texture);
				}
			}
            else
            {
				GOSLog.LogError(string.Format("Net Img Load Err : {0}", NetImgLoadList[0].imgUrl));
            }

			NetImgLoadList.RemoveAt(0);
			netImgHttp.Dispose();
			netImgHttp = null;
		}
    }

	/// <summary>
	/// Queues a web request; like the other queues, only the first entry added to an empty list
	/// starts the worker coroutine.
	/// </summary>
	public void NetRequestUrl(string _tag, Dictionary<string, object> _sendData, Action<Dictionary<string, object>> _callBack = null)
	{
		int reserveCount = NetRequestUrlList.Count;
		NetRequestUrlList.Add(new NetRequestUrlData(_tag, _sendData, _callBack));
		if (reserveCount == 0)
		{
			StartCoroutine(NetRequestUrlAccess());
		}
	}
	/// <summary>
	/// Works through web requests in order. On timeout or error it asks the user to retry and stops
	/// while leaving the failed entry at the head; NetErrRetrySelected then restarts this
	/// coroutine, which resends that same entry, while cancel quits the application. A payload
	/// whose "result" exists and is not "success" shows the restart alert, and a missing "result"
	/// counts as success.
	/// </summary>
	IEnumerator NetRequestUrlAccess()
    {
		// The overlay is shown only when the coroutine starts in the lobby, but it is hidden at
		// the end in every scene.
		if (UiRootMgr.Instance.NowScene == SceneType.Lobby)
        {
			UiRootMgr.Instance.SetVisibleLoading(true);
		}

		WWWForm sThisForm;
        float netTimeCheck;
		string requestUrl;
        string receiveData;
        Dictionary<string, object> getData;
		while (NetRequestUrlList.Count > 0)
        {
			if (NetRequestUrlList[0].tag.StartsWith("http://") || NetRequestUrlList[0].tag.StartsWith("https://"))
			{
                netUrlHttp = new WWW(NetRequestUrlList[0].tag);
			}
			else
			{
				requestUrl = ConfigData.root_webview;
				if (!string.IsNullOrEmpty(NetRequestUrlList[0].tag))
				{
					requestUrl = string.Format("{0}/{1}", requestUrl, NetRequestUrlList[0].tag);
				}

				sThisForm = new WWWForm();
				if (NetRequestUrlList[0].sendData == null) NetRequestUrlList[0].sendData = new Dictionary<string, object>();
				sThisForm.AddField("param", Json.Serialize(NetRequestUrlList[0].sendData));
				GOSLog.Log("NetUrl send Request : " + NetRequestUrlList[0].tag);
				netUrlHttp = new WWW(requestUrl, sThisForm);
			}

			netTimeCheck = 0;
			while (!netUrlHttp.isDone && string.IsNullOrEmpty(netUrlHttp.error) && netTimeCheck < netUrlTimeOut)
			{
				netTimeCheck += Time.deltaTime;
				yield return null;   //작업 끝나기를 대기함.
			}

			// The accumulated time is tested, so a request that simply ran out of time is treated
			// the same as one that reported an error.
			if (netTimeCheck >= netUrlTimeOut || netUrlHttp.error != null)
			{
				GOSLog.LogError(string.Format("NetRequestUrl Err {0} : {1}", NetRequestUrlList[0].tag, netUrlHttp.error));

				netUrlHttp.Dispose();
				netUrlHttp = null;

				UiRootMgr.Instance.Dialog.ShowConfirm(TableDataMgr.Instance.GetLocalizedTextFromKey("LA_011"),
					TableDataMgr.Instance.GetLocalizedTextFromKey("LA_010"),
					NetErrRetrySelected, TableDataMgr.Instance.GetLocalizedTextFromKey("LA_012"), "Cancel", false);
				// Ending here keeps the failed entry at index 0 and the list non-empty, so
				// NetRequestUrl will not start a second worker while the retry dialog is open.
				yield break;
			}
            else
            {
				receiveData = netUrlHttp.text;
				GOSLog.Log("NetUrl Get Data \n" + receiveData);
				getData = Json.Deserialize(receiveData) as Dictionary<string, object>;

                if (getData.ContainsKey("result") && !getData["result"].ToString().Equals("success"))
                {
					GOSLog.LogError(string.Format("NetRequestUrl Err {0} : {1}", NetRequestUrlList[0].tag, receiveData));
					UiRootMgr.Instance.Dialog.ShowNetErrAlert((bool _result) =>
					{
						UiRootMgr.Instance.RestartGame();
					});
                }
				else if (AppUtilities.isCallbackExist(NetRequestUrlList[0].callBack))
				{
					NetRequestUrlList[0].callBack(getData);
				}
			}
            // The entry is removed after its callback has run, including after a failed "result"
            // that led to the restart alert.
            NetRequestUrlList.RemoveAt(0);
            netUrlHttp.Dispose();
            netUrlHttp = null;
        }

		UiRootMgr.Instance.SetVisibleLoading(false);
	}
	/// <summary>
	/// Yes resumes the stalled queue from its head; no closes the application.
	/// </summary>
	private void NetErrRetrySelected(bool _agree)
	{
		if(_agree)
		{
			StartCoroutine(NetRequestUrlAccess());
		}
        else
        {
			Application.Quit();
        }
	}

	/// <summary>
	/// Resolves an avatar in this order: a one-character URL picks a built-in avatar by index, an
	/// empty gsn gets "Default", an already cached gsn gets its cached sprite, a URL not starting
	/// with "http" gets "Default", and only then is a download queued. Every case except the
	/// download calls back synchronously.
	/// </summary>
	public void RequestUserPic(string _gsn, string _imgUrl, Action<string, Sprite> _callBack)
	{
		if (_imgUrl.Length == 1)
		{
			if (AppUtilities.isCallbackExist(_callBack))
			{
				_callBack(_gsn, GetDefaultAvatar(_imgUrl));
			}
		}
		else if (string.IsNullOrEmpty(_gsn))
		{
			if (AppUtilities.isCallbackExist(_callBack))
			{
				_callBack(_gsn, UserAvatarDic["Default"]);
			}
		}
		else if (UserAvatarDic.ContainsKey(_gsn))
		{
			if (AppUtilities.isCallbackExist(_callBack))
			{
				_callBack(_gsn, UserAvatarDic[_gsn]);
			}
		}
        else if (!_imgUrl.StartsWith("http"))
        {
			if (AppUtilities.isCallbackExist(_callBack))
			{
				_callBack(_gsn, UserAvatarDic["Default"]);
			}
		}
		else
		{
			int reserveCount = userPicRequestList.Count;
			userPicRequestList.Add(new AvatarRequest(_gsn, _imgUrl, _callBack));
			if (reserveCount == 0)
			{
				StartCoroutine(UserPicAsyncAccess());
			}
		}
	}

	/// <summary>
	/// Serves avatar requests in order. The cache is checked again when an entry reaches the head,
	/// because an earlier entry for the same gsn may have filled it meanwhile. Downloads time out
	/// after 10 seconds of frame time; a successful sprite is cached per gsn, and a failure calls
	/// back with "Default" without caching, so a later request tries again.
	/// </summary>
	IEnumerator UserPicAsyncAccess()
	{
		while (userPicRequestList.Count > 0)
		{
			if (UserAvatarDic.ContainsKey(userPicRequestList[0].gsn))
			{
				if (AppUtilities.isCallbackExist(userPicRequestList[0].callBack))
				{
					userPicRequestList[0].callBack(userPicRequestList[0].gsn, UserAvatarDic[userPicRequestList[0].gsn]);
				}
			}
			else
			{
				netUserImgHttp = new WWW(userPicRequestList[0].imgUrl);
				float netTimeCheck = 0;
				float netTimeout = 10f;

				while (!netUserImgHttp.isDone && string.IsNullOrEmpty(netUserImgHttp.error) && netTimeCheck < netTimeout)
				{
					netTimeCheck += Time.deltaTime;
					yield return null;   //작업 끝나기를 대기함.
				}

				if (netUserImgHttp.isDone)
				{
					Sprite _loadedTex = Sprite.Create(netUserImgHttp.texture, new Rect(0, 0, netUserImgHttp.texture.width, netUserImgHttp.texture.height), new Vector2(0.5f, 0.5f));
					AddCapsaAvatarDicData(userPicRequestList[0].gsn, _loadedTex);
					if (AppUtilities.isCallbackExist(userPicRequestList[0].callBack))
					{
						userPicRequestList[0].callBack(userPicRequestList[0].gsn, _loadedTex);
					}
				}
				else
				{
					GOSLog.LogError(string.Format("Net UserPic Load Err - {0} : {1}", userPicRequestList[0].gsn, userPicRequestList[0].imgUrl));
					if (AppUtilities.isCallbackExist(userPicRequestList[0].callBack))
					{
						userPicRequestList[0].callBack(userPicRequestList[0].gsn, UserAvatarDic["Default"]);
					}
				}
			}

			userPicRequestList[0].isComplete = true;

			if (netUserImgHttp != null)
			{
				netUserImgHttp.Dispose();
				netUserImgHttp = null;
			}

			// When only the served entry is left, the list is cleared and the loop ends before
			// yielding, so the next RequestUserPic sees an empty list and starts a new coroutine.
			if (userPicRequestList.Count == 1)
			{
				userPicRequestList.Clear();
				break;
			}
			userPicRequestList.RemoveAt(0);
			// Yields one frame between entries, which also spreads the synchronous callbacks of
			// cache hits over several frames.
			yield return null;
		}
	}

	#endregion


	#region ServerAccess
	/// <summary>
	/// Prepares a fresh client: the flags are cleared and the queued API calls are dropped, so
	/// their callbacks never run. It must be called before ConnectKLP or any SendKLP, since those
	/// use klpClient.
	/// </summary>
	public void InitServerMgr()
	{
		// A restart keeps this manager: the last run's client is closed and its state cleared.
		if (klpClient != null) klpClient.Close(false);
		_isConnectServer = _isLoginServer = isRequestApiKLP = false;
		StopCoroutine("ApiSyncAccessKLP");
		ApiQueList.Clear();
		klpClient = KLPClient.CreateClient();
		// Registers the new client with OptUnity; the returned handle is not kept.
		IOptUnity optUnity = OptUnity.InitOptUnity(klpClient);
	}

	/// <summary>
	/// On resume after more than 1800 seconds away, for example 2400 seconds, the game restarts
	/// unless it is in a game room, and the client's pause and resume are skipped. Otherwise, while
	/// connected, the client is paused with 20 inside a game room or 1800 elsewhere, and resumed
	/// when the app returns.
	/// </summary>
	private void OnApplicationPause(bool _pause)
	{
		double pauseSeconds = 0;
		if (_pause)
		{
			pauseTime = DateTime.Now;
		}
		else
		{
			// A resume without a recorded pause time counts as zero seconds away.
			if (!pauseTime.Equals(DateTime.MinValue))
			{
				pauseSeconds = (DateTime.Now - pauseTime).TotalSeconds;
			}
			pauseTime = DateTime.MinValue;
		}

		if (!_pause && pauseSeconds > 1800)
		{
			if (UiRootMgr.Instance != null)
			{
				if (!UiRootMgr.Instance.NowScene.Equals(SceneType.MultiGameRoom))
				{
					UiRootMgr.Instance.RestartGame();
				}
			}
			return;
		}

		if (isConnectServer)
		{
			if (_pause)
			{
				GOSLog.Log("================Pause KLP==============");
				if (UiRootMgr.Instance.NowScene.Equals(SceneType.MultiGameRoom))
				{
					klpClient.Pause(20);
				}
				else
				{
					klpClient.Pause(1800);
				}
			}
			else
			{
				GOSLog.Log("================Resume KLP==============");
				klpClient.Resume();
			}
		}
	}

	/// <summary>
	/// Connects to the given host, or to the configured server address when the argument is empty;
	/// the configured port is used in both cases.
	/// </summary>
	public void ConnectKLP(string _customServer = "")
    {
        if (!string.IsNullOrEmpty(_customServer))
		{
			klpClient.Connect(_customServer, ConfigData.server_port);
		}
        else
        {
			klpClient.Connect(ConfigData.server_address, ConfigData.server_port);
		}
    }

	/// <summary>
	/// Reconnects to the host of the last successful connection and flags the attempt, so the
	/// Connected handler logs in again without being asked.
	/// </summary>
	private void ReconnectKLP()
	{
		isReconnect = true;
		klpClient.Connect(curConnectServer, ConfigData.server_port);
	}

	public void SendKLPVersion(int ClientVersion, int ProtocolVersion)
	{
        // The service number is the fixed susun constant; the two versions come from the caller.
        ReqVersion rq = new ReqVersion
		{
			SSN = (SSN)susun.protocol.Constants.kSusunSsn,
            ContentsClientVersion = ClientVersion,
            ContentsProtocolVersion = ProtocolVersion
		};
		SendKLP(rq);
	}

    /// <summary>
    /// Used as the sign-in callback during a reconnect: a failed Google sign-in starts another
    /// sign-in, and a successful one sends the KLP login with the refreshed token.
    /// </summary>
    private void GoogleReAuthResult(bool _authResult)
    {
		if(!_authResult)
        {
			GoogleSignIn(GoogleReAuthResult);
		}
        else
        {
			SendKLPLogin();
        }
    }
	/// <summary>
	/// Builds the login request from the membership type stored in UserGameInfo. The type compared
	/// first sends the bare uid as MemberInfo; every other type sends "ver2|" followed by a JSON
	/// object. Facebook members are sent as the client type, whose session key goes into
	/// "session_key"; Google members put ssKey, which GoogleLoginResult fills with the account
	/// token, into "id_token"; the remaining types use the uid as "membership_id".
	/// </summary>
	public void SendKLPLogin()
	{
		ReqLogin rq = new ReqLogin();
        rq.SSN = (SSN)susun.protocol.Constants.kSusunSsn;
		rq.MembershipType = (MembershipType)UserGameInfo.memberType;
		if(rq.MembershipType == MembershipType.kMemberShipTypeBribevel)
		{
			rq.MemberInfo = UserGameInfo.uid;
		}
		else
		{
			if(rq.MembershipType == MembershipType.kMemberShipTypeFB)
			{
				rq.MembershipType = MembershipType.kMemberShipTypeBribevelClient;
			}

			var conInfo = new Dictionary<string, string>();
			conInfo.Add("gsn", UserGameInfo.uid);
			if(rq.MembershipType == MembershipType.kMemberShipTypeBribevelClient)
			{
				conInfo.Add("session_key", UserGameInfo.ssKey);
				conInfo.Add("id_token", string.Empty);
				conInfo.Add("membership_id", UserGameInfo.mid);
			}
			else if (rq.MembershipType == MembershipType.kMemberShipTypeGoogle)
			{
				conInfo.Add("id_token", UserGameInfo.ssKey);
				conInfo.Add("session_key", string.Empty);
				conInfo.Add("membership_id", UserGameInfo.mid);
			}
            else
            {
				conInfo.Add("session_key", string.Empty);
				conInfo.Add("id_token", string.Empty);
				conInfo.Add("membership_id", UserGameInfo.uid);
			}

			conInfo.Add("app_id", "21");
			conInfo.Add("client_ver", AppVer);
            // The guest and test-account flags are sent as the strings "true" and "false", not as
            // JSON booleans.
            if (UserGameInfo.memberBBMGuest)
			{
				conInfo.Add("is_guest", "true");
			}
			else
			{
				conInfo.Add("is_guest", "false");
			}

			if (isTestID)
			{
				conInfo.Add("is_testid", "true");
			}
			else
			{
				conInfo.Add("is_testid", "false");
			}

			rq.MemberInfo = string.Format("ver2|{0}", Json.Serialize(conInfo));
		}
		SendKLP(rq);
    }

    /// <summary>
    /// Loaded from PlayerPrefs in Start, where the default 1 makes it true; it controls the mission
    /// flag of random joins.
    /// </summary>
    public bool MisiRoomJoin = true;
	public bool ShowJoinMisiRoomBtn = false;

	/// <summary>
	/// Asks the server for a random room in the channel. Players with fewer than 200 games use the
	/// "novicejoin" search type, others "randomjoin". Example: 150 games, channel 3, missions on
	/// gives "ver2|type=novicejoin|dll_ver=1|game_type=1|category_id=3|mission=1". The answer
	/// arrives as AnsRandomJoinRoom.
	/// </summary>
	public void SendKLPPlayNow(int _chID)
	{
		int missionVal;
		if(MisiRoomJoin)
        {
			missionVal = 1;
		}			
        else
        {
			missionVal = 0;
		}

		ReqRandomJoinRoom rq = new ReqRandomJoinRoom();
        if (UserGameInfo.totalPlayCount < 200)
		{
			rq.SearchCondition = string.Format("ver2|type=novicejoin|dll_ver=1|game_type=1|category_id={0}|mission={1}", _chID, missionVal);
		}
		else
		{
			rq.SearchCondition = string.Format("ver2|type=randomjoin|dll_ver=1|game_type=1|category_id={0}|mission={1}", _chID, missionVal);
		}

		rq.CategoryID = (CategoryID)_chID;		
        var roomConInfo = new Dictionary<string, int>();
        roomConInfo.Add("private_room", 0);
        roomConInfo.Add("max_user", 4);
		roomConInfo.Add("mission", missionVal);
		// The room option is "susun", a NUL character, "__" and then the JSON options, all in one
		// string.
		rq.RoomOption = string.Format("susun\0__{0}", Json.Serialize(roomConInfo));
		var userConInfo = new Dictionary<string, string>();
        userConInfo.Add("member", UserGameInfo.memberType.ToString());
        userConInfo.Add("group", UserGameInfo.groupId.ToString());
        rq.UserInfo = Json.Serialize(userConInfo);

		rqChId = _chID;
		GOSLog.QAtoFileLog("KLP : ReqRandomJoinRoom Begin");
		SendKLP(rq);
	}

	/// <summary>
	/// Called only when create-and-join fails; on success the game room scene loads without calling
	/// it. Either answer clears it.
	/// </summary>
	Action<bool> CareateJoinRoomCallback;
	/// <summary>
	/// Creates a room with the given options and joins it; the answer is handled under
	/// AnsCreateAndJoinRoom, which loads the game room on success.
	/// </summary>
	public void SendKLPCreateJoinRoom(int _channelID, bool _isPrivate = false, bool _isMisi = true, int _maxUser = 4, Action<bool> _callback = null)
	{
		ReqCreateAndJoinRoom rq = new ReqCreateAndJoinRoom();
		rq.CategoryID = (CategoryID)_channelID;
        var roomConInfo = new Dictionary<string, int>();
        roomConInfo.Add("private_room", _isPrivate ? 1 : 0);
		roomConInfo.Add("max_user", _maxUser);
		roomConInfo.Add("mission", _isMisi ? 1 : 0);
		rq.RoomOption = string.Format("susun\0__{0}", Json.Serialize(roomConInfo));
		var userConInfo = new Dictionary<string, string>();
        userConInfo.Add("member", UserGameInfo.memberType.ToString());
        userConInfo.Add("group", UserGameInfo.groupId.ToString());
        rq.UserInfo = Json.Serialize(userConInfo);

		CareateJoinRoomCallback = _callback;
		GOSLog.QAtoFileLog("KLP : ReqCreateAndJoinRoom Begin");
		SendKLP(rq);
	}

	/// <summary>
	/// AnsJoinRoom reports a failure to JoinRoomCallback when that is set and to this callback
	/// otherwise, then clears both.
	/// </summary>
	Action<bool, string> JoinInviteRoomCallback;
	public void SendKLPJoinRoom(long _roomId, Action<bool, string> _callback)
	{
		ReqJoinRoom rq = new ReqJoinRoom();
		rq.RoomID = (RoomID)_roomId;
		var userConInfo = new Dictionary<string, string>();
        userConInfo.Add("member", UserGameInfo.memberType.ToString());
        userConInfo.Add("group", UserGameInfo.groupId.ToString());
        rq.UserInfo = Json.Serialize(userConInfo);

		JoinInviteRoomCallback = _callback;
		GOSLog.QAtoFileLog("KLP : ReqJoinRoom Begin");
		SendKLP(rq);
	}

	/// <summary>
	/// Returns the table money of the channel whose seq matches, or 0 when the table has none.
	/// </summary>
	private long GetBetMoneyFromCategoryID(int _channelID)
	{
		long _betMoney = 0;
		for(int i = 0, len = TableDataMgr.Instance.TableData_ChannelInfo.Count; i < len; i++)
		{
			if(TableDataMgr.Instance.TableData_ChannelInfo[i].seq == _channelID)
            {
				_betMoney = TableDataMgr.Instance.TableData_ChannelInfo[i].tableMoney;
				break;
			}
        }
		return _betMoney;
	}

	/// <summary>
	/// Receives the room list of a successful AnsSearchRoom; it is cleared after every search
	/// answer, and a failed search does not call it.
	/// </summary>
	Action<List<RoomInfo>> SearchRoomCallback;
	/// <summary>
	/// Asks for at most 10 rooms in the channel with the given user count.
	/// </summary>
	public void SendKLPSearchRoom(int _channelID, int _roomUser, Action<List<RoomInfo>> _callback)
	{
		ReqSearchRoom rq = new ReqSearchRoom();
		rq.CategoryID = (CategoryID)_channelID;
		rq.MaxRoomCount = 10;
		rq.SearchCondition = string.Format("ver2|type=default|dll_ver=1|game_type=1|category_id={0}|user_cnt={1}",
                                           _channelID, _roomUser);
        
		SearchRoomCallback = _callback;
		GOSLog.QAtoFileLog("KLP : ReqSearchRoom Begin");
		SendKLP(rq);
	}

	Action<bool, string> JoinRoomCallback;
	/// <summary>
	/// Looks up a private room by number. Clearing SearchRoomCallback makes AnsSearchRoom treat the
	/// answer as this lookup: it joins the first room found, or reports failure through the
	/// callback when none is found.
	/// </summary>
	public void SendKLPSearchRoomPrivate(int _room_number, Action<bool, string> _callback)
	{
		ReqSearchRoom rq = new ReqSearchRoom();
		rq.SearchCondition = string.Format("ver2|type=friends|dll_ver=1|game_type=1|room_number={0}",
												  _room_number);

		SearchRoomCallback = null;
		JoinRoomCallback = _callback;
		GOSLog.QAtoFileLog("KLP : ReqSearchRoom(Private) Begin");
		SendKLP(rq);
	}

	/// <summary>
	/// Shared by the lobby user list and the friend location query; a second request replaces the
	/// callback of one still waiting.
	/// </summary>
	Action<List<string>> KLPConnectedUserList;
	/// <summary>
	/// Asks for at least five lobby users; for example, maxUser 3 becomes 5.
	/// </summary>
	public void SendKLPLobbyUserList(int maxUser, Action<List<string>> _callBack)
	{
		KLPConnectedUserList = _callBack;

		ReqLobbyUserList rq = new ReqLobbyUserList();
		if (maxUser < 5)
		{
			maxUser = 5;
		}

		rq.Req_Cnt = maxUser;
		GOSLog.QAtoFileLog("KLP : ReqLobbyUserList Begin");
		SendKLP(rq);
	}

	/// <summary>
	/// Collects stored friend ids plus the extra ids, parses each as a long (a non-numeric id
	/// throws FormatException), and trims the list to 30 at random. With no ids at all it calls
	/// back at once with an empty list; otherwise AnsUserLocations calls back with only the friends
	/// found in the lobby.
	/// </summary>
	public void SendKLPConnectFriendList(List<string> _bbmFrGsnList, Action<List<string>> _callBack)
	{
		TimeSpan _ts = ServerConnectMgr.Instance.NowServerTime - ServerConnectMgr.Instance.UnixDefaultTime;
		long totalSeconds = (long)_ts.TotalSeconds;

		List<GSN> friendGsnList = new List<GSN>();
		for (int i = 0, len = List_MyBribevelFrirendsGSN.Count; i < len; i++)
        {
			friendGsnList.Add((GSN)(long.Parse(List_MyBribevelFrirendsGSN[i])));
		}
		
		if(_bbmFrGsnList != null)
        {
			if (_bbmFrGsnList.Count > 0)
			{
				for (int i = 0, len = _bbmFrGsnList.Count; i < len; i++)
				{
					friendGsnList.Add((GSN)(long.Parse(_bbmFrGsnList[i])));
				}
			}
		}
			
		// Removes random entries until 30 remain; for example, 45 ids lose 15 randomly chosen
		// ones.
		while (friendGsnList.Count > 30)
		{
			friendGsnList.RemoveAt(UnityEngine.Random.Range(0, friendGsnList.Count));
		}

		if (friendGsnList.Count > 0)
		{
			var rq = new ReqUserLocations();
			rq.Gsns = friendGsnList;
			KLPConnectedUserList = _callBack;
			GOSLog.QAtoFileLog("KLP : ReqUserLocations(Friends) Begin");
			SendKLP(rq);
		}
        else
        {
			if (AppUtilities.isCallbackExist(_callBack))
			{
				_callBack(new List<string>());
			}
        }
	}
	#endregion

	#region KLP

	/// <summary>
	/// Sends a room invite of type "user" when roomNumber is zero and "friend" otherwise, carrying
	/// the number of users in the room.
	/// </summary>
	public void SendKLP_InviteRoomUser(string _gsn, int _usrCnt)
	{
		var _sendData = new Dictionary<string, object>();
		_sendData.Add("usrCnt", _usrCnt);
		if(roomNumber == 0)
        {
			_sendData.Add("type", "user");
		}
		else
        {
			_sendData.Add("type", "friend");
		}		
		SendKLP_InviteRoomP2P(_gsn, _sendData);
	}

	/// <summary>
	/// Sends the invite only from a game room with a known channel. The payload carries the room
	/// number, bet display name and the channel's minimum and maximum money, which
	/// ProcessP2P_KLP_Msg on the receiving side checks against that player's chips.
	/// </summary>
	private void SendKLP_InviteRoomP2P(string _gsn, Dictionary<string, object> _sendData)
	{
		if (UiRootMgr.Instance.NowScene != SceneType.MultiGameRoom)
        {
			GOSLog.LogWarning("Room invite cancel, need to stay room.");
			return;
		}

		_sendData.Add("rq", "invite");
		_sendData.Add("nick", UserGameInfo.nickName);
		_sendData.Add("room", curRoomNumber);
		if (curChannelInfo.seq == -1)
		{
			GOSLog.LogWarning(string.Format("Room invite cancel, {0} Channel Info Not Exist.", curChannelInfo.seq));
			return;
		}
		_sendData.Add("name", AppUtilities.GetDisplayChip(curBetMoney, false));
		_sendData.Add("min", curChannelInfo.minMoney);
		_sendData.Add("max", curChannelInfo.maxMoney);

		SendKLPMsgToUser(_gsn, Json.Serialize(_sendData));
	}

	/// <summary>
	/// The gsn is parsed as a long to address the user object; the message text is forwarded
	/// unchanged.
	/// </summary>
	public void SendKLPMsgToUser(string _gsn, string _jsonMsg)
	{
		ForwardToObject rq = new ForwardToObject();
		rq.Destination = new ObjectId(ObjectType.User, long.Parse(_gsn));
		rq.Message = _jsonMsg;
		SendKLP(rq);
	}

	/// <summary>
	/// Sends at once when the socket is connected, even if login has not completed; otherwise it
	/// hands the request to a coroutine that connects first.
	/// </summary>
	public void SendKLP(IRequest _iRq)
	{
		if (isConnectServer)
        {
			klpClient.Send(_iRq);
			GOSLog.Log(string.Format("=====KLP Send : {0}", _iRq.MessageType.ToString()));
		}
        else
        {
			GOSLog.Log(string.Format("=====KLP Send(Disconnect) : {0}", _iRq.MessageType.ToString()));
			StartCoroutine(SendKLP_WaitConnect(_iRq));
		}
	}
	/// <summary>
	/// A login request only waits for the socket, because it is the login itself; any other request
	/// reconnects and waits for NtfLoginComplete, because the Connected handler sends a login after
	/// a reconnect.
	/// </summary>
	private IEnumerator SendKLP_WaitConnect(IRequest _iRq)
    {
		if(_iRq.MessageType == ReqMessageType.ReqLogin)
        {
			ConnectKLP();
			while (!isConnectServer) yield return null;
		}
        else
        {
			ReconnectKLP();
			while (!isLoginServer) yield return null;
		}

		klpClient.Send(_iRq);
		GOSLog.Log(string.Format("=====KLP Send : {0}", _iRq.MessageType.ToString()));
	}

	/// <summary>
	/// Stores the joined room and copies bet and fee from the channel table; an unknown channel id
	/// leaves the "no channel" marker with zero money and fee.
	/// </summary>
	private void SetCurChannelInfo(int _chId, long _roomNum)
    {
		curChannelInfo = GetChannelInfoFromCategoryID(_chId);
		curRoomNumber = _roomNum;
		curBetMoney = curChannelInfo.tableMoney;
		curTableFee = curChannelInfo.fee;
	}

	/// <summary>
	/// Linear search of the channel table by seq, returning a fresh "no channel" marker with seq -1
	/// when nothing matches.
	/// </summary>
	private ChannelInfo GetChannelInfoFromCategoryID(int _channelID)
	{
		for (int i = 0, len = TableDataMgr.Instance.TableData_ChannelInfo.Count; i < len; i++)
		{
			if (TableDataMgr.Instance.TableData_ChannelInfo[i].seq == _channelID)
			{
				return TableDataMgr.Instance.TableData_ChannelInfo[i];
			}
		}
		return new ChannelInfo(-1, string.Empty, 0, 0, 0, 0, false);
	}

	/// <summary>
	/// Leaves the game room for the lobby when no scene change is in progress and the in-game
	/// manager still exists. Setting isKickOutProcessDisable first keeps ExitGameRoom from running
	/// a second exit.
	/// </summary>
	public void GoOutToLobby()
    {
        if (SceneChanging == false && UiRootMgr.Instance.NowScene == SceneType.MultiGameRoom)
        {
			if (InGameMgr.Instance != null)
			{
				isKickOutProcessDisable = true;

				InGameMgr.Instance.SetVisibleLoadScene(true);
				UiRootMgr.Instance.SetVisibleSceneLoading(true);

                Destroy(InGameMgr.Instance.gameObject);

				UiRootMgr.Instance.Dialog.ShowAlert(TableDataMgr.Instance.GetLocalizedTextFromKey("LC_026"), (bool _result) =>
				{
					UiRootMgr.Instance.LoadScene(SceneType.Lobby);
				}, "OK");
			}
        }
    }

	/// <summary>
	/// Handles at most one client event per call, from Update. Connected records the host and,
	/// after a reconnect, logs in again (through a fresh Google sign-in for Google members).
	/// Disconnected clears both flags and, unless an API call is pending, hands off to the game
	/// room or offers a reconnect on the title scene. ErrorConnect goes to the in-game handler or a
	/// retry dialog, and received messages go to GetKLPAnswer.
	/// </summary>
	private void KLP_Update()
	{
		if (klpClient == null) return;

		IKLPEvent klpEvent = klpClient.PopEvent();
		if (klpEvent == null) return;

		if (klpEvent.EventType == KLPEventType.RecvMessage)
		{
			GOSLog.Log(string.Format("=====KLP Get RecvMessage : {0}", klpEvent.Message.MessageType.ToString()));
		}
		else
		{
			GOSLog.Log(string.Format("=====KLP Get : {0}", klpEvent.EventType.ToString()));
		}

		switch (klpEvent.EventType)
		{
			case KLPEventType.Connected:
				UiRootMgr.Instance.SetVisibleLoading(false);
				GOSLog.Log("================Connected KLP==============");
				_isConnectServer = true;
				curConnectServer = klpEvent.Connected.host;
				retryConnectCount = 0;
				// The login is sent only for connections started by ReconnectKLP; a first
				// connection through ConnectKLP leaves the login to the caller.
				if (isReconnect)
				{
					if (UserGameInfo.memberGoogle)
					{
						GoogleSignIn(GoogleReAuthResult);
					}
					else
					{
						SendKLPLogin();
					}
					isReconnect = false;
				}
				break;
			case KLPEventType.Disconnected:
				GOSLog.Log("================Disconnected KLP==============");
				_isConnectServer = false;
				_isLoginServer = false;
				// With an API call in flight, the restart alert replaces all scene-specific
				// handling.
				if (isRequestApiKLP)
				{
					UiRootMgr.Instance.Dialog.ShowNetErrAlert((bool _result) => { UiRootMgr.Instance.RestartGame(); });
					return;
				}

				if (UiRootMgr.Instance.NowScene == SceneType.MultiGameRoom)
				{
					InGameMgr.Instance.OnDisConnect();
				}
				else if (UiRootMgr.Instance.NowScene == SceneType.Title)
				{
					UiRootMgr.Instance.Dialog.ShowConfirm(TableDataMgr.Instance.GetLocalizedTextFromKey("LA_005"),
						TableDataMgr.Instance.GetLocalizedTextFromKey("LA_004"),
						(bool _result) =>
						{
							if (_result)
							{
								UiRootMgr.Instance.SetVisibleLoading(true);
								ReconnectKLP();
							}
							else
							{
								UiRootMgr.Instance.RestartGame();
							}
						}, TableDataMgr.Instance.GetLocalizedTextFromKey("LA_012"), "Cancel", false);
				}
				break;
			case KLPEventType.ErrorConnect:
				if (UiRootMgr.Instance.NowScene == SceneType.MultiGameRoom)
				{
					InGameMgr.Instance.OnConnectError();
				}
				else
				{
					UiRootMgr.Instance.Dialog.ShowConfirm(TableDataMgr.Instance.GetLocalizedTextFromKey("LA_005"),
						TableDataMgr.Instance.GetLocalizedTextFromKey("LA_004"), GetKLPAnswer_Ntf_Reconnect,
						TableDataMgr.Instance.GetLocalizedTextFromKey("LA_012"), "Cancel", false);
				}
				break;
			case KLPEventType.RecvMessage:
				GetKLPAnswer(klpEvent.Message);
				break;
		}
	}

	#endregion

    #region Application Logic

	/// <summary>
	/// True only for a new user who has not received the last invite gift and is still within one
	/// day of registration, measured against server time.
	/// </summary>
	public bool isNruInvite_Now
	{
		get
		{
			DateTime _restInvite = UserGameInfo.regDate.AddDays(1);
			if (UserGameInfo.isNRU)
			{
				if (!UserGameInfo.inviteGetGiftList[UserGameInfo.inviteGetGiftList.Count - 1])
				{
					if (DateTime.Compare(_restInvite, NowServerTime) > 0)
					{
						return true;
					}
				}
			}
			return false;
		}
	}

	private DateTime _serverTime = new DateTime();
	private DateTime _checkLocalTime = new DateTime();
	/// <summary>
	/// Reference moment that SendKLPConnectFriendList subtracts from NowServerTime to get a seconds
	/// count.
	/// </summary>
	public DateTime UnixDefaultTime = new DateTime(1970, 1, 1, 7, 0, 0, 0);
	/// <summary>
	/// Server time at the last sync plus the local time elapsed since. Example: synced at server
	/// 12:00:00 while the local clock read 08:00:00; at local 08:05:30 this returns 12:05:30.
	/// </summary>
	public DateTime NowServerTime
	{
		get
		{
			TimeSpan _localSpan = DateTime.Now - _checkLocalTime;
			return _serverTime.AddMilliseconds(_localSpan.TotalMilliseconds);
		}
	}

	/// <summary>
	/// Starts true and is set by OutScene, cleared by IntoScene; GoOutToLobby does nothing while it
	/// is true.
	/// </summary>
	private bool SceneChanging = true;

	public bool isHottime = false;

	public bool isRankingPopup = false;
	public DateTime RankingEvent_Start = DateTime.MinValue;
	public DateTime RankingEvent_End = DateTime.MinValue;
	public Dictionary<int, long> Data_CurRankChannelMoney = new Dictionary<int, long>();
	/// <summary>
	/// Both bounds are strict: at exactly the start or end time this returns false.
	/// </summary>
	public bool isRankingEvent()
	{
		if (DateTime.Compare(NowServerTime, RankingEvent_Start) > 0)
		{
			if (DateTime.Compare(RankingEvent_End, NowServerTime) > 0)
			{
				return true;
			}
		}

		return false;
	}

	private DependencyStatus dependencyStatus = DependencyStatus.UnavailableOther;
	/// <summary>
	/// Gates every Firebase Analytics call; it is set by StartSdk_DepenanceGooglePS, possibly later
	/// from the dependency-fix continuation.
	/// </summary>
	private bool isFirebaseInit = false;

	public bool isTestID = false;
	public Dictionary<string, DateTime> TestInviteDic;
	public bool isSuperPassUser = false;
	public bool isAutoSuperPlay = false;
	public bool activeDebugView = true;
	public SceneType LastScene;
	public bool isKickoutRoomVisitShop = false;
	public AttendanceBonusData attendanceBounsData = new AttendanceBonusData();
	public bool fiveChannelEnter = false;
	public bool isPermissionComplete = false;
	public bool isReadyIAP = false;

	#region Friend Data
	/// <summary>
	/// Several paths index UserAvatarDic["Default"] directly, so that key must be present before
	/// any avatar lookup.
	/// </summary>
	public List<UnityEngine.Sprite> DefaultAvatarList = new List<UnityEngine.Sprite>();
	public Dictionary<string, UnityEngine.Sprite> UserAvatarDic = new Dictionary<string, Sprite>();
	public Dictionary<string, UserProfileInfo> CapsaUserDic = new Dictionary<string, UserProfileInfo>();
	public List<string> List_MyBribevelFrirendsGSN = new List<string>();

	public List<NoticeInfo> NoticeList = new List<NoticeInfo>();
	public List<EventPopupInfo> EventPopupList = new List<EventPopupInfo>();

	public List<MailFriendData> Data_FriendMailList = new List<MailFriendData>();
	public List<MailPostData> Data_GiftMailList = new List<MailPostData>();
	public List<MailPostData> Data_MsgMailList = new List<MailPostData>();
	public List<SendMailPostData> Data_MsgSendMailList = new List<SendMailPostData>();

	public int FriendPopupCount = 0;
	#endregion

	/// <summary>
	/// Runs after FB.Init; activates the app and fetches links only when initialization succeeded.
	/// </summary>
	void InitFB_CallBack()
	{
		if (FB.IsInitialized)
		{
			GOSLog.QAtoFileLog("FB.Init Success : FB.ActivateApp");
            ActiveFB();
		}
		else
		{
			GOSLog.QAtoFileLog("FB.Init Failed");
			GOSLog.LogWarning("InitFB_CallBack - FB.Init Failed.");
		}
	}
	/// <summary>
	/// The deferred install link is fetched only on the first run; the PlayerPrefs flag is set
	/// before the fetch, so a failed fetch is not repeated. The launch link is requested on every
	/// activation.
	/// </summary>
	private void ActiveFB()
    {
        FB.ActivateApp();

        if (PlayerPrefs.GetInt("InsDeepLink", 0) == 0)
        {
            PlayerPrefs.SetInt("InsDeepLink", 1);
            FB.Mobile.FetchDeferredAppLinkData(InstallDeepLinkCallback);
        }

		FB.GetAppLink(DeepLinkCallback);
	}

	#region Tracking
	public void SendTrackingEvent(string _eventName)
	{
		SendTrackingEvent(_eventName, null);
	}
	/// <summary>
	/// Only runs on Android and iPhone. With parameters it logs to Amplitude only, leaving Firebase
	/// to the key/value overload, which logs there itself before calling this. Without parameters
	/// it logs to Amplitude and, once initialized, to Firebase with "-" and spaces turned into "_",
	/// so "Buy Gold" becomes "Buy_Gold". The Facebook app event is logged in both cases when the
	/// SDK is initialized.
	/// </summary>
	private void SendTrackingEvent(string _eventName, Dictionary<string, object> _params)
	{
		if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer) return;
		GOSLog.QAtoFileLog(string.Format("SendTrackingEvent : {0}", _eventName));

		if (_params != null && _params.Count > 0)
        {
			Amplitude.Instance.logEvent(_eventName, _params);
		}
        else
        {
			Amplitude.Instance.logEvent(_eventName);

			if (isFirebaseInit)
			{
				string safery_name = _eventName.Replace("-", "_");
				safery_name = safery_name.Replace(" ", "_");
				Firebase.Analytics.FirebaseAnalytics.LogEvent(safery_name);
			}
		}

		if(FB.IsInitialized)
        {
			FB.LogAppEvent(_eventName, null, _params);
		}
        else
        {
			GOSLog.LogWarning("FB.LogAppEvent Failed - FB.IsInitialized  = false");
		}
	}

	/// <summary>
	/// Logs to Firebase with the value as a string, then forwards a one-entry parameter dictionary
	/// to the Amplitude and Facebook path.
	/// </summary>
	public void SendTrackingEvent(string _eventName, string _key, object _valuse)
	{
		if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer) return;
		if (isFirebaseInit)
		{
			string safery_name = _eventName.Replace("-", "_");
			safery_name = safery_name.Replace(" ", "_");
			Firebase.Analytics.FirebaseAnalytics.LogEvent(safery_name, _key, _valuse.ToString());
		}

		Dictionary<string, object> _params = new Dictionary<string, object>();
		_params.Add(_key, _valuse);
		SendTrackingEvent(_eventName, _params);
	}

	/// <summary>
	/// Sends the finish event with the channel's table money and the finish reason, then refreshes
	/// the money user property.
	/// </summary>
	public void SendTrackingFinishGame(string _reason)
    {
		if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer) return;

		//Finish Game
		string _eventName = "Finish Game";
		if (isFirebaseInit)
		{
			Firebase.Analytics.Parameter[] _params =
			{
				new Firebase.Analytics.Parameter("Channel", curChannelInfo.tableMoney),
				new Firebase.Analytics.Parameter("GameFinish", _reason)
			};
			Firebase.Analytics.FirebaseAnalytics.LogEvent("Finish_Game", _params);
		}

		Dictionary<string, object> _tempParam = new Dictionary<string, object>();
		_tempParam.Add("Channel", curChannelInfo.tableMoney);
		_tempParam.Add("GameFinish", _reason);
		SendTrackingEvent(_eventName, _tempParam);

		SendTrackingMoneyProperty();
	}

	/// <summary>
	/// Steps above 30 are reported as "Major" with 30 subtracted, others as "Minor" with 20
	/// subtracted; for example, step 33 gives Major 3 and step 25 gives Minor 5. The Firebase event
	/// name here is "Finish_Game", and the Amplitude parameter key for the step is "GameFinish".
	/// </summary>
	public void SendTrackingKoderActivate()
	{
		if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer) return;
		string _eventName = "KOrder Activate";
		string _where = UserKingsOrderInfo.currentStep > 30 ? "Major" : "Minor";
		int _step = UserKingsOrderInfo.currentStep > 30 ? UserKingsOrderInfo.currentStep - 30 : UserKingsOrderInfo.currentStep - 20;
		if (isFirebaseInit)
		{
			Firebase.Analytics.Parameter[] _params =
			{
				new Firebase.Analytics.Parameter("Where", _where),
				new Firebase.Analytics.Parameter("Step", (long)_step)
			};
			Firebase.Analytics.FirebaseAnalytics.LogEvent("Finish_Game", _params);
		}

		Dictionary<string, object> _tempParam = new Dictionary<string, object>();
		_tempParam.Add("Where", _where);
		_tempParam.Add("GameFinish", _step);
		SendTrackingEvent(_eventName, _tempParam);
	}

	/// <summary>
	/// Unlike most tracking calls these two property setters run on every platform, with Firebase
	/// only when initialized.
	/// </summary>
	public void SendTrackingHeartProperty()
	{
        if (isFirebaseInit)
        {
			Firebase.Analytics.FirebaseAnalytics.SetUserProperty("Heart", UserGameInfo.hearts.ToString());
		}
        Amplitude.Instance.setUserProperty("Heart", UserGameInfo.hearts);
	}
	public void SendTrackingMoneyProperty()
	{
		if (isFirebaseInit)
		{
			Firebase.Analytics.FirebaseAnalytics.SetUserProperty("Money", UserGameInfo.chips.ToString());
		}
		Amplitude.Instance.setUserProperty("Money", UserGameInfo.chips);
	}

	/// <summary>
	/// Sets one user property in Amplitude and, once initialized, in Firebase, with the name
	/// sanitized as for events.
	/// </summary>
	public void SendTrackingSetUserProperty(string _name, object _value)
	{
		if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer) return;
		GOSLog.QAtoFileLog(string.Format("SendTrackingSetUserProperty : {0}", _name));

		Dictionary<string, object> _userProperty = new Dictionary<string, object>();
		_userProperty.Add(_name, _value);

		Amplitude.Instance.setUserProperties(_userProperty);

		if (isFirebaseInit)
		{
			string safery_name = _name.Replace("-", "_");
			safery_name = safery_name.Replace(" ", "_");
			Firebase.Analytics.FirebaseAnalytics.SetUserProperty(safery_name, _value.ToString());
		}
	}

	public void SendTrackingLoginID()
	{
		if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer) return;
		GOSLog.QAtoFileLog("SendTrackingLoginID");
		Amplitude.Instance.setUserId(UserGameInfo.uid);
		if (isFirebaseInit)
		{
			Firebase.Analytics.FirebaseAnalytics.SetUserId(UserGameInfo.uid);
		}
	}

	/// <summary>
	/// Looks up the product in the shop table, scales its cash string by the fixed factor for
	/// Amplitude revenue and passes the unscaled string to AppsFlyer in IDR. Example: buyCash
	/// "20000" gives 1.5. The product must be in the table, because an empty revenue string makes
	/// float.Parse throw.
	/// </summary>
	public void SendTrackingPurchase(string _pid, bool _isRecommend = false)
	{
		if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer) return;
		long amount = 0;
		string revenue = string.Empty;
		for (int i = 0, len = TableDataMgr.Instance.TableData_ShopItemInfo.Count; i < len; i++)
		{
			if (TableDataMgr.Instance.TableData_ShopItemInfo[i].product.Equals(_pid))
			{
				amount = TableDataMgr.Instance.TableData_ShopItemInfo[i].realGiftCount;
				revenue = TableDataMgr.Instance.TableData_ShopItemInfo[i].buyCash;
				break;
			}
		}

		float revenueMoney = (float.Parse(revenue) * 0.0000750f);

		// Amplitude
		Amplitude.Instance.logRevenue(_pid, 1, revenueMoney);

		//AppsFlyer
		Dictionary<string, string> afData = new Dictionary<string, string>();
		afData.Add("af_revenue", revenue);
		afData.Add("af_currency", "IDR");
		AppsFlyer.trackRichEvent("af_purchase", afData);

		string _eventName = _isRecommend ? "Buy Recommendation Gold" : "Buy Gold";
		Dictionary<string, object> _params = new Dictionary<string, object>();
		_params.Add("Gold Amount", amount);
		SendTrackingEvent(_eventName, _params);
		if (isFirebaseInit)
		{
			Firebase.Analytics.FirebaseAnalytics.LogEvent("Buy_Gold", "Gold_Amount", amount);
		}
		SendTrackingMoneyProperty();
	}

	/// <summary>
	/// Logs the revenue like SendTrackingPurchase, then tags the chance as "TimeExtension" or as
	/// "MajorFreePass"/"MinorFreePass" by whether the current step is above 30; the money property
	/// is refreshed only in the free-pass case.
	/// </summary>
	public void SendTrackingPurchaseKOder(string _pid)
	{
		if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer) return;
		long amount = 0;
		string revenue = string.Empty;
		for (int i = 0, len = TableDataMgr.Instance.TableData_ShopItemInfo.Count; i < len; i++)
		{
			if (TableDataMgr.Instance.TableData_ShopItemInfo[i].product.Equals(_pid))
			{
				amount = TableDataMgr.Instance.TableData_ShopItemInfo[i].realGiftCount;
				revenue = TableDataMgr.Instance.TableData_ShopItemInfo[i].buyCash;
				break;
			}
		}

		float revenueMoney = (float.Parse(revenue) * 0.0000750f);

		// Amplitude
		Amplitude.Instance.logRevenue(_pid, 1, revenueMoney);

		//AppsFlyer
		Dictionary<string, string> afData = new Dictionary<string, string>();
		afData.Add("af_revenue", revenue);
		afData.Add("af_currency", "IDR");
		AppsFlyer.trackRichEvent("af_purchase", afData);

		string _eventName = "Buy KOrder One More Chance";
		if(UserKingsOrderInfo.timeExtension)
        {
			SendTrackingEvent(_eventName, "Chance", "TimeExtension");
		}
        else
        {
			string _passName = UserKingsOrderInfo.currentStep > 30 ? "Major" : "Minor";
			SendTrackingEvent(_eventName, "Chance", _passName + "FreePass");
			SendTrackingMoneyProperty();
		}
	}
	#endregion

	#region AppLink
	/// <summary>
	/// Parses the query part after the first "?" of the install link; the parameters are only
	/// logged.
	/// </summary>
	private void InstallDeepLinkCallback(IAppLinkResult result)
	{
		Debug.Log(string.Format("Install DeepLinkResult RawResult : {0}", result.RawResult));

		if (string.IsNullOrEmpty(result.TargetUrl))
		{
			return;
		}

		string[] _splitTemp = result.TargetUrl.Split(new string[] { "?" }, StringSplitOptions.None);
		if (_splitTemp.Length > 1)
		{
			Dictionary<string, string> _linkUrlDic = GetDeepLinkDictionary(_splitTemp[1]);
			Debug.Log(string.Format("Install DeepLinkResult ParamsDic : {0}", Json.Serialize(_linkUrlDic)));
		}
	}
	private void DeepLinkCallback(IAppLinkResult result)
	{
		Debug.Log(string.Format("Launch DeepLinkResult RawResult : {0}", result.RawResult));

		if (string.IsNullOrEmpty(result.Url))
		{
			return;
		}

		string[] _splitTemp = result.Url.Split(new string[] { "?" }, StringSplitOptions.None);
		if (_splitTemp.Length > 1)
		{
			Dictionary<string, string> _linkUrlDic = GetDeepLinkDictionary(_splitTemp[1]);
			Debug.Log(string.Format("Launch DeepLinkResult ParamsDic : {0}", Json.Serialize(_linkUrlDic)));
		}
	}
	/// <summary>
	/// Splits on "&amp;&amp;" between pairs and on "=" inside a pair, keeping only the first two
	/// parts. Example: "a=1&amp;&amp;b=2" gives {a:1, b:2}, and "a=b=c" gives {a:b}. A pair without
	/// "=" throws IndexOutOfRangeException and a repeated key throws ArgumentException.
	/// </summary>
	private Dictionary<string, string> GetDeepLinkDictionary(string _urlData)
	{
		Dictionary<string, string> _linkDataDic = new Dictionary<string, string>();
		string[] _tempSplit = _urlData.Split(new string[] { "&&" }, StringSplitOptions.None);
		for (int i = 0, loop = _tempSplit.Length; i < loop; i++)
		{
			string[] _valueTemp = _tempSplit[i].Split(new string[] { "=" }, StringSplitOptions.None);
			_linkDataDic.Add(_valueTemp[0], _valueTemp[1]);
		}
		return _linkDataDic;
	}
	#endregion

	/// <summary>
	/// Runs after the native plugin initializes on Android and starts its network strength check.
	/// </summary>
	private void InitNativoResult()
	{
		NativoMgr.Instance.NetStrengthCheckStart();
	}

	private void GcmRegistCallBack(string _regGcmId)
	{
		GOSLog.QAtoFileLog(string.Format("GcmRegistCallBack _regGcmId - {0}", _regGcmId));
		if(!string.IsNullOrEmpty(_regGcmId))
        {
			GcmRegisterId = _regGcmId;
		}
	}

	/// <summary>
	/// Mirrors Unity log messages into the on-screen debug log through
	/// Application_logMessageReceived.
	/// </summary>
	public void ActiveDebugLogView()
	{
		Application.logMessageReceived += Application_logMessageReceived;
	}

	/// <summary>
	/// Also removes the unhandled-exception handler that Awake added; OnDestroy calls it.
	/// </summary>
	public void RemoveDebugLogView()
	{
		AppDomain.CurrentDomain.UnhandledException -= CurrentDomain_UnhandledException;
		Application.logMessageReceived -= Application_logMessageReceived;
	}

	/// <summary>
	/// For non-exception logs the stack trace is rebuilt from the current call stack and cut after
	/// the first "GOSLog", so entries show the calling code instead of the logger. An exception in
	/// a game room also releases the message factory, covers the screen and destroys the in-game
	/// manager, and any exception with a UI root shows the app error alert that restarts the game.
	/// </summary>
	private void Application_logMessageReceived(string condition, string stackTrace, LogType type)
    {
        if (type != LogType.Exception)
        {
            stackTrace = UnityEngine.StackTraceUtility.ExtractStackTrace();
            string[] _callBackMethodSplit = stackTrace.Split(new string[] { "GOSLog" }, System.StringSplitOptions.None);
            if (_callBackMethodSplit.Length > 1)
            {
                stackTrace = _callBackMethodSplit[1];
            }
        }

        switch (type)
        {
			case LogType.Exception:
				
				if (UiRootMgr.Instance != null)
				{
					if (UiRootMgr.Instance.NowScene == SceneType.MultiGameRoom)
					{
						MELDARAMessageFactory.Release();
						InGameMgr.Instance.SetVisibleLoadScene(true);
						UiRootMgr.Instance.SetVisibleSceneLoading(true);
						if (InGameMgr.Instance != null) Destroy(InGameMgr.Instance.gameObject);
					}
					UiRootMgr.Instance.AddDebugLog(string.Format("<color=red><b>{0}</b>\n{2}\n{1}</color>", condition, stackTrace, NowServerTime.ToString()));
					UiRootMgr.Instance.Dialog.ShowAppErrAlert((bool _result) =>
					{
						UiRootMgr.Instance.RestartGame();
					});
				}
				GOSLog.LogException(condition, stackTrace);
				break;
			case LogType.Error:
				if (UiRootMgr.Instance != null)
				{
					UiRootMgr.Instance.AddDebugLog(string.Format("<color=red><b>{0}</b>\n{2}\n{1}</color>", condition, stackTrace, NowServerTime.ToString()));
				}
				break;
			case LogType.Warning:
				if (UiRootMgr.Instance != null)
				{
					UiRootMgr.Instance.AddDebugLog(string.Format("<color=yellow><b>{0}</b>\n{1}</color>", condition, stackTrace));
				}
				break;
			default:
				if (UiRootMgr.Instance != null)
				{
					UiRootMgr.Instance.AddDebugLog(string.Format("<b>{0}</b>\n{1}", condition, stackTrace));
				}
				break;
		}
	}

	/// <summary>
	/// Claims the singleton and survives scene loads. Amplitude and Facebook are set up only on
	/// Android and iPhone; if Facebook is already initialized it is activated directly.
	/// </summary>
	private void Awake()
	{
		_instance = this;
		DontDestroyOnLoad(gameObject);
		AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			Amplitude _amp = Amplitude.Instance;
			_amp.logging = true;
			_amp.trackSessionEvents(true);
			_amp.init("YOUR_AMPLITUDE_API_KEY");

			if (!FB.IsInitialized)
			{
                GOSLog.QAtoFileLog("FB.Init Start");
                FB.Init(InitFB_CallBack);
            }
			else
            {
				GOSLog.QAtoFileLog("FB.ActivateApp");
				ActiveFB();
			}
		}

		Input.multiTouchEnabled = false;

		if (!TableDataMgr.Instance.isTableDataLoaded)
		{
			GOSLog.Log("ServerConnectMgr Awake - TableDataMgr Load Check.");            
		}
	}

	/// <summary>
	/// Logs unhandled exceptions from the app domain; non-Exception objects are ignored.
	/// </summary>
	private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
	{
		if (!(e.ExceptionObject is Exception)) return;

		Exception _exception = e.ExceptionObject as Exception;
		if (UiRootMgr.Instance != null)
		{
			UiRootMgr.Instance.AddDebugLog(string.Format("<color=red><b>{0}</b>\n{2}\n{1}</color>", _exception.Message, _exception.StackTrace, NowServerTime.ToString()));
		}
		GOSLog.LogException(_exception.Message, _exception.StackTrace);
	}

	/// <summary>
	/// Android-only SDK setup, the level clamp hooked to user data updates, and the mission
	/// preference, which defaults to on.
	/// </summary>
	private void Start()
	{
		GOSLog.Log("ServerConnectMgr Start");

		if (Application.platform == RuntimePlatform.Android)
        {
			NativoMgr.Instance.InitNativo(InitNativoResult);

			AppsFlyer.init("YOUR_APPSFLYER_DEV_KEY");
			AppsFlyer.setAppID("com.bribevel.capsasusun.capsa.susun");
		}

		UserGameInfo.DataUpdateCallBack += UserMaxLevelCheck;

		MisiRoomJoin = (PlayerPrefs.GetInt("MisiRoomJoin", 1) > 0);
	}

	/// <summary>
	/// Android and iPhone only. Registers for push and checks Firebase dependencies; when they are
	/// not ready, a fix is attempted asynchronously and analytics are enabled in the continuation
	/// if the check then passes. Until isFirebaseInit is set, tracking calls skip Firebase. Google
	/// ads are initialized afterwards either way.
	/// </summary>
	public void StartSdk_DepenanceGooglePS()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
			NativoMgr.Instance.EnableSetGCM(GcmSenderId, GcmRegistCallBack);

			dependencyStatus = FirebaseApp.CheckDependencies();
			if (dependencyStatus != DependencyStatus.Available)
			{
				FirebaseApp.FixDependenciesAsync().ContinueWith(task => {
					dependencyStatus = FirebaseApp.CheckDependencies();
					if (dependencyStatus == DependencyStatus.Available)
					{
						isFirebaseInit = true;
						Firebase.Analytics.FirebaseAnalytics.SetAnalyticsCollectionEnabled(true);
						Firebase.Analytics.FirebaseAnalytics.LogEvent(Firebase.Analytics.FirebaseAnalytics.EventAppOpen);
						Debug.Log("FirebaseAnalytics.SetAnalyticsCollectionEnabled");
					}
					else
					{
						Debug.Log(string.Format("FirebaseAnalytics.SetAnalyticsCollectionEnabled Failed - dependencies : {0}", dependencyStatus.ToString()));
					}
				});
			}
			else
			{
				isFirebaseInit = true;
				Firebase.Analytics.FirebaseAnalytics.SetAnalyticsCollectionEnabled(true);
				Firebase.Analytics.FirebaseAnalytics.LogEvent(Firebase.Analytics.FirebaseAnalytics.EventAppOpen);
				Debug.Log("FirebaseAnalytics.SetAnalyticsCollectionEnabled");
			}

			InitGoogleAds();
		}
	}

	/// <summary>
	/// -1 means not yet checked; CheckGooglePS writes the result from the Android UI thread, so it
	/// stays -1 until that runnable has run.
	/// </summary>
	public int isGooglePlayServicesAvailable = -1;
	
	/// <summary>
	/// Android-only: queries Google Play services availability on the activity's UI thread.
	/// </summary>
	public void CheckGooglePS()
    {
		AndroidJavaObject AOSUnityActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");		
		AOSUnityActivity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
		{
			AndroidJavaObject context = AOSUnityActivity.Call<AndroidJavaObject> ("getApplicationContext");
			AndroidJavaClass apiAvailability = new AndroidJavaClass ("com.google.android.gms.common.GoogleApiAvailability");
			AndroidJavaObject instance = apiAvailability.CallStatic<AndroidJavaObject> ("getInstance");
			//int -> 0(SUCCESS), 1(SERVICE_MISSING), 2(SERVICE_VERSION_UPDATE_REQUIRED)
			isGooglePlayServicesAvailable = instance.Call<int> ("isGooglePlayServicesAvailable", context);
		}));
	}

	/// <summary>
	/// Clamps the level to the last index of the experience table; for example, with 30 entries,
	/// level 32 becomes 29.
	/// </summary>
	private void UserMaxLevelCheck()
	{
		if (UserGameInfo.level >= TableDataMgr.Instance.TableData_ExpList.Count)
		{
			UserGameInfo.level = TableDataMgr.Instance.TableData_ExpList.Count - 1;
		}
	}

	/// <summary>
	/// Tears down everything this manager started: tweens, invokes, coroutines, log hooks, the
	/// client connection and ad handlers, then saves the log file. The reward-video handlers are
	/// detached only when the uid has more than nine characters. Clearing _instance makes a later
	/// Instance access create a new manager.
	/// </summary>
	private void OnDestroy()
	{
		int _closedTweenCount = DOTween.KillAll();
		CancelInvoke();
		StopAllCoroutines();
		RemoveDebugLogView();
		UserGameInfo.DataUpdateCallBack -= UserMaxLevelCheck;
		if (isConnectServer)
		{
			GOSLog.QAtoFileLog(string.Format("klpClient.SentPacketSize : {0}", klpClient.SentPacketSize()));
			GOSLog.QAtoFileLog(string.Format("klpClient.RecvPacketSize : {0}", klpClient.RecvPacketSize()));
            klpClient.Close(false);
		}

		GOSLog.SaveLogFile();

		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			if (bannerView != null)
			{
				bannerView.OnAdLoaded -= BannerView_OnAdLoaded;
				bannerView.Destroy();
			}

			if (interstitial != null)
			{
				interstitial.OnAdLoaded -= Interstitial_OnAdLoaded;
				interstitial.OnAdClosed -= Interstitial_OnAdClosed;
				interstitial.Destroy();
			}

			if (rewardVideo != null)
			{
				if(UserGameInfo.uid.Length > 9)
				{
					rewardVideo.OnAdLoaded -= RewardBasedVideo_OnAdLoaded;
					rewardVideo.OnAdFailedToLoad -= RewardBasedVideo_OnAdFailedToLoad;
					rewardVideo.OnAdOpening -= RewardedAdOpening;
					rewardVideo.OnAdClosed -= RewardedAdClose;
					rewardVideo.OnAdRewarded -= RewardedAdCompleted;
				}
				rewardVideo = null;
			}
		}

		_instance = null;		
	}

	#region @ Toast Notice
	/// <summary>
	/// Runs once a second through InvokeRepeating from IntoScene, except on the title scene. Any
	/// unflagged inspection notice ends the pass, and in the lobby it also stops the timer and
	/// shows an alert that restarts the game. display_loc 3 shows everywhere, 1 only in the lobby,
	/// 2 only in a game room. Flagged notices are removed back to front, so indices stay valid
	/// while removing.
	/// </summary>
	private void ToastNoticeCheck()
	{

		if (NoticeList.Count > 0)
		{
			SceneType _nowScene = UiRootMgr.Instance.NowScene;
			if (_nowScene == SceneType.Title) return;

			for (int i = 0, len = NoticeList.Count; i < len; i++)
            {
				NoticeInfo _notice = NoticeList[i];
				if (_notice.reserveDelete)
                {
					continue;
                }

				if(_notice.inspect)
                {
					if (_nowScene == SceneType.Lobby)
					{
						CancelInvoke("ToastNoticeCheck");
						UiRootMgr.Instance.Dialog.ShowAlert(TableDataMgr.Instance.GetLocalizedTextFromKey("LA_023"), (bool _result) =>
						{
							UiRootMgr.Instance.RestartGame();
						}, "OK");
					}
					return;
				}

				if (_notice.display_loc == 3 ||
					(_nowScene == SceneType.Lobby && _notice.display_loc == 1) ||
					(_nowScene == SceneType.MultiGameRoom && _notice.display_loc == 2))
				{
					if (DateTime.Compare(_notice.startDate, NowServerTime) <= 0)
					{
						if (DateTime.Compare(_notice.endDate, NowServerTime) >= 0)
						{
							// leftRepeatSec counts down one per tick, and the notice shows when
							// the value minus one reaches zero. Example: at 3 it goes 3, 2, 1 and
							// shows on the third tick. A repeating notice then restarts at
							// repeatSec; a one-shot notice is flagged for deletion.
							if (_notice.leftRepeatSec - 1f <= 0)
							{
								UiRootMgr.Instance.Notice.ShowNotice(_notice.description, 10f);
								
								if (_notice.isRepeat)
								{
									_notice.leftRepeatSec = _notice.repeatSec;
								}
								else
                                {
									_notice.reserveDelete = true;
								}								
							}
							else
							{
								_notice.leftRepeatSec--;
							}

							continue;
						}
					}

					// Reached for notices outside their window: ones not started yet stay in the
					// list, and expired ones are flagged.
					if (DateTime.Compare(_notice.endDate, NowServerTime) < 0)
					{
						_notice.reserveDelete = true;
					}
				}
			}

			for (int i = NoticeList.Count - 1; i >= 0; i--)
            {
				if(NoticeList[i].reserveDelete)
                {
					NoticeList.RemoveAt(i);
				}
			}
		}
	}
	#endregion

	/// <summary>
	/// Drives the client event polling once per frame.
	/// </summary>
	private void Update()
    {
		KLP_Update();
	}

	/// <summary>
	/// Called before a scene change: remembers the scene being left, stops notice checks and blocks
	/// GoOutToLobby.
	/// </summary>
	public void OutScene()
	{
		LastScene = UiRootMgr.Instance.NowScene;
		CancelInvoke("ToastNoticeCheck");
		SceneChanging = true;
	}
    
    /// <summary>
    /// Called after a scene has loaded: restarts the notice timer every second and applies
    /// per-scene settings. Returning to the lobby from a game room, except after the two refill
    /// kick-out reasons, shows the end-of-game interstitial when one is loaded and views remain;
    /// the ad is shown only after the "new_bill_bannerlog" API call answers.
    /// </summary>
    public void IntoScene()
	{
		SceneChanging = false;
		InvokeRepeating("ToastNoticeCheck", 1, 1);
		GOSLog.QAtoFileLog(string.Format("LoadScene : {0} Complete", UiRootMgr.Instance.NowScene.ToString()));

		switch (UiRootMgr.Instance.NowScene)
		{
			case SceneType.Title:
				break;
			case SceneType.Lobby:
				curRoomNumber = -1;
				curBetMoney = 0;
				curTableFee = 0f;
				Screen.sleepTimeout = SleepTimeout.SystemSetting;
				if (LastScene == SceneType.MultiGameRoom)
				{
					if (LastKickOutInfo_ != SusunErrorReason.kReasonNotAutoRefillChannel &&
						LastKickOutInfo_ != SusunErrorReason.kReasonLimitRefillCount)
					{
						if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
						{
							if (interstitial != null)
							{
								if (InterstitialAd_View > 0 && interstitial.IsLoaded())
								{
									UiRootMgr.Instance.SetVisibleLoading(true);
									InterstitialAd_View--;

									SendTrackingEvent("View GameEnd AD");
									Amplitude.Instance.addUserProperty("Views", 1);

									Dictionary<string, object> sendData = new Dictionary<string, object>();
									sendData.Add("type", 1);
									RequestApiKLP("new_bill_bannerlog", sendData, delegate (Dictionary<string, object> _result) {
										Dictionary<string, object> _getData = _result["data"] as Dictionary<string, object>;
										GOSLog.Log(string.Format("bill_bannerlog 1 Result : {0}", _getData["getResult"].ToString()));
										interstitial.Show();
									});
								}
								else
								{
									GOSLog.Log(string.Format("InterstitialAd_View Count = {0}, IsLoaded = {1}", InterstitialAd_View, interstitial.IsLoaded().ToString()));
								}
							}
						}
					}
				}
				break;
			case SceneType.MultiGameRoom:
				// The counter leaves -1 only here and is decreased only when an ad is shown, so at
				// most one end-of-game interstitial is shown per run.
				if (InterstitialAd_View == -1) InterstitialAd_View = 1;
				Screen.sleepTimeout = SleepTimeout.NeverSleep;
				break;
		}
	}

	/// <summary>
	/// Runs the exit after the server removes the player from a room, unless an exit is already in
	/// progress. Broke players and the two refill reasons get a recommendation panel or a
	/// shop-or-lobby prompt; on a refill channel the recommendation needs an active advertisement
	/// item as well. A reserved exit re-joins the same channel when the player asked to shift
	/// rooms, and any other reason shows an alert before returning to the lobby.
	/// </summary>
	private IEnumerator ExitGameRoom()
	{
		if (UiRootMgr.Instance.NowScene != SceneType.MultiGameRoom || isKickOutProcessDisable)
		{
			yield break;
		}

		MELDARAMessageFactory.Release();
		InGameMgr.Instance.SetVisibleLoadScene(true);
		UiRootMgr.Instance.SetVisibleSceneLoading(true);
		isKickOutGotoShop = false;
		isKickOutProcessDisable = true;
		// Waits one frame so the loading covers are drawn before the in-game manager is destroyed.
		yield return null;

		if (UserGameInfo.chips <= 0
			|| LastKickOutInfo_ == SusunErrorReason.kReasonNotAutoRefillChannel
			|| LastKickOutInfo_ == SusunErrorReason.kReasonLimitRefillCount)
		{
			Destroy(InGameMgr.Instance.gameObject);

			bool isShowAdvice = false;
			if (curChannelInfo.canRefill)
			{
				bool isAdvertiseItem = IsShopitemCheck(TableDataMgr.Instance.TableData_AdvertisementItem);
				if (isAdvertiseItem)
				{
					isShowAdvice = IsShopitemCheck(TableDataMgr.Instance.TableData_RecommandItem);
				}
			}
			else
			{
				isShowAdvice = IsShopitemCheck(TableDataMgr.Instance.TableData_RecommandItem);
			}

			if (isShowAdvice)
			{
				SendTrackingEvent("Recommendation Pop Up", "Source", string.Format("Channel {0}", curBetMoney));
				UiRootMgr.Instance.SetVisibleSceneLoading(false);
				UiRootMgr.Instance.SetActiveRootPan("Pan_PopupAdvice", true, null);
			}
			else
			{
				UiRootMgr.Instance.Dialog.ShowConfirm(TableDataMgr.Instance.GetLocalizedTextFromKey("LC_022"),
					TableDataMgr.Instance.GetLocalizedTextFromKey("LC_021"),
					(bool _result) =>
					{
						if (_result)
						{
							isKickOutGotoShop = true;
						}
						UiRootMgr.Instance.LoadScene(SceneType.Lobby);
					}, TableDataMgr.Instance.GetLocalizedTextFromKey("LC_023"), TableDataMgr.Instance.GetLocalizedTextFromKey("LC_024"), false);
			}
		}
		else if (LastKickOutInfo_ == SusunErrorReason.kReasonExitReserv)
		{
			if (InGameMgr.Instance.isShiftRoom)
			{
				SendKLPPlayNow(curChannelInfo.seq);
			}
			else
			{
				UiRootMgr.Instance.LoadScene(SceneType.Lobby);
			}
		}
		else
		{
			Destroy(InGameMgr.Instance.gameObject);
			UiRootMgr.Instance.Dialog.ShowAlert(TableDataMgr.Instance.GetLocalizedTextFromKey("LC_026"), (bool _result) =>
			{
				UiRootMgr.Instance.LoadScene(SceneType.Lobby);
			}, "OK");
		}
	}

	/// <summary>
	/// True when any item lists the current channel in its "/"-separated channel field and server
	/// time is strictly inside its start and end. Example: channel field "1/3/5" matches channel 3.
	/// A non-numeric channel entry makes int.Parse throw.
	/// </summary>
	private bool IsShopitemCheck(List<ShopItemInfo> _shopItemList)
	{
		for (int i = 0; i < _shopItemList.Count; i++)
		{
			ShopItemInfo _shopItem = _shopItemList[i];
			string[] _channelList = _shopItem.channel.Split('/');
			for (int j = 0; j < _channelList.Length; j++)
			{
				if (Instance.curChannelInfo.seq == int.Parse(_channelList[j]))
				{
					DateTime _nowTime = Instance.NowServerTime;
					if (DateTime.Compare(_nowTime, _shopItem.startDate) > 0)
					{
						if (DateTime.Compare(_shopItem.endDate, _nowTime) > 0)
						{
							return true;
						}
					}
				}
			}
		}
		return false;
	}
	#endregion

	#region Ads
	/// <summary>
	/// Builds custom ad user ids as "uid/mode/platform". Mode "dev" and "qa" select their own
	/// codes, and anything else counts as live; for example, uid 12345 in "qa" gives
	/// "12345/qa/aos".
	/// </summary>
	private struct constAdsParamString
	{
		public const string Live = "svc";
		public const string QA = "qa";
		public const string DEV = "dev";
		public const string IOS = "ios";
		public const string Android = "aos";
	}

	public RewardBasedVideoAd rewardVideo;
	public InterstitialAd interstitial;
	public BannerView bannerView;
	private bool isBannerLoaded = false;
	/// <summary>
	/// -1 until the first game room entry, then the number of end-of-game interstitials still
	/// allowed.
	/// </summary>
	private int InterstitialAd_View = -1;
	/// <summary>
	/// Set by RewardedAdCompleted and read when the video closes, to decide between granting the
	/// reward and reloading.
	/// </summary>
	private bool isAdViewComplete = false;
	private Action<bool> AdViewCallBack;
	[HideInInspector]
	public bool isRewardAdsLoaded = false;
	/// <summary>
	/// Counts consecutive load failures of the rewarded video; reset to 0 by a successful load.
	/// </summary>
	private int RewardedRequestsTry = 0;

	private string RewardAdUnitID
	{
		get
		{
			if (Application.platform == RuntimePlatform.Android)
			{
				return "YOUR_REWARDED_AD_UNIT_ID";
			}
			return "YOUR_REWARDED_AD_UNIT_ID";
		}
	}

	/// <summary>
	/// Loads an interstitial and a hidden banner up front so both are ready when needed; the
	/// rewarded video is loaded later by InitRewaedAds.
	/// </summary>
	private void InitGoogleAds()
	{
		rewardVideo = RewardBasedVideoAd.Instance;

		interstitial = new InterstitialAd("YOUR_INTERSTITIAL_AD_UNIT_ID");
		interstitial.OnAdLoaded += Interstitial_OnAdLoaded;
		interstitial.OnAdClosed += Interstitial_OnAdClosed;
		AdRequest request = new AdRequest.Builder().Build();
		interstitial.LoadAd(request);

		RequestBannerAds();
	}

	/// <summary>
	/// Hooks the rewarded-video events, tags the user id for AdColony on Android, requests the
	/// first video and initializes Unity Ads when supported. It needs InitGoogleAds to have set
	/// rewardVideo first.
	/// </summary>
	public void InitRewaedAds()
	{
		AppsFlyer.setCustomerUserID(UserGameInfo.uid);

		rewardVideo.OnAdLoaded += RewardBasedVideo_OnAdLoaded;
		rewardVideo.OnAdFailedToLoad += RewardBasedVideo_OnAdFailedToLoad;
		rewardVideo.OnAdOpening += RewardedAdOpening;
		rewardVideo.OnAdClosed += RewardedAdClose;
		rewardVideo.OnAdRewarded += RewardedAdCompleted;

		if (Application.platform == RuntimePlatform.Android)
		{
			string customParamVal = string.Format("{0}/{1}/{2}", UserGameInfo.uid, constAdsParamString.Live, constAdsParamString.Android);
			if (ConfigData.mode.Equals("dev"))
			{
				customParamVal = string.Format("{0}/{1}/{2}", UserGameInfo.uid, constAdsParamString.DEV, constAdsParamString.Android);
			}
			else if (ConfigData.mode.Equals("qa"))
			{
				customParamVal = string.Format("{0}/{1}/{2}", UserGameInfo.uid, constAdsParamString.QA, constAdsParamString.Android);
			}

			AndroidJavaClass adColonyClass = new AndroidJavaClass("com.jirbo.adcolony.AdColony");
			adColonyClass.CallStatic("setCustomID", customParamVal);
			Debug.Log("CustomRequestAd : AdColonyClass setCustomID - Done");
		}

		RequestRewarded();

		if (Advertisement.isSupported)
		{
			Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
		}
	}

	/// <summary>
	/// Shows a Unity Ads rewarded video when one is ready, passing the user tag as gamerSid;
	/// UnityAdsResultCallback then reports through the stored callback. When no video is ready, the
	/// callback gets false at once and an alert is shown.
	/// </summary>
	public void ShowRewardAds_RecommendPop(Action<bool> _callBack)
	{
		if (Advertisement.isInitialized && Advertisement.IsReady("rewardedVideo"))
		{
			UiRootMgr.Instance.SetVisibleLoading(true);
			AdViewCallBack = _callBack;

			string customParamVal = string.Format("{0}/{1}/{2}", UserGameInfo.uid, constAdsParamString.Live, constAdsParamString.Android);
			if (ConfigData.mode.Equals("dev"))
			{
				customParamVal = string.Format("{0}/{1}/{2}", UserGameInfo.uid, constAdsParamString.DEV, constAdsParamString.Android);
			}
			else if (ConfigData.mode.Equals("qa"))
			{
				customParamVal = string.Format("{0}/{1}/{2}", UserGameInfo.uid, constAdsParamString.QA, constAdsParamString.Android);
			}

			ShowOptions options = new ShowOptions();
			options.gamerSid = customParamVal;
			options.resultCallback = UnityAdsResultCallback;
			Advertisement.Show("rewardedVideo", options);
			return;
		}

		_callBack(false);
		UiRootMgr.Instance.Dialog.ShowAlert(TableDataMgr.Instance.GetLocalizedTextFromKey("LD_011"), null, "OK");
	}

	/// <summary>
	/// The banner loads hidden; SetVisibleBannerAds has no effect until the loaded event has set
	/// isBannerLoaded.
	/// </summary>
	private void RequestBannerAds()
	{
		bannerView = new BannerView("YOUR_BANNER_AD_UNIT_ID", AdSize.SmartBanner, AdPosition.Bottom);
		bannerView.OnAdLoaded += BannerView_OnAdLoaded;
		AdRequest request = new AdRequest.Builder().Build();
		bannerView.LoadAd(request);
		bannerView.Hide();
	}

	public void BannerView_OnAdLoaded(object sender, EventArgs e)
	{
		isBannerLoaded = true;
		Debug.Log("BannerView AdLoaded");
	}

	public void SetVisibleBannerAds(bool _setActive)
	{
		if (isBannerLoaded)
		{
			if (_setActive)
			{
				bannerView.Show();
			}
			else
			{
				bannerView.Hide();
			}
		}
	}

	public void Interstitial_OnAdLoaded(object sender, EventArgs e)
	{
		GOSLog.Log("Interstitial_OnAdLoaded");
	}

	/// <summary>
	/// Reloads the interstitial only while views remain; after the single allowed view the counter
	/// is 0, so nothing is reloaded.
	/// </summary>
	public void Interstitial_OnAdClosed(object sender, EventArgs e)
	{
		UiRootMgr.Instance.SetVisibleLoading(false);
		if (InterstitialAd_View > 0)
		{
			interstitial.LoadAd(new AdRequest.Builder().Build());
		}
	}

	/// <summary>
	/// Clears the loaded flag, then loads a new video. On Android the load goes through the native
	/// SDK on the UI thread with the user tag in the AdColony custom id and the Vungle extras;
	/// other platforms use the plugin's LoadAd.
	/// </summary>
	public void RequestRewarded()
	{
		isRewardAdsLoaded = false;

		if (Application.platform == RuntimePlatform.Android)
		{
			string customParamVal = string.Format("{0}/{1}/{2}", UserGameInfo.uid, constAdsParamString.Live, constAdsParamString.Android);
			if (ConfigData.mode.Equals("dev"))
			{
				customParamVal = string.Format("{0}/{1}/{2}", UserGameInfo.uid, constAdsParamString.DEV, constAdsParamString.Android);
			}
			else if (ConfigData.mode.Equals("qa"))
			{
				customParamVal = string.Format("{0}/{1}/{2}", UserGameInfo.uid, constAdsParamString.QA, constAdsParamString.Android);
			}

			AndroidJavaClass adColonyClass = new AndroidJavaClass("com.jirbo.adcolony.AdColony");
			adColonyClass.CallStatic("setCustomID", customParamVal);
			Debug.Log("CustomRequestAd : AdColonyClass setCustomID - Done");

			AndroidJavaObject AOSUnityActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
			AOSUnityActivity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
			{
				AndroidJavaObject context = AOSUnityActivity.Call<AndroidJavaObject>("getApplicationContext");
				AndroidJavaObject vungleExtras = new AndroidJavaObject("com.vungle.mediation.VungleExtrasBuilder")
					.Call<AndroidJavaObject>("setUserId", customParamVal)
					.Call<AndroidJavaObject>("build");
				AndroidJavaClass vungleAdapter = new AndroidJavaClass("com.vungle.mediation.VungleAdapter");
				AndroidJavaObject adRequest = new AndroidJavaObject("com.google.android.gms.ads.AdRequest$Builder")
					.Call<AndroidJavaObject>("addNetworkExtrasBundle", vungleAdapter, vungleExtras)
					.Call<AndroidJavaObject>("build");
				AndroidJavaObject rewardedVideoAd = new AndroidJavaObject("com.google.android.gms.ads.MobileAds")
					.CallStatic<AndroidJavaObject>("getRewardedVideoAdInstance", context);
				rewardedVideoAd.Call("loadAd", RewardAdUnitID, adRequest);
			}));
		}
		else
		{
			AdRequest request = new AdRequest.Builder().Build();
			rewardVideo.LoadAd(request, RewardAdUnitID);
		}
	}

	public void RewardBasedVideo_OnAdLoaded(object sender, EventArgs e)
	{
		RewardedRequestsTry = 0;
		isRewardAdsLoaded = true;
	}

	/// <summary>
	/// Retries while fewer than three failures have occurred in a row: the first and second
	/// failures reload, and the third only logs an error.
	/// </summary>
	public void RewardBasedVideo_OnAdFailedToLoad(object sender, AdFailedToLoadEventArgs e)
	{
		RewardedRequestsTry++;
		if (RewardedRequestsTry < 3)
		{
			GOSLog.LogWarning(string.Format("Failed to load rewarded ad  - {0}", e.Message));
			RequestRewarded();
		}
		else
		{
			GOSLog.LogError(string.Format("Failed to load rewarded ad  - {0}", e.Message));
		}
	}

	/// <summary>
	/// Shows the loaded video after muting audio and storing the callback; RewardedDone restores
	/// audio one second after the ad closes.
	/// </summary>
	public void ShowRewarded(Action<bool> _callBack)
	{
		if (!rewardVideo.IsLoaded())
		{
			UiRootMgr.Instance.Dialog.ShowAlert(TableDataMgr.Instance.GetLocalizedTextFromKey("LD_011"), null, "OK");
			return;
		}

		UiRootMgr.Instance.SetVisibleLoading(true);
		SoundPlayer.instance.StopBGM();
		AudioListener.pause = true;
		AdViewCallBack = _callBack;
		rewardVideo.Show();
	}

	public void RewardedAdOpening(object sender, EventArgs args)
	{
	}

	public void RewardedAdClose(object sender, EventArgs args)
	{
		GOSLog.Log("==============RewardedAdClose==============");
		UiRootMgr.Instance.SetVisibleLoading(false);
		StartCoroutine(RewardedDone());
	}

	/// <summary>
	/// A fully watched video shows the reward alert, and the callback gets true when that alert is
	/// confirmed; a video closed early gets false and a new video is requested. Audio comes back
	/// one second later in both cases.
	/// </summary>
	private IEnumerator RewardedDone()
	{
		if (isAdViewComplete)
		{
			long rewardGold = TableDataMgr.Instance.VideoRewardGold;
			SendTrackingEvent("Buy AD");
			Amplitude.Instance.addUserProperty("Views", 1);
			SendTrackingMoneyProperty();

			UiRootMgr.Instance.Dialog.ShowAlert(string.Format(TableDataMgr.Instance.GetLocalizedTextFromKey("LD_013"), AppUtilities.GetDisplayChip(rewardGold, true)),
				TableDataMgr.Instance.GetLocalizedTextFromKey("LD_012"), Clicked_AdsViewCompleteAlert, "OK");
		}
		else
		{
			// Closed before the end: no reward, and a new video for the next try.
			AdViewCallBack(false);
			AdViewCallBack = null;
			RequestRewarded();
		}

		yield return new WaitForSeconds(1f);

		AudioListener.pause = false;
		SoundPlayer.instance.PlayBGM();
	}

	/// <summary>
	/// Reports the reward, preloads the next video only while the user has watches left, and clears
	/// the state for the next view.
	/// </summary>
	private void Clicked_AdsViewCompleteAlert(bool _result)
	{
		AdViewCallBack(true);
		if (UserGameInfo.leftWatchCount > 0)
		{
			RequestRewarded();
		}
		isAdViewComplete = false;
		AdViewCallBack = null;
	}

	public void RewardedAdCompleted(object sender, Reward args)
	{
		isAdViewComplete = true;
	}

	/// <summary>
	/// Skipped and Finished both show the reward alert and report true, but only Finished is
	/// tracked; Failed reports false after an alert.
	/// </summary>
	private void UnityAdsResultCallback(ShowResult _result)
	{
		UiRootMgr.Instance.SetVisibleLoading(false);
		switch (_result)
		{
			case ShowResult.Skipped:
			case ShowResult.Finished:
				long rewardGold = TableDataMgr.Instance.RecommendVideoRewardGold;
				if (_result == ShowResult.Finished)
				{
					SendTrackingEvent("Buy Recommendation AD");
					Amplitude.Instance.addUserProperty("Views", 1);
					SendTrackingMoneyProperty();
				}

				UiRootMgr.Instance.Dialog.ShowAlert(string.Format(TableDataMgr.Instance.GetLocalizedTextFromKey("LD_013"), AppUtilities.GetDisplayChip(rewardGold, true)),
					TableDataMgr.Instance.GetLocalizedTextFromKey("LD_012"),
					(bool _alertResult) =>
					{
						AdViewCallBack(true);
						AdViewCallBack = null;
					}, "OK");
				break;
			case ShowResult.Failed:
				UiRootMgr.Instance.Dialog.ShowAlert(TableDataMgr.Instance.GetLocalizedTextFromKey("LD_011"), null, "OK");
				AdViewCallBack(false);
				AdViewCallBack = null;
				break;
		}
	}
	#endregion

	#region Login Region
	/// <summary>
	/// Holds one pending callback; a new sign-in replaces it.
	/// </summary>
	private Action<bool> googleSignInResultCallBack;

	public void GoogleSignIn(Action<bool> _googleSignInResultCallBack)
	{
		googleSignInResultCallBack = _googleSignInResultCallBack;
		NativoMgr.Instance.GoogleSignIn("YOUR_GOOGLE_WEB_CLIENT_ID.apps.googleusercontent.com", GoogleLoginResult);
	}

	/// <summary>
	/// On success the account id and token become the membership id and session key under the
	/// Google membership type, which SendKLPLogin sends as "id_token"; on failure the stored fields
	/// are unchanged and the callback gets false.
	/// </summary>
	private void GoogleLoginResult(Dictionary<string, object> _googleSignInResult)
	{
		bool signInResult = bool.Parse(_googleSignInResult["result"].ToString());
		if(signInResult)
        {
            UserGameInfo.memberType = (int)MembershipType.kMemberShipTypeGoogle;
            UserGameInfo.mid = _googleSignInResult["AccountID"].ToString();
            Instance.UserGameInfo.ssKey = _googleSignInResult["AccountTK"].ToString();
            GOSLog.Log(string.Format("Google loginResult id : {0}", UserGameInfo.mid));
        }

		if (AppUtilities.isCallbackExist(googleSignInResultCallBack)) googleSignInResultCallBack(signInResult);
	}
	#endregion

	#region Prices

	public long RefillAbleMoney = 0;
	public long WelcomeMoney = 0;
	#endregion

	#region Ingame Method
	/// <summary>
	/// Sends a heart through the API queue. Results below SUCCESS are failures: DENIED_TIME shows a
	/// toast and reports false, and any other failure shows the restart alert without calling back.
	/// On success, a share-gift mail from that friend is removed and the unread counters are
	/// decreased, unless the post panel is the active root panel.
	/// </summary>
	public void SendHeartFriend(string _frGsn, Action<bool, string> _callBack = null)
	{
		var sendData = new Dictionary<string, object>();
		sendData.Add("receiver", _frGsn);
		RequestApiKLP("new_money_friendsend", sendData, delegate (Dictionary<string, object> _reponseData)
		{
			var getData = _reponseData["data"] as Dictionary<string, object>;
			int _sendResult = int.Parse(getData["sendResult"].ToString());
			if (_sendResult < (int)AppDefines.SendHeartResult.SUCCESS)
			{
				if (_sendResult == (int)SendHeartResult.DENIED_TIME)
				{
					UiRootMgr.Instance.ToastTooltip.ShowToast("Can't send heat, yet!", 2);
					if (AppUtilities.isCallbackExist(_callBack)) _callBack(false, _frGsn);
				}
				else
				{
					GOSLog.LogError(string.Format("SendHeartFriend Err : {0} is not exist user!", _frGsn));
					UiRootMgr.Instance.Dialog.ShowNetErrAlert((bool _result) =>
					{
						UiRootMgr.Instance.RestartGame();
					});
				}

				return;
			}

			MailFriendData _data = Data_FriendMailList.Find(x => x.senderId == _frGsn);
			if (_data != null)
			{
				if (_data.interection == InteractionKind.SHAREGIFT)
				{
					if (!UiRootMgr.Instance.NowActiveRootPan.name.Equals("Root_Post"))
					{
						bool _removeCheck = Data_FriendMailList.Remove(_data);
						UserPostCount.totalUnconfirmedCount--;
						UserPostCount.heartUnconfirmedCount--;
					}
				}
			}

			if (AppUtilities.isCallbackExist(_callBack)) _callBack(true, _frGsn);
			else Debug.LogWarning("SendHeartFriend _callBack is null");
		});
	}

	#endregion

	#region KLP MSG Answer

	/// <summary>
	/// Routes each server answer by message type; types with an empty case are accepted silently,
	/// and unknown types are dumped to the error log.
	/// </summary>
	private void GetKLPAnswer(IAnswer answer)
	{
		switch (answer.MessageType)
		{
			case AnsMessageType.AnsVersion:
				{
					break;
				}
			// Only the login content result is inspected here; the login flag itself is set by
			// NtfLoginComplete. Verify errors and blocks quit the app, a caution shows a toast,
			// and the random-join policy restarts the game outside the title scene; other codes do
			// nothing.
			case AnsMessageType.AnsLogin:
				{
					GOSLog.Log("AnsLogin");
					AnsLogin ansLogin = answer as AnsLogin;
					if (!string.IsNullOrEmpty(ansLogin.ContentResult))
					{
						GOSLog.Log(string.Format("AnsLogin ContentResult : {0}", ansLogin.ContentResult));
						var getData = Json.Deserialize(ansLogin.ContentResult) as Dictionary<string, object>;
						switch (int.Parse(getData["error_code"].ToString()))
						{
							case (int)LoginCode.E_VERIFY_ERR:
            				{
								UiRootMgr.Instance.Dialog.ShowAlert(TableDataMgr.Instance.GetLocalizedTextFromKey("LA_002"),
									TableDataMgr.Instance.GetLocalizedTextFromKey("LA_001"),
									(bool _result) =>
									{
										Application.Quit();
									}, "OK");
								break;
							}
							case (int)LoginCode.E_ID_BLOCK_BL:
							{
								UiRootMgr.Instance.Dialog.ShowAlert(getData["police_desc"].ToString(),
                                                                    "Block User",
                                                                    (bool _result) =>
                                                                    {
                                                                        Application.Quit();
                                                                    }, "OK");
								break;
							}
							case (int)LoginCode.E_ID_WHITE_LIST_ERR_CAUTION:
							{
								UiRootMgr.Instance.ToastTooltip.ShowToast(string.Format("LoginPoliceCaution : {0}", getData["police_desc"].ToString()), 2);
								break;
							}
							case (int)LoginCode.E_LOGIN_POLICY_RANDOMJOIN:
                            {
                                if (UiRootMgr.Instance.NowScene != SceneType.Title)
                                {
                                    UiRootMgr.Instance.Dialog.ShowAlert(TableDataMgr.Instance.GetLocalizedTextFromKey("LB_037"),
                                                                        (bool _result) =>
                                                                        {
                                                                            UiRootMgr.Instance.RestartGame();
                                                                        }, "OK");
                                }
                                break;
							}
						}
					}
					break;
				}
			case AnsMessageType.AnsLogout:
				{
					_isLoginServer = false;
					break;
				}
			// A forwarding error leaves the room, unless an exit is already in progress.
			case AnsMessageType.ErrorForwardMessage:
				{
					ErrorForwardMessage answerMessage = answer as ErrorForwardMessage;
					GOSLog.LogError(string.Format("ErrorForwardMessage - code : {0}, detail : {1}", answerMessage.Result.Code, answerMessage.Result.ErrorString));
					if (!isKickOutProcessDisable)
                    {
						GoOutToLobby();
                    }					
					break;
				}
			// Success stores the channel and loads the game room. Failure shows the full-server,
			// refill or bounce (restart) or generic alert and reports false; the callback and the
			// overlay are cleared either way.
			case AnsMessageType.AnsCreateAndJoinRoom:
				{
					GOSLog.QAtoFileLog("KLP : AnsCreateAndJoinRoom Complete");
					AnsCreateAndJoinRoom ansMsg = answer as AnsCreateAndJoinRoom;
					if (ansMsg.Result.Code == ErrorCode.Success)
					{
						SetCurChannelInfo((int)ansMsg.CategoryID, (long)ansMsg.RoomID);
						UiRootMgr.Instance.LoadScene(SceneType.MultiGameRoom);
					}
					else
					{
                        if (ansMsg.Result.Code == ErrorCode.DllFull)
                        {
							UiRootMgr.Instance.Dialog.ShowAlert(TableDataMgr.Instance.GetLocalizedTextFromKey("LC_040"), null, "OK");
						}
                        else if (ansMsg.ContentsErrorCode == (int)SusunErrorReason.kReasonLimitRefillCount
                            || ansMsg.ContentsErrorCode == (int)SusunErrorReason.kReasonSystemBounce)
                        {
							UiRootMgr.Instance.Dialog.ShowAlert(TableDataMgr.Instance.GetLocalizedTextFromKey("LA_008"),
								TableDataMgr.Instance.GetLocalizedTextFromKey("LA_007"),
								(bool _result) =>
								{
									UiRootMgr.Instance.RestartGame();
								}, "OK");
						}
                        else
                        {
							UiRootMgr.Instance.Dialog.ShowAlert(TableDataMgr.Instance.GetLocalizedTextFromKey("LC_027"), null, "OK");
						}

						if(CareateJoinRoomCallback != null)
                        {
							CareateJoinRoomCallback(false);
						}
						GOSLog.LogWarning(string.Format("{0}:{1}", ansMsg.Result.Code, ansMsg.Result.ErrorString));
					}
					CareateJoinRoomCallback = null;
					UiRootMgr.Instance.SetVisibleLoading(false);
					break;
				}
			// On failure a bounce restarts the game; otherwise the join failure text goes to the
			// private-search callback when set, else to the invite callback.
			case AnsMessageType.AnsJoinRoom:
				{
					GOSLog.QAtoFileLog("KLP : AnsJoinRoom Complete");
					AnsJoinRoom ansMsg = answer as AnsJoinRoom;
					if (ansMsg.Result.Code == ErrorCode.Success)
					{
						SetCurChannelInfo((int)ansMsg.CategoryID, (long)ansMsg.RoomID);
						UiRootMgr.Instance.LoadScene(SceneType.MultiGameRoom);
					}
					else
					{
						if (ansMsg.ContentsErrorCode == (int)SusunErrorReason.kReasonSystemBounce)
						{
							UiRootMgr.Instance.Dialog.ShowAlert(TableDataMgr.Instance.GetLocalizedTextFromKey("LA_008"),
								TableDataMgr.Instance.GetLocalizedTextFromKey("LA_007"),
								(bool _result) =>
								{
									UiRootMgr.Instance.RestartGame();
								}, "OK");
						}
						else
						{
							if (JoinRoomCallback != null)
							{
								JoinRoomCallback(false, TableDataMgr.Instance.GetLocalizedTextFromKey("LC_008"));
							}
							else if (JoinInviteRoomCallback != null)
							{
								JoinInviteRoomCallback(false, TableDataMgr.Instance.GetLocalizedTextFromKey("LC_008"));
							}		
						}
						GOSLog.LogWarning(string.Format("{0}:{1}", ansMsg.Result.Code, ansMsg.Result.ErrorString));
					}

					JoinRoomCallback = null;
					JoinInviteRoomCallback = null;
					UiRootMgr.Instance.SetVisibleLoading(false);

					break;
				}
			// On success the pending channel marker returns to -2. Failures other than refill and
			// bounce show the full-room alert, and during a room shift that alert leads back to
			// the lobby.
			case AnsMessageType.AnsRandomJoinRoom:
				{
					GOSLog.QAtoFileLog("KLP : AnsRandomJoinRoom Complete");
					AnsRandomJoinRoom ansMsg = answer as AnsRandomJoinRoom;
					if (ansMsg.Result.Code == ErrorCode.Success)
					{
						SetCurChannelInfo((int)ansMsg.CategoryID, (long)ansMsg.RoomID);
						UiRootMgr.Instance.LoadScene(SceneType.MultiGameRoom);
						rqChId = -2;
					}
					else
					{
						if (ansMsg.ContentsErrorCode == (int)SusunErrorReason.kReasonLimitRefillCount
                            || ansMsg.ContentsErrorCode == (int)SusunErrorReason.kReasonSystemBounce)
						{
							UiRootMgr.Instance.Dialog.ShowAlert(TableDataMgr.Instance.GetLocalizedTextFromKey("LA_008"),
								TableDataMgr.Instance.GetLocalizedTextFromKey("LA_007"),
								(bool _result) =>
								{
									UiRootMgr.Instance.RestartGame();
								}, "OK");
						}
						else
						{
							GOSLog.LogError(string.Format("{0}:{1}", ansMsg.Result.Code, ansMsg.Result.ErrorString));
							
                            if (InGameMgr.Instance != null && InGameMgr.Instance.isShiftRoom)
                            {
                                UiRootMgr.Instance.Dialog.ShowAlert(TableDataMgr.Instance.GetLocalizedTextFromKey("LC_040"),
                                                                    (bool _result) =>
                                                                    {
                                                                        UiRootMgr.Instance.LoadScene(SceneType.Lobby);
                                                                    }, "OK");
                            }
                            else
                            {
                                UiRootMgr.Instance.Dialog.ShowAlert(TableDataMgr.Instance.GetLocalizedTextFromKey("LC_040"), null, "OK");
                            }						
						}
					}
					UiRootMgr.Instance.SetVisibleLoading(false);
					break;
				}
			case AnsMessageType.NtfRoomUser:
				{
					break;
				}
			// A removal by room contents runs the exit at once; any other reason shows an alert
			// first and starts the exit when it is closed.
			case AnsMessageType.NtfLeaveRoom:
				{
					NtfLeaveRoom ansMsg = answer as NtfLeaveRoom;
					if (ansMsg.Reason == RemoveUserReason.FromRoomContents)
					{
						StartCoroutine(ExitGameRoom());
					}
					else
					{
						UiRootMgr.Instance.Dialog.ShowAlert(TableDataMgr.Instance.GetLocalizedTextFromKey("LC_026"), (_result) => StartCoroutine(ExitGameRoom()), "OK");
					}
                    break;
                }
            // Only a forced login loss shows the quit alert, but every logout clears the login
            // flag.
            case AnsMessageType.NtfLogout:
				{
					NtfLogout ansMsg = answer as NtfLogout;
					if (ansMsg.Reason == RemoveUserReason.LoginForceLoss)
                    {
                        UiRootMgr.Instance.Dialog.ShowAlert(TableDataMgr.Instance.GetLocalizedTextFromKey("LA_002"),
							TableDataMgr.Instance.GetLocalizedTextFromKey("LA_001"),
							(bool _result) =>
							{
								Application.Quit();
							}, "OK");
					}
					_isLoginServer = false;
                    break;
                }
            case AnsMessageType.NtfRoomInvited:
				{
					break;
				}
			// A successful answer goes to the search callback when set; otherwise it is the
			// private lookup, which joins the first room found or reports that none was found. A
			// failed answer reports through the private callback or an alert.
			case AnsMessageType.AnsSearchRoom:
				{
					GOSLog.QAtoFileLog("KLP : AnsSearchRoom Complete");
					AnsSearchRoom ansMsg = answer as AnsSearchRoom;
					if (ansMsg.Result.Code == ErrorCode.Success)
					{
						if (SearchRoomCallback != null)
						{
							SearchRoomCallback(ansMsg.RoomInfos);
						}
						else if (JoinRoomCallback != null)
						{
							if(ansMsg.RoomInfos.Count > 0)
                            {
								ReqJoinRoom rq = new ReqJoinRoom();
								rq.RoomID = ansMsg.RoomInfos[0].RoomID;
								var userConInfo = new Dictionary<string, string>();
								userConInfo.Add("member", UserGameInfo.memberType.ToString());
								userConInfo.Add("group", UserGameInfo.groupId.ToString());
								rq.UserInfo = Json.Serialize(userConInfo);
								GOSLog.QAtoFileLog("KLP : ReqJoinRoom Begin");
								SendKLP(rq);
							}
                            else
                            {
								if (JoinRoomCallback != null)
								{
									JoinRoomCallback(false, TableDataMgr.Instance.GetLocalizedTextFromKey("LC_012"));
								}
								JoinRoomCallback = null;
								UiRootMgr.Instance.SetVisibleLoading(false);
							}
						}
					}
					else
					{
						if (JoinRoomCallback != null)
						{
							JoinRoomCallback(false, TableDataMgr.Instance.GetLocalizedTextFromKey("LC_012"));
							JoinRoomCallback = null;
						}
						else
						{
							UiRootMgr.Instance.Dialog.ShowAlert(TableDataMgr.Instance.GetLocalizedTextFromKey("LC_012"), null, "OK");
						}
						UiRootMgr.Instance.SetVisibleLoading(false);
					}
					SearchRoomCallback = null;
					break;
				}
			case AnsMessageType.AnsLeaveRoom:
				{
					break;
				}

			case AnsMessageType.ForwardToObject:
				{
					break;
				}

			case AnsMessageType.ForwardFromObject:
				{
					// The sender's serial is added as "from" before dispatch, so
					// ProcessP2P_KLP_Msg can name the sender.
					ForwardFromObject answerVar = answer as ForwardFromObject;
					string dataJson = (string)answerVar.Message;
					var getData = Json.Deserialize(dataJson) as Dictionary<string, object>;
					getData.Add("from", answerVar.Source.serial.ToString());
					ProcessP2P_KLP_Msg(getData);
					break;
				}
			case AnsMessageType.ForwardFromRoomContents:
				{
					ForwardFromRoomContents answerVar = answer as ForwardFromRoomContents;
					// The raw bytes go to the message factory, which decodes them and runs the
					// callback registered for that in-game message.
					bool bIsComplete = MELDARAMessageFactory.DeserializeAndRunCallBack((byte[])answerVar.ContentsMessage);
					break;
				}
			case AnsMessageType.AnsBribevelBusinessContents:
				{
					ResponseApiKLP(answer as AnsBribevelBusinessContents);
					break;
				}
			// Server pushes travel in the same JSON form as API replies and are handled by
			// NtfServerApiProcess; error codes are only logged.
			case AnsMessageType.NtfBribevelBusinessContents:
				{
					NtfBribevelBusinessContents recData = answer as NtfBribevelBusinessContents;
					if (recData.Result.Code == ErrorCode.Success)
					{
						var notiResponseJson = (string)recData.BusinessContentsMessage;
						GOSLog.QAtoFileLog(string.Format("NtfBribevelBusinessContents Get Size : {0}", notiResponseJson.Length));
						GOSLog.Log(string.Format("NtfBribevelBusinessContents - {0}", notiResponseJson));
						var getData = Json.Deserialize(notiResponseJson) as Dictionary<string, object>;
						NtfServerApiProcess(getData);
					}
					else
					{
						GOSLog.LogError(string.Format("NtfBribevelBusinessContents Err : {0}", recData.Result.Code));
					}


					break;
				}
			// Setting the login flag releases coroutines waiting for login. An attached user is
			// still in a room, so the channel is restored and the game room is told it
			// reconnected; otherwise room state is cleared and a game room scene is left for the
			// lobby.
			case AnsMessageType.NtfLoginComplete:
                {
					_isLoginServer = true;
					NtfLoginComplete ansMsg = answer as NtfLoginComplete;
					isAttatch = ansMsg.IsAttached;
                    if (ansMsg.IsAttached)
                    {
                        SetCurChannelInfo((int)ansMsg.UserLocation.CategoryID, (long)ansMsg.UserLocation.RoomID);
                        if (UiRootMgr.Instance.NowScene == SceneType.MultiGameRoom)
                        {
                            InGameMgr.Instance.OnReConnected();
                        }
                    }
                    else
                    {
						curBetMoney = 0;
						curRoomNumber = -1;
						if (UiRootMgr.Instance.NowScene == SceneType.MultiGameRoom)
                        {
							GoOutToLobby();
						}
					}
                    GOSLog.Log("NtfLoginComplete");

                    break;
                }

            case AnsMessageType.NtfNotice:
				{
                    GOSLog.Log("Notice ComeIn");
					break;
				}

			// Keeps only friends whose location is the lobby and returns their gsn values as
			// decimal strings.
			case AnsMessageType.AnsUserLocations:
				{
					GOSLog.QAtoFileLog("KLP : AnsUserLocations(Friends) Complete");
					AnsUserLocations ansMsg = answer as AnsUserLocations;
					var gsnList = new List<GSN>(ansMsg.Locations.Keys);
					var connUserList = new List<string>();
					for (int i = 0, len = gsnList.Count; i < len; i++)
					{
						if (ansMsg.Locations[gsnList[i]].Type == UserLocationType.Lobby)
						{
							connUserList.Add(((long)gsnList[i]).ToString());
						}
					}
					if (KLPConnectedUserList != null)
					{
						KLPConnectedUserList(connUserList);
                    }
					break;
				}
			// Returns every gsn in the list as a decimal string, without filtering by location.
			case AnsMessageType.AnsLobbyUserList:
				{
					GOSLog.QAtoFileLog("KLP : AnsLobbyUserList Complete");
					AnsLobbyUserList ansMsg = answer as AnsLobbyUserList;
					var connUserList = new List<string>();
					for (int i = 0, len = ansMsg.Gsns.Count; i < len; i++)
					{
						connUserList.Add(((long)ansMsg.Gsns[i]).ToString());
					}
					if (KLPConnectedUserList != null)
					{
						KLPConnectedUserList(connUserList);
					}
					break;
				}

			default:
				GOSLog.LogError(DumpingMessage.Dump(answer));
				break;
		}
	}

    /// <summary>
    /// Confirming reconnects to the last host after a reconnect attempt, or to the configured
    /// address otherwise; declining restarts the game.
    /// </summary>
    private void GetKLPAnswer_Ntf_Reconnect(bool _result)
	{
		if (_result)
		{
			UiRootMgr.Instance.SetVisibleLoading(true);
			if (isReconnect)
			{
				ReconnectKLP();
			}
			else
			{
				ConnectKLP();
			}
		}
		else
		{
			UiRootMgr.Instance.RestartGame();
		}
	}

	/// <summary>
	/// "msg" shows a toast for four seconds. An "invite" shows the invite popup only when it exists
	/// and is idle, the player is in the lobby, invitations are not refused in settings, and chips
	/// are at least the room minimum; non-friend invites also require chips not above the maximum.
	/// Example: minimum 1000, maximum 50000, chips 60000: a "user" invite is dropped, a "friend"
	/// invite is shown.
	/// </summary>
	private void ProcessP2P_KLP_Msg(Dictionary<string, object> _getData)
	{
		if (_getData["rq"].ToString().Equals("msg"))
		{
			UiRootMgr.Instance.ToastTooltip.ShowToast(string.Format("From User {0} : {1}", _getData["from"].ToString(), _getData["msg"].ToString()), 4);
		}
		else if (_getData["rq"].ToString().Equals("invite"))
		{
			if (UiRootMgr.Instance.IngameInvite != null)
			{
				if (UiRootMgr.Instance.IngameInvite.IsActive == false)
				{
					if (UiRootMgr.Instance.NowScene == SceneType.Lobby)
					{
						if (AppUtilities.ConvertStringToBool(PlayerPrefs.GetString("RefuseRoomInvitationSetting", "false")) == false)
						{
							var minMoney = long.Parse(_getData["min"].ToString());
							if (minMoney <= UserGameInfo.chips)
							{
								var maxMoney = long.Parse(_getData["max"].ToString());
								if (_getData["type"].ToString().Equals("friend") == false)
								{
									if (UserGameInfo.chips > maxMoney)
									{
										return;
									}
								}

								string _msg = TableDataMgr.Instance.GetLocalizedTextFromKey("LC_030");
								if (_getData["type"].ToString().Equals("friend"))
								{
									_msg = TableDataMgr.Instance.GetLocalizedTextFromKey("LC_031");
								}
								else
								{
									// Non-friend invites from rooms with more than one user use
									// the formatted text with the count; a single user keeps the
									// plain invite text.
									if (int.Parse(_getData["usrCnt"].ToString()) > 1)
									{
										_msg = string.Format(TableDataMgr.Instance.GetLocalizedTextFromKey("LC_005"), _getData["usrCnt"].ToString());
									}
								}

								UiRootMgr.Instance.IngameInvite.OnInvite(_getData["type"].ToString().Equals("friend"), _getData["name"].ToString(), _msg,
									(bool _result) =>
									{
										if (_result)
										{
											SendTrackingEvent("Receive InGame Invitation", "InviteAccept", "Accept");
											// Accepting joins the invited room through
											// SendKLPJoinRoom, and only a failed join shows an
											// alert; a successful join loads the game room from
											// the AnsJoinRoom handler.
											SendKLPJoinRoom(long.Parse(_getData["room"].ToString()), delegate (bool _joinResult, string _failedStr)
											{
												if (!_joinResult)
												{
													UiRootMgr.Instance.Dialog.ShowAlert(TableDataMgr.Instance.GetLocalizedTextFromKey("LC_008"), null, "OK");
												}
											});
										}
										else
										{
											SendTrackingEvent("Receive InGame Invitation", "InviteAccept", "No thanks");
										}
									});
							}
						}
					}
				}
			}
		}
	}


	#endregion
}
