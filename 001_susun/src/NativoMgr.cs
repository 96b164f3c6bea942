using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using MiniJSON;

public class NativoMgr : MonoBehaviour {

	#region Java Object
	/// <summary>
	/// Static, so these survive the instance being replaced. They are set only in Start, and only
	/// on Android.
	/// </summary>
	static AndroidJavaObject AOSUnityActivity;	//AOS. unityContext
	static AndroidJavaClass AOSPlugInClass;		//AOS.
	static AndroidJavaObject AOSPlugInObj;		//AOS.
	static AndroidJavaObject AOS_Vibrator;		//AOS Vibrator
	#endregion

	#region Java Var
	private static NativoMgr _instance = null;	//instance
	public bool isNativoInit;	//nativo init complete?
	private System.Action CompletedInitNativo; 	//Init nativo wait Callback
	/// <summary>
	/// Stays 0 until the native side reports it. All version checks then take the oldest-device
	/// path.
	/// </summary>
	public int sdkVersion;						//phone Version
	private bool mIsKeyboardVisible;			//is view Keyboard in screen?
	private static Action<DateTime> SelectDateCallBack = null;	//DatePicker selected date
	/// <summary>
	/// Shared across instances. It holds the last picked date, which the next picker opens on.
	/// </summary>
	private static DateTime selectedDate = DateTime.Now;		//Selected Date
	#region Dialog Call Backs
	private Action<bool> DialogCallBack;						//Dialog callback
	public enum DialogDetailResult { Neutral = 0, Positive, Negative }; //Dialog Detai button result
	private Action<DialogDetailResult> DialogDetailCallBack;	//Dialog Detail callback
	#endregion

	#region IAP CallBack
	private Action<bool> Result_InitIAP;                 //result of init IAP
	private Action<List<string>> Result_GotSubs;         //result of got subscribe
	private Action<Dictionary<string,object>> Result_FailedConsume;		//result of when do not consume pid
	private Action<Dictionary<string,object>> Result_Purchase;			//result of purchase pid
	private Action<Dictionary<string,object>> Result_Consume;			//result of consume pid
	#endregion

	#region TTS CallBack
	public Action<bool> OnInitTTS;
	#endregion

	#region WebView CallBack, Var
	private AndroidJavaObject _webview;							//use webview;
	public bool isWebViewVisible;								//webview visible?
	private bool nowTransparent;								//webview Background Transparent?
	private Action<WebCallBackType, string> WebViewCallBack; 	//CallBack
	public enum WebCallBackType { InitError, onReceivedError, onPageStarted, onPageFinished, CallFromWeb };
	#endregion

	#region GCM CallBack
	private Action<string> RegistGcmCallback;		//GCM Regist Callback
	#endregion

	#region GoogleSignIn CallBack
	private Action<Dictionary<string,object>> Result_GoogleSignIn;	//Google Sign In Result CallBack
	private Action<bool> Result_GoogleSignOut;						//Google Sign Out Result CallBack
	#endregion

	#endregion
	#region instance
	public static NativoMgr Instance {
		get {
			// Creates the host object on first access. AddComponent runs Awake, which also sets
			// _instance and keeps the object across scene loads.
			if (_instance == null) {
				GameObject _nativoMgrObj = new GameObject("NativoMgr");
				_instance = _nativoMgrObj.AddComponent<NativoMgr>();
			}
			return _instance;
		}
	}
	#endregion
	#region Init Java
	/// <summary>
	/// Java 배열을 생성한다.
	/// </summary>
	/// <returns>The C sharp array.</returns>
	/// <param name="values">Values.</param>
	AndroidJavaObject javaArrayFromCS(string[] values) {
		// Builds a Java String[] of the same length through java.lang.reflect.Array. An empty
		// input gives a zero-length array.
		AndroidJavaClass arrayClass = new AndroidJavaClass("java.lang.reflect.Array");
		AndroidJavaObject arrayObject = arrayClass.CallStatic<AndroidJavaObject>("newInstance", new AndroidJavaClass("java.lang.String"), values.Length);
		for(int i = 0; i < values.Length; i++) {
			arrayClass.CallStatic("set", arrayObject, i, new AndroidJavaObject("java.lang.String", values[i]));
		}
		return arrayObject;
	}

	/// <summary>
	/// Sets the keyboard visible is not
	/// 화면상 키보드 뷰 상태인지 아닌지 세팅
	/// </summary>
	/// <param name="pIsVisible">P is visible.</param>
	public void SetKeyboardVisible(string pIsVisible) 
	{
		// Only the exact lowercase text "true" marks the keyboard visible. Any other value marks
		// it hidden.
		mIsKeyboardVisible = (pIsVisible == "true");
	}

	/// <summary>
	/// Gets a value indicating whether this instance is keyboard visible.
	/// 키보드가 지금 스크린에서 보이는지 안보이는지 Return
	/// </summary>
	/// <value><c>true</c> if this instance is keyboard visible; otherwise, <c>false</c>.</value>
	public bool IsKeyboardVisible
	{
		get { return mIsKeyboardVisible; }	
	}

	/// <summary>
	/// Only one waiting callback is kept. A second call made before init completes replaces the
	/// first. Once init is done, the callback runs at once on the caller's thread.
	/// </summary>
	public void InitNativo(System.Action _completeCallBack) {
		if (isNativoInit) {		//이미 Init Complete 인 상태
			_completeCallBack();
		}else {
			CompletedInitNativo = _completeCallBack;
		}
	}

	/// <summary>
	/// Inits nativo.
	/// Init Java Complete Callback
	/// </summary>
	/// <param name="resultText">Result text.</param>
	public void InitNativo_Result(string resultText) {
		// The waiting callback runs before isNativoInit is set and before sdkVersion is read here.
		// Code inside it sees the state as it was before this message.
		if (CompletedInitNativo != null) {
			CompletedInitNativo();
		}
		isNativoInit = true;
		// Read straight from the plugin here, overwriting any value reported earlier by message.
		sdkVersion = AOSPlugInObj.Call<int>("getSdkVersion");
		Debug.Log ( string.Format("Nativo Init Complete - sdkVersion : {0}", sdkVersion) );
	}
	#endregion

	#region Nativo MonoBehavior Function
	void Awake() {		//Awake
		// A later instance replaces the earlier one in _instance.
		_instance = this;
		DontDestroyOnLoad(this.gameObject);
	}
	
	void OnDestroy() {	//called Destory
		// A later Instance access then creates a new host object.
		_instance = null;
	}
	#endregion
	#region Start Setting
	IEnumerator Start() {
		Debug.Log ("Nativo Start Setting");
		if (Application.platform == RuntimePlatform.Android) {
			AOSUnityActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
		}
		// Waits one frame at a time until the activity exists. On other platforms it never does,
		// so this coroutine stays suspended and the plugin objects stay null.
		while(AOSUnityActivity == null) {
			yield return null;
		}

		if (Application.platform == RuntimePlatform.Android) {
			AOS_Vibrator = AOSUnityActivity.Call<AndroidJavaObject>("getSystemService", "vibrator");
			AOSPlugInClass = new AndroidJavaClass( "com.TORREREN.GOSnativo.MainFragment" );
			// The static init must run before "instance" is read, or the field would not yet be
			// set on the Java side.
			AOSPlugInClass.CallStatic("init");
			// NativoMgr_Class 의 instance 가져오기
			AOSPlugInObj = AOSPlugInClass.GetStatic<AndroidJavaObject>( "instance" );
		}
		Debug.Log ("Nativo Start Complete");
	}
	#endregion
	#region Private Func
	void Destroy() {	//WebView Destory
		if (_webview != null) {
			_webview.Call("Destroy");

			if (WebViewCallBack != null) {
				WebViewCallBack = null;
			}

			_webview = null;
		}
	}
	#endregion

	#region Developer Button
	/// <summary>
	/// Gets the app key hash.
	/// android OS key Hash get (only android)
	/// </summary>
	/// <returns>The app key hash.</returns>
	public string GetAppKeyHash() {
		return AOSPlugInObj.Call<string>("GetKeyHash");
	}

	/// <summary>
	/// Gotos the app setting page.
	/// goto App Setting Page
	/// </summary>
	/// <param name="_packgeName">Package name.</param>
	public void GotoAppSettingPage(string _packgeName) {
		AOSUnityActivity.Call( "runOnUiThread", new AndroidJavaRunnable ( () => {
			AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
			AndroidJavaObject intentObj = new AndroidJavaObject("android.content.Intent");
			intentObj.Call<AndroidJavaObject>("setAction","android.settings.APPLICATION_DETAILS_SETTINGS");
			AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
			AndroidJavaObject uriObj = uriClass.CallStatic<AndroidJavaObject>("parse","package:"+_packgeName);
			intentObj.Call<AndroidJavaObject>("setData",uriObj);
			AOSUnityActivity.Call("startActivity", intentObj);
		}));
	}

	public void CheckPermissions(List<string> _permissionList, Action<bool> _callBack = null) {
		// Runtime permissions start at API 23, so older devices report granted. sdkVersion is 0
		// until it is reported, so calls made before init also get true here.
		if (sdkVersion < 23) {
			if (_callBack != null) {
				_callBack(true);
			}
			return;
		}

		// PackageManager.PERMISSION_GRANTED is 0.
		int PERMISSION_GRANTED = 0;
		AOSUnityActivity.Call( "runOnUiThread", new AndroidJavaRunnable ( () => {
			
			bool _isPermissionGrant = true;
			// An empty list reports true. The loop stops at the first permission that is not
			// granted.
			for (int i=0; i<_permissionList.Count; i++) {
				// Entries are short names, so "CAMERA" is checked as "android.permission.CAMERA".
				if (AOSUnityActivity.Call<int>("checkSelfPermission", string.Format("android.permission.{0}", _permissionList[i])) != PERMISSION_GRANTED) {
					_isPermissionGrant = false;
					Debug.Log(string.Format("Nativo - CheckPermissions false",_permissionList[i]));
					break;
				}
			}

			// This callback runs on the Android UI thread, not on Unity's main thread.
			if (_callBack != null) {
				_callBack(_isPermissionGrant);
			}
		}));	
	}

	/// <summary>
	/// Shows the data picker.
	/// </summary>
	/// <param name="_reultCallBack">Result call back.</param>
	public void ShowDataPicker(Action<DateTime> _reultCallBack) {
		SelectDateCallBack = _reultCallBack;
		
		AOSUnityActivity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
		{
			// DatePickerDialog takes a zero-based month, so a stored March (Month 3) is passed as
			// 2. The last picked date, or today's date, is the initial selection.
			AndroidJavaObject dialog = new AndroidJavaObject("android.app.DatePickerDialog", AOSUnityActivity, new DateCallback(), selectedDate.Year, selectedDate.Month-1, selectedDate.Day);	//month  -1 don't forget!!
			dialog.Call("show");
		}));	
	}
	#region DateCallback
	sealed class DateCallback : AndroidJavaProxy
	{
		public DateCallback() : base("android.app.DatePickerDialog$OnDateSetListener") {}
		void onDateSet(AndroidJavaObject view, int year, int monthOfYear, int dayOfMonth) {
			// The pick is accepted only while the picker view is still shown. Otherwise neither
			// selectedDate nor the callback is touched.
			if (view.Call<bool>("isShown")){
				// Converts the zero-based month back, so monthOfYear 11 becomes December (12). The
				// date is stored before the callback runs, and the next picker opens on it.
				selectedDate = new DateTime(year, monthOfYear+1, dayOfMonth);
				if (SelectDateCallBack != null) {
					SelectDateCallBack(selectedDate);
				}
			}
		}
	}
	#endregion
	/// <summary>
	/// Shows the status bar.
	/// </summary>
	public void ShowStatusBar() {
		// Unity's fullscreen is turned off first so it does not hide the bar again after the
		// window flag is cleared.
		Screen.fullScreen = false;

		AOSUnityActivity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
		{
			AndroidJavaObject window = AOSUnityActivity.Call<AndroidJavaObject>("getWindow");
			AndroidJavaObject attrsClass = new AndroidJavaClass("android/view/WindowManager$LayoutParams");
			int FLAG_FULLSCREEN = attrsClass.GetStatic<int>("FLAG_FULLSCREEN");
			window.Call("clearFlags", FLAG_FULLSCREEN);
			
			// From API 21 the window draws the system bar background, and UI visibility is reset
			// to visible.
			if (sdkVersion >= 21) {
				Debug.Log("SDK 21 Higher Set Flag");
				int FLAG_DRAWS_SYSTEM_BAR_BACKGROUNDS = attrsClass.GetStatic<int>("FLAG_DRAWS_SYSTEM_BAR_BACKGROUNDS");
				window.Call("addFlags", FLAG_DRAWS_SYSTEM_BAR_BACKGROUNDS);
				
				AndroidJavaObject viewClass = new AndroidJavaClass("android.view.View");
				AndroidJavaObject decorView = window.Call<AndroidJavaObject>("getDecorView");
				decorView.Call("setSystemUiVisibility", viewClass.GetStatic<int>("SYSTEM_UI_FLAG_VISIBLE"));
			}
		}));
	}

	/// <summary>
	/// Keyboards the adjust pan.
	/// android keyboard option is SOFT_INPUT_ADJUST_PAN
	/// </summary>
	public void SetKeyboradMode_SOFT_INPUT_ADJUST_PAN()
	{
		AOSUnityActivity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
		{
			AndroidJavaObject window = AOSUnityActivity.Call<AndroidJavaObject>("getWindow");
			AndroidJavaObject attrsClass = new AndroidJavaClass("android/view/WindowManager$LayoutParams");
			int SOFT_INPUT_ADJUST_PAN = attrsClass.GetStatic<int>("SOFT_INPUT_ADJUST_PAN");
			window.Call("setSoftInputMode", SOFT_INPUT_ADJUST_PAN);
		}));
	}

	/// <summary>
	/// Gets the UUID.
	/// </summary>
	/// <returns>The UUID.</returns>
	public string GetUUID() {
		return AOSPlugInObj.Call<string>("GetUUID");
	}

	/// <summary>
	/// Shows the toast.
	/// </summary>
	/// <param name="text">Text.</param>
	public void ShowToast(string text) {
		AOSUnityActivity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
		{
			AndroidJavaClass toastClass = new AndroidJavaClass("android.widget.Toast");

			AndroidJavaObject javaString = new AndroidJavaObject("java.lang.String",text);
			AndroidJavaObject context = AOSPlugInObj.GetStatic<AndroidJavaObject>("mContext");
			
			AndroidJavaObject javaObject = toastClass.CallStatic<AndroidJavaObject>("makeText",context,javaString,toastClass.GetStatic<int>("LENGTH_SHORT"));
			javaObject.Call("show");
		}));
	}

	/// <summary>
	/// Apps the restart.
	/// </summary>
	public void AppRestart() {
		AOSUnityActivity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
		{
			var pendingIntent = new AndroidJavaClass ("android.app.PendingIntent");
			AndroidJavaObject context = AOSUnityActivity.Call<AndroidJavaObject> ("getBaseContext");
			AndroidJavaObject intent = context.Call<AndroidJavaObject> ("getPackageManager")
				.Call<AndroidJavaObject> ("getLaunchIntentForPackage",
				                          context.Call<string> ("getPackageName"));
			AndroidJavaObject appContext = AOSUnityActivity.Call<AndroidJavaObject> ("getApplicationContext");
			
			// The PendingIntent is keyed by this request code. FLAG_CANCEL_CURRENT replaces an
			// earlier pending restart with the same code instead of reusing it.
			AndroidJavaObject restartIntent = pendingIntent.CallStatic<AndroidJavaObject> ("getActivity",
			                                                                               appContext,
			                                                                               790908,
			                                                                               intent,
			                                                                               pendingIntent.GetStatic<int> ("FLAG_CANCEL_CURRENT"));
			
			var alarmManager = new AndroidJavaClass ("android.app.AlarmManager");
			var system = new AndroidJavaClass ("java.lang.System");
			AndroidJavaObject alarmService = AOSUnityActivity.Call<AndroidJavaObject> ("getSystemService",
			                                                                           "alarm");
			// Schedules the relaunch 100 ms from now and then ends the process. The alarm must be
			// set before System.exit, because nothing after exit runs.
			long currentTimeMillis = system.CallStatic<long> ("currentTimeMillis");
			long delay = 100L;
			alarmService.Call ("set",
			                   alarmManager.GetStatic<int> ("RTC"),
			                   currentTimeMillis + delay,
			                   restartIntent);
			
			system.CallStatic ("exit", 0);
		}));
	}

	/// <summary>
	/// Copies the text to clipboard.
	/// </summary>
	/// <param name="_copyText">Copy text.</param>
	public void CopyTextToClipboard(string _copyText) {
		AOSUnityActivity.Call( "runOnUiThread", new AndroidJavaRunnable ( () => {
			AndroidJavaObject clipboard = AOSUnityActivity.Call<AndroidJavaObject>("getSystemService", "clipboard");

			// Below API 11 the legacy setText clipboard is used. From 11 on, text goes in as a
			// plain-text ClipData.
			if (sdkVersion < 11) {
				clipboard.Call("setText", _copyText);
			} else {
				AndroidJavaClass clipData = new AndroidJavaClass("android.content.ClipData");
				AndroidJavaObject newText = clipData.CallStatic<AndroidJavaObject>("newPlainText", "Copied Text", _copyText );
				clipboard.Call("setPrimaryClip", newText);
			}
		}));
	}

	/// <summary>
	/// Pastes the text from clipboard.
	/// </summary>
	/// <param name="_callBackString">Callback string.</param>
	public void PasteTextFromClipboard(Action<string> _callBackString) {
		AOSUnityActivity.Call ("runOnUiThread", new AndroidJavaRunnable(() => {
			// Stays empty when the clipboard holds no clip or the clip has no items. Only the
			// first item is read.
			string pasteString = string.Empty;
			AndroidJavaObject clipboard = AOSUnityActivity.Call<AndroidJavaObject>("getSystemService", "clipboard");
			
			if (sdkVersion < 11) {
				pasteString = clipboard.Call<AndroidJavaObject>("getText").Call<string>("toString");
			} else {
				AndroidJavaObject clipData = clipboard.Call<AndroidJavaObject>("getPrimaryClip");
				if (clipData != null){
					int itemCount = clipData.Call<int>("getItemCount");
					if (itemCount > 0){
						pasteString = clipData.Call<AndroidJavaObject>("getItemAt",0).Call<AndroidJavaObject>("getText").Call<string>("toString");
					}
				}
			}
			
			if (_callBackString != null){
				// Runs on the Android UI thread.
				_callBackString(pasteString);
			}
		}));
	}
	#endregion

	#region Net Connect
	public void NetStrengthCheckStart() {
		AOSPlugInObj.Call ("StartCheckDataNetStrength");
	}
	public int GetNetConntectStrength() {
		return AOSPlugInObj.Call<int> ("GetNetStrength");
	}
	#endregion

	/// <summary>
	/// Vibrate the specified _milliSec.
	/// </summary>
	/// <param name="_milliSec">Milli sec.</param>
	public void Vibrate(long _milliSec=100) {	//default 100
		// On other platforms vibration calls do nothing.
		if (Application.platform == RuntimePlatform.Android) {
			// Durations below 100 ms are raised to 100, e.g. 30 becomes 100.
			if (_milliSec < 100){
				_milliSec = 100;
			}
			AOS_Vibrator.Call("vibrate", _milliSec);
		}
	}

	/// <summary>
	/// Vibrates the pattern.
	/// </summary>
	/// <param name="_pattern">Pattern.</param>
	/// <param name="_repeat">Repeat.</param>
	public void VibratePattern(long[] _pattern, int _repeat) {
		if (Application.platform == RuntimePlatform.Android) {
			// In Android's Vibrator, the pattern alternates off and on durations in ms, and
			// _repeat is the index to loop from, with -1 for no repeat.
			AOS_Vibrator.Call("vibrate", _pattern, _repeat);
		}
	}

	/// <summary>
	/// Vibrates the cancel.
	/// </summary>
	public void VibrateCancel() {
		if (Application.platform == RuntimePlatform.Android) {
			AOS_Vibrator.Call("cancel");
		}
	}

	#region Receive Message From Java
	/// <summary>
	/// Gets the from nativo.
	/// </summary>
	/// <param name="getStr">Get string.</param>
	public void GetFromNativo(string getStr) {
		Debug.Log ( string.Format("Nativo ReceiveString : {0}", getStr) );
		// Messages have the form "Name|Nativo|Value", e.g. "getSdkVersion|Nativo|23" sets
		// sdkVersion to 23. Input without the separator is logged and dropped. Unknown names are
		// ignored.
		string[] returnText = getStr.Split(new string[]{"|Nativo|"} , StringSplitOptions.None);
		if (returnText.Length < 2) {
			Debug.LogError ("Nativo GetFromNativo failed String parse");
			return;
		}
		
		if (returnText [0].Equals ("getSdkVersion")) {
			// int.Parse and bool.Parse throw on a malformed value, so the value part must be a
			// plain number or "True"/"False" (case-insensitive).
			sdkVersion = int.Parse (returnText [1]);
		}else if (returnText[0].Equals ("InitTTS")) {
			if (OnInitTTS != null) {
				OnInitTTS(bool.Parse(returnText[1]));
			}
		}else if (returnText[0].Equals("GoogleSignOut_Result")) {
			if (Result_GoogleSignOut != null) {
				Result_GoogleSignOut (bool.Parse (returnText [1]));
			}
		}
	}

	/// <summary>
	/// Gets the json from nativo.
	/// </summary>
	/// <param name="jsonText">Json text.</param>
	public void GetJsonFromNativo(string jsonText) {
		// Each message is a JSON object whose "MsgType" picks the stored callback. Objects without
		// MsgType, or with an unknown type, are ignored.
		Dictionary<string, object> _resultDict = Json.Deserialize(jsonText) as Dictionary<string, object>;
		if (_resultDict.ContainsKey("MsgType")) {
			//InitIAP Callback
			if (_resultDict["MsgType"].ToString().Equals("InitIAP_Result")) {
				Result_InitIAP(bool.Parse(_resultDict["result"].ToString()));
			
			}else if (_resultDict["MsgType"].ToString().Equals("GotSubscriptions_Result")) {	//Got Subs Callback
				// A false result yields an empty list, not a null one.
				List<string> _subsResult = new List<string>();
				if (bool.Parse(_resultDict["result"].ToString())) {
					// When result is true, "subsPids" must be a JSON array. Each element is turned
					// into a string.
					List<object> _subsPids = _resultDict["subsPids"] as List<object>;
					for (int i=0,nCount=_subsPids.Count; i<nCount; i++) {
						_subsResult.Add(_subsPids[i].ToString());
					}
				}
				Result_GotSubs(_subsResult);
			}else if (_resultDict["MsgType"].ToString().Equals("GetFailedConsumeProduct_Result")) {	// Get target product id List
				Result_FailedConsume( _resultDict );

			}else if (_resultDict["MsgType"].ToString().Equals("PurchaseItem_Result")) {	// Purchase Item
				Result_Purchase( _resultDict );
			}else if (_resultDict["MsgType"].ToString().Equals("ConsumePurchaseItem_Result")) {	// Consume Purchase Item
				Result_Consume(_resultDict);
			}else if (_resultDict["MsgType"].ToString().Equals("GoogleSignIn_Result")) {// Google Sign In
				Result_GoogleSignIn(_resultDict);
			}
		}
	}
	#endregion

	/// <summary>
	/// Calls from nativo web.
	/// </summary>
	/// <param name="getStr">Get string.</param>
	public void CallFromNativoWeb(string getStr) {
		// With no callback registered, web messages are only logged.
		if (WebViewCallBack == null) {
			Debug.Log ( string.Format("Nativo Web ReceiveString : {0}", getStr) );
			return;
		}
		
		Dictionary<string, object> _resultDict = Json.Deserialize(getStr) as Dictionary<string, object>;
		// "Type" must match a WebCallBackType name exactly, e.g. "onPageFinished". Enum.Parse
		// throws on any other text. "msg" must be present.
		WebViewCallBack( (WebCallBackType)Enum.Parse(typeof(WebCallBackType), _resultDict["Type"].ToString()), _resultDict["msg"].ToString() );
	}

	/// <summary>
	/// Shows the alert dialog.
	/// </summary>
	/// <param name="_title">Title.</param>
	/// <param name="_msg">Message.</param>
	/// <param name="_callBack">Callback.</param>
	/// <param name="_btnTxt">Button text.</param>
	public void ShowAlertDialog(string _title, string _msg, Action<bool> _callBack = null, string _btnTxt = "OK") {
		// Only one dialog callback slot exists. Opening another dialog before a click replaces the
		// pending callback.
		DialogCallBack = _callBack;
		
		// btnCount 1 puts _btnTxt in the neutral slot.
		NativeDialogShow(_title, _msg, 1, "ok",  "no", _btnTxt) ;
	}

	/// <summary>
	/// Shows the confirm dialog.
	/// </summary>
	/// <param name="_title">Title.</param>
	/// <param name="_msg">Message.</param>
	/// <param name="_callBack">Callback.</param>
	/// <param name="_posBtnTxt">Position button text.</param>
	/// <param name="_negBtnTxt">Negative button text.</param>
	public void ShowConfirmDialog(string _title, string _msg, Action<bool> _callBack, string _posBtnTxt = "OK", string _negBtnTxt = "Cancel") {
		DialogCallBack = _callBack;
		NativeDialogShow(_title, _msg, 2, _posBtnTxt, _negBtnTxt, "no");
	}

	/// <summary>
	/// Shows the confirm and cancel dialog.
	/// </summary>
	/// <param name="_title">Title.</param>
	/// <param name="_msg">Message.</param>
	/// <param name="_callBack">Callback.</param>
	/// <param name="_posBtnTxt">Position button text.</param>
	/// <param name="_negBtnTxt">Negative button text.</param>
	/// <param name="_neuBtnTxt">Neutral button text.</param>
	public void ShowConfirmAndCancelDialog(string _title, string _msg, Action<DialogDetailResult> _callBack, string _posBtnTxt = "OK", string _negBtnTxt = "No", string _neuBtnTxt = "Cancel") {
		DialogDetailCallBack = _callBack;
		NativeDialogShow(_title, _msg, 3, _posBtnTxt, _negBtnTxt, _neuBtnTxt);
	}

	/// <summary>
	/// Nativoes the dialog show.
	/// </summary>
	/// <param name="title">Title.</param>
	/// <param name="msg">Message.</param>
	/// <param name="btnCount">Button count.</param>
	/// <param name="posBtnTxt">Position button text.</param>
	/// <param name="negBtnTxt">Negative button text.</param>
	/// <param name="neuBtnTxt">Neutral button text.</param>
	void NativeDialogShow(string title, string msg, int btnCount, string posBtnTxt, string negBtnTxt, string neuBtnTxt) {
		AOSUnityActivity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
		{
			AOSPlugInObj.Call("ShowDialog", title, msg, btnCount, posBtnTxt, negBtnTxt, neuBtnTxt );
		}));
	}

	/// <summary>
	/// Clickeds the button dialog.
	/// </summary>
	/// <param name="clickBtnTxt">Click button text.</param>
	public void ClickedBtn_Dialog( string clickBtnTxt ) {			
		// DialogCallBack is checked first, so only one of the two callbacks fires per click. Both
		// are cleared afterwards, so each dialog reports at most once.
		if (DialogCallBack != null){
			// In the yes/no form, Neutral counts as true. The single button of an alert, which is
			// sent in the neutral slot, therefore reports true.
			if (clickBtnTxt.Equals(DialogDetailResult.Positive.ToString()) || clickBtnTxt.Equals(DialogDetailResult.Neutral.ToString())){
				DialogCallBack(true);
			} else if (clickBtnTxt.Equals(DialogDetailResult.Negative.ToString())){
				DialogCallBack(false);
			}
		}else if (DialogDetailCallBack != null) {
			if (clickBtnTxt.Equals(DialogDetailResult.Neutral.ToString())){
				DialogDetailCallBack(DialogDetailResult.Neutral);
			} else if (clickBtnTxt.Equals(DialogDetailResult.Positive.ToString())){
				DialogDetailCallBack(DialogDetailResult.Positive);
			} else if (clickBtnTxt.Equals(DialogDetailResult.Negative.ToString())){
				DialogDetailCallBack(DialogDetailResult.Negative);
			}
		}

		DialogCallBack = null;
		DialogDetailCallBack = null;
	}	

	/// <summary>
	/// Inits the IAP.
	/// </summary>
	/// <param name="base64Key">Base64 key.</param>
	/// <param name="resultCallBack">Result call back.</param>
	public void InitIAP(string base64Key, Action<bool> resultCallBack) {	//Init IAP
		// Each IAP request overwrites the stored callback for its message type. Two overlapping
		// requests of one kind report only to the later callback.
		Result_InitIAP = resultCallBack;
		
		AOSUnityActivity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
		{
			AOSPlugInObj.Call("InitIAP", base64Key);
		}));
	}

	/// <summary>
	/// Gots the subscriptions.
	/// </summary>
	/// <param name="_productIds">Product identifiers.</param>
	/// <param name="resultCallBack">Result call back.</param>
	public void GotSubscriptions(string[] _productIds, Action<List<string>> resultCallBack) {	//if product some subscription consume, return result string.
		Result_GotSubs = resultCallBack;
		
		// This call goes to the plugin directly on the calling thread, unlike the purchase calls,
		// which go through runOnUiThread.
		AOSPlugInObj.Call("GotSubscriptions", javaArrayFromCS(_productIds));
	}
	
	/// <summary>
	/// Gets the failed consume product.
	/// </summary>
	/// <param name="_productIds">Product identifiers.</param>
	/// <param name="resultCallBack">Result call back.</param>
	public void GetFailedConsumeProduct(string[] _productIds, Action<Dictionary<string,object>> resultCallBack) {	// use Only Pid
		Result_FailedConsume = resultCallBack;
		AOSPlugInObj.Call("GetFailedConsumeProduct", javaArrayFromCS(_productIds));
	}
	
	/// <summary>
	/// Purchases the item.
	/// </summary>
	/// <param name="_productId">Product identifier.</param>
	/// <param name="resultCallBack">Result call back.</param>
	public void PurchaseItem(string _productId, Action<Dictionary<string,object>> resultCallBack) {				// 구매하는 함수
		Result_Purchase = resultCallBack;
		// Off Android there is no billing plugin: the purchase fails as billing unavailable (3).
		if (AOSUnityActivity == null) {
			resultCallBack(new Dictionary<string, object> {
				{ "result", false },
				{ "errCode", 3 }
			});
			return;
		}
		AOSUnityActivity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
		{
			AOSPlugInObj.Call ("PurchaseItem", _productId);
		}));
	}

	/// <summary>
	/// Consumes the purchase item.
	/// after buying item. product already consume means,  call this.
	/// </summary>
	/// <param name="resultCallBack">Result call back.</param>
	public void ConsumePurchaseItem(Action<Dictionary<string,object>> resultCallBack) {
		Result_Consume = resultCallBack;
		AOSUnityActivity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
		{
			AOSPlugInObj.Call("ConsumePurchaseItem");
		}));
	}
	                      
	/// <summary>
	/// Consumes the purchase item for pid.
	/// </summary>
	/// <param name="_productId">Product identifier.</param>
	/// <param name="resultCallBack">Result call back.</param>
	public void ConsumePurchaseItemForPid(string _productId, Action<Dictionary<string,object>> resultCallBack) {
		// Shares Result_Consume with ConsumePurchaseItem, so whichever was called last receives
		// the consume result.
		Result_Consume = resultCallBack;
		AOSUnityActivity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
		{
			AOSPlugInObj.Call ("ConsumePurchaseItemForProducId", _productId);
		}));
	}

	/// <summary>
	/// The java locale.
	/// </summary>
	public class JavaLocale {
		/// <summary>
		/// Each entry is {language, country} as in java.util.Locale. An empty country means
		/// language only. Several names share one pair, e.g. CHINA, PRC and SIMPLIFIED_CHINESE.
		/// </summary>
		public static readonly string[] CANADA = new string[]{"en", "CA"};
		public static readonly string[] CANADA_FRENCH = new string[]{"fr", "CA"};
		public static readonly string[] CHINA = new string[]{"zh", "CN"};
		public static readonly string[] CHINESE = new string[]{"zh", string.Empty};
		public static readonly string[] ENGLISH = new string[]{"en", string.Empty};
		public static readonly string[] FRANCE = new string[]{"fr", "FR"};
		public static readonly string[] FRENCH = new string[]{"fr", string.Empty};
		public static readonly string[] GERMAN = new string[]{"de", string.Empty};
		public static readonly string[] GERMANY = new string[]{"de", "DE"};
		public static readonly string[] ITALIAN = new string[]{"it", string.Empty};
		public static readonly string[] ITALY = new string[]{"it", "IT"};
		public static readonly string[] JAPAN = new string[]{"ja", "JP"};
		public static readonly string[] JAPANESE = new string[]{"ja", string.Empty}; 
		public static readonly string[] KOREA = new string[]{"ko", "KR"};
		public static readonly string[] KOREAN = new string[]{"ko", string.Empty};
		public static readonly string[] PRC = new string[]{"zh", "CN"}; 
		public static readonly string[] ROOT = new string[]{string.Empty, string.Empty};
		public static readonly string[] SIMPLIFIED_CHINESE = new string[]{"zh", "CN"};
		public static readonly string[] TAIWAN = new string[]{"zh", "TW"};
		public static readonly string[] TRADITIONAL_CHINESE = new string[]{"zh", "TW"};
		public static readonly string[] UK = new string[]{"en", "GB"};
		public static readonly string[] US = new string[]{"en", "US"};
	}

	/// <summary>
	/// Inits the TTS.
	/// </summary>
	/// <param name="_Locale">Locale.</param>
	/// <param name="_resultCallBack">Result call back.</param>
	public void initTTS(string[] _Locale, System.Action<bool> _resultCallBack) { // Init Text To Speech
		// The locale must be a {language, country} pair as in JavaLocale. Anything else reports
		// false at once, on the caller's thread, and the native side is not called.
		if (_Locale.Length != 2) {
			Debug.LogError("initTTS _Locale must have 2 string");
			_resultCallBack(false);
			return;
		}

		OnInitTTS = _resultCallBack;
		AOSUnityActivity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
		{
			AOSPlugInObj.Call("InitTTS", _Locale[0], _Locale[1]);
		}));
	}
	/// <summary>
	/// Sets the rate TTS.
	/// </summary>
	/// <param name="_rate">Rate.</param>
	public void SetRateTTS(float _rate) {
		SettingTTS(_rate, 0f);
	}
	/// <summary>
	/// Sets the pitch TTS.
	/// </summary>
	/// <param name="_pitch">Pitch.</param>
	public void SetPitchTTS(float _pitch) {
		SettingTTS(0f, _pitch);
	}

	/// <summary>
	/// Settings the TTS.
	/// </summary>
	/// <param name="_rate">Rate.</param>
	/// <param name="_pitch">Pitch.</param>
	public void SettingTTS(float _rate, float _pitch) {
		AOSUnityActivity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
		{
			AOSPlugInObj.Call ("SettingTTS", _rate, _pitch);
		}));
	}

	/// <summary>
	/// Plaies the TTS.
	/// </summary>
	/// <param name="speakStr">Speak string.</param>
	public void PlayTTS(string speakStr) {
		// Null or empty text is ignored without calling the native side.
		if (string.IsNullOrEmpty(speakStr)) {
			return;
		}

		AOSUnityActivity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
		{
			AOSPlugInObj.Call("PlayTTS", speakStr);
		}));
	}


	/// <summary>
	/// Gets the web view plugin object.
	/// </summary>
	/// <value>The web view plugin object.</value>
	AndroidJavaObject WebViewPluginObj {
		// Any web view call creates the native object on first use, including the CanGo checks. It
		// is given this GameObject's name.
		get {
			if (_webview == null) {
				_webview = new AndroidJavaObject("com.TORREREN.GOSnativo.WebViewObj");
				_webview.Call("Init", this.gameObject.name);
			}
			return _webview;
		}
	}


	/// <summary>
	/// Shows the web view.
	/// </summary>
	/// <param name="webCallBack">Web call back.</param>
	/// <param name="_url">URL.</param>
	/// <param name="_marginLeft">Margin left.</param>
	/// <param name="_marginTop">Margin top.</param>
	/// <param name="_marginRight">Margin right.</param>
	/// <param name="_marginBottom">Margin bottom.</param>
	/// <param name="isTransparent">If set to <c>true</c> is transparent.</param>
	public void ShowWebView(Action<WebCallBackType, string> webCallBack, string _url, 
	                        int _marginLeft = 0, int _marginTop = 0, int _marginRight = 0, int _marginBottom = 0, bool isTransparent = false) {
		WebViewCallBack = webCallBack;

		// Transparency is sent only when it changes. nowTransparent starts false, so an opaque
		// first show sends nothing.
		if (nowTransparent != isTransparent) {
			SetWebViewTransparent(isTransparent);
		}
		
		// Loads first, then shows, then applies margins. Margins default to 0 on every side.
		LoadUrlWebView(_url);
		SetWebViewVisibility(true);
		SetWebViewMargins(_marginLeft, _marginTop, _marginRight, _marginBottom);
	}
	/// <summary>
	/// Shows the web view.
	/// </summary>
	/// <param name="_url">URL.</param>
	/// <param name="isTransparent">If set to <c>true</c> is transparent.</param>
	public void ShowWebView(string _url, bool isTransparent = false) {
		// This overload keeps the earlier callback and margins.
		if (nowTransparent != isTransparent) {
			SetWebViewTransparent(isTransparent);
		}
		
		LoadUrlWebView(_url);
		SetWebViewVisibility(true);
	}
	
	/// <summary>
	/// Sets the web view margins.
	/// </summary>
	/// <param name="left">Left.</param>
	/// <param name="top">Top.</param>
	/// <param name="right">Right.</param>
	/// <param name="bottom">Bottom.</param>
	public void SetWebViewMargins(int left, int top, int right, int bottom) {
		WebViewPluginObj.Call("SetMargins", left, top, right, bottom);
	}

	/// <summary>
	/// Sets the web view visibility.
	/// </summary>
	/// <param name="setVisibility">If set to <c>true</c> set visibility.</param>
	public void SetWebViewVisibility(bool setVisibility) {
		WebViewPluginObj.Call("SetVisibility", setVisibility);
		isWebViewVisible = setVisibility;
	}

	/// <summary>
	/// Sets the transparency with the web view.
	/// </summary>
	/// <param name="setTransparent">If set to <c>true</c> set transparent.</param>
	public void SetWebViewTransparent(bool setTransparent) {
		nowTransparent = setTransparent;
		WebViewPluginObj.Call("SetTransparent", setTransparent);
	}


	/// <summary>
	/// Loads the URL in web view.
	/// </summary>
	/// <param name="_url">URL.</param>
	public void LoadUrlWebView(string _url) {
		if (    _url.StartsWith("http://") ||
		    _url.StartsWith("https://") ||
		    _url.StartsWith("file://")) {
			WebViewPluginObj.Call("LoadURL", _url);
		}else{
			Debug.LogWarning("LoadUrlWebView _url none tag, add http://");
			WebViewPluginObj.Call("LoadURL", "http://"+_url);
		}
	}

	/// <summary>
	/// Evaluates the java script.
	/// </summary>
	/// <param name="js">Js.</param>
	public void EvaluateJSWebView(string js) {
		WebViewPluginObj.Call("LoadURL", "javascript:" + js);
	}

	/// <summary>
	/// check can go back
	/// </summary>
	/// <returns><c>true</c>, if go back was caned, <c>false</c> otherwise.</returns>
	public bool CanGoBackWebView() {
		return WebViewPluginObj.Get<bool>("canGoBack");
	}

	/// <summary>
	/// check can go forward
	/// </summary>
	/// <returns><c>true</c>, if go forward was caned, <c>false</c> otherwise.</returns>
	public bool CanGoForwardWebView() {
		return WebViewPluginObj.Get<bool>("canGoForward");
	}

	/// <summary>
	/// goback web view history.
	/// </summary>
	public void GoBackWebView() {
		WebViewPluginObj.Call("GoBack");
	}

	/// <summary>
	/// goforward web view history.
	/// </summary>
	public void GoForwardWebView() {
		WebViewPluginObj.Call("GoForward");
	}

	/// <summary>
	/// Sets the visible off web view.
	/// AddView 는 GONE 이나 Invisible 이나 모두 Hide 개념
	/// </summary>
	/// <param name="isCallBackClear">If set to <c>true</c> is call back clear.</param>
	public void HideWebView(bool isCallBackClear = false) {
		// The callback is kept by default, so a later ShowWebView without one still reports to it.
		// The native object is kept too.
		if (isCallBackClear) {
			WebViewCallBack = null;
		}

		LoadUrlWebView("about:blank");
		SetWebViewVisibility(false);
	}

	/// <summary>
	/// Destroies the web view.
	/// </summary>
	public void DestroyWebView() {
		// After this, the next web view call creates a fresh native object.
		if (_webview != null) {
			_webview.Call("Destroy");

			if (WebViewCallBack != null) {
				WebViewCallBack = null;
			}
			
			_webview = null;
		}
	}

	/// <summary>
	/// Enables the set GCM.
	/// </summary>
	/// <param name="_senderId">Sender identifier.</param>
	/// <param name="_callBack">Callback.</param>
	public void EnableSetGCM(string _senderId, Action<string> _callBack = null) {
		RegistGcmCallback = _callBack;
		AOSUnityActivity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
		{
			AOSPlugInObj.Call("SetGCM", _senderId);
		}));
	}

	/// <summary>
	/// Gets the gcm I.
	/// </summary>
	/// <param name="_getGcmId">Get gcm identifier.</param>
	public void GetGcmID(string _getGcmId) {
		// Receives the registration id from the native side. Without a registered callback it is
		// dropped.
		if (RegistGcmCallback != null) {
			RegistGcmCallback(_getGcmId);
		}
	}

	/// <summary>
	/// Googles the sign in.
	/// </summary>
	/// <param name="_webClientId">Web client identifier.</param>
	/// <param name="_callBack">Callback.</param>
	public void GoogleSignIn(string _webClientId, Action<Dictionary<string,object>> _callBack) {
		Result_GoogleSignIn = _callBack;
		AOSUnityActivity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
		{
			AOSPlugInObj.Call ("SighInGoogle", _webClientId);
		}));
	}

	/// <summary>
	/// Googles the sign out.
	/// </summary>
	/// <param name="_callBack">Callback.</param>
	public void GoogleSignOut(Action<bool> _callBack) {
		Result_GoogleSignOut = _callBack;
		AOSUnityActivity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
		{
			AOSPlugInObj.Call ("SignOutGoole");
		}));
	}
}
