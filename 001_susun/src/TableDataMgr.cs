/*
 * Holds game tables and small client-side lists for the app's lifetime as one persistent
 * component. On Awake it gathers, by reflection, the names of its non-public instance methods
 * containing "LoadInit", and Start's coroutine schedules each one through Invoke and later raises
 * isTableDataLoaded. Each LoadInit method reads one binary table, either from Resources through
 * LoadTableBinaryData or through AppUtilities.LoadBinaryData. For server-fed tables it passes the
 * decoded dictionary to a public SetData method, which can be called again later with fresh data
 * to rebuild the same fields. Lookup helpers then read those fields: localized text by key, and
 * level and progress from the experience thresholds.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Reflection;
using MiniJSON;

public class TableDataMgr : MonoBehaviour
{
	#region LocalizationTextContents
	/// <summary>
	/// Set true after LoadInit_LocalizationData runs even when the table failed to load, so it
	/// means loading was attempted, not that text is available.
	/// </summary>
	private bool	isLocalizationTextContentsLoaded_	= false;
	public Dictionary<string, string> tableData_LocalizationTextContents = new Dictionary<string, string>();

	private string localizationClassification_ = string.Empty;
	public bool IsLocalizationTextContentsLoaded { get { return isLocalizationTextContentsLoaded_; } }
	/// <summary>
	/// The getter resolves the language once: the cached value, else PlayerPrefs
	/// "localizationClassification", else "Indonesian", which is then written back. The setter
	/// changes only the cached value and writes nothing to PlayerPrefs; call ReloadLocalizationData
	/// afterwards to load the matching table.
	/// </summary>
	public string LocalizationClassification
	{
		get
		{
			if (localizationClassification_.Equals(string.Empty))
			{
				if(PlayerPrefs.HasKey("localizationClassification"))
				{
					localizationClassification_ = PlayerPrefs.GetString("localizationClassification");
				}
				else
				{
					localizationClassification_ = "Indonesian";
					PlayerPrefs.SetString("localizationClassification", localizationClassification_);
				}
			}

			return localizationClassification_;
		}

		set { localizationClassification_ = value; }
	}

	private void SaveInit_LocalizationData()
	{
		SaveLocalizationDataPart("English");
		SaveLocalizationDataPart("Indonesian");
	}

	/// <summary>
	/// Turns one language's JSON object into a string-to-string dictionary, with each value passed
	/// through ToString, and writes it under the same localization_text_table_&lt;language&gt; name
	/// that LoadInit_LocalizationData reads.
	/// </summary>
	private void SaveLocalizationDataPart(string _localizationClassification)
	{
		// Load Json from File.
		string jsonData = LoadFileToString(string.Format("localization_text_table_{0}", _localizationClassification));

		// Convert Json to Dictionary.
		if (string.Empty.Equals(jsonData))
		{
			GOSLog.LogError(string.Format("SaveLocalizationDataPart :: Empty jsonData from {0}", _localizationClassification));
			return;
		}

		Dictionary<string, object> tablejson = Json.Deserialize(jsonData) as Dictionary<string, object>;
		Dictionary<string, string> data_LocalizationTextContents = new Dictionary<string, string>();
		foreach (KeyValuePair<string, object> kvp in tablejson)
		{
			data_LocalizationTextContents.Add(kvp.Key, kvp.Value.ToString());
		}

		SaveTableBinaryFile(data_LocalizationTextContents, string.Format("localization_text_table_{0}", _localizationClassification));
	}

	private void LoadInit_LocalizationData()
	{
		// The table name follows the current language, e.g. "English" loads
		// TableData/localization_text_table_English. A missing asset, or one holding another type,
		// leaves the dictionary null.
		tableData_LocalizationTextContents = LoadTableBinaryData(string.Format("localization_text_table_{0}", LocalizationClassification)) as Dictionary<string, string>;
		if (tableData_LocalizationTextContents == null)
		{
			GOSLog.LogError("LoadInit_LocalizationData : tableData_LocalizationTextContents is Null.");
		}
		isLocalizationTextContentsLoaded_ = true;
	}

	public void ReloadLocalizationData()
	{
		// 로컬리제이션 파일을 변경시, 다시 불러오기 위한 함수.
		LoadInit_LocalizationData();
	}

	public bool ContainsLocalizationKey(string _LocalizationKey)
	{
		if (tableData_LocalizationTextContents == null)
		{
			GOSLog.LogError("ContainsLocalizationKey : tableData_LocalizationTextContents is Null.");
			return false;
		}

		return tableData_LocalizationTextContents.ContainsKey(_LocalizationKey);
	}

	/// <summary>
	/// Returns an empty string both when the table is null and when the key is missing, logging an
	/// error in each case.
	/// </summary>
	public string GetLocalizedText(string _LocalizationKey)
	{
		string outValue = string.Empty;
		if (tableData_LocalizationTextContents == null)
		{
			GOSLog.LogError("GetLocalizedText : tableData_LocalizationTextContents is Null.");
			return string.Empty;
		}

		if (tableData_LocalizationTextContents.TryGetValue(_LocalizationKey, out outValue) == false)
		{
			GOSLog.LogError(string.Format("GetLocalizedText : Can not found text by Localization Key -> {0}.", _LocalizationKey));
			return string.Empty;
		}

		return outValue;
	}

	/// <summary>
	/// Unlike GetLocalizedText, a miss returns the key itself, e.g. "btn_ok" with no entry comes
	/// back as "btn_ok". Null or empty keys are returned unchanged.
	/// </summary>
	public string GetLocalizedTextFromKey(string _key)
	{
		if (!string.IsNullOrEmpty (_key)) {
			if (tableData_LocalizationTextContents.ContainsKey (_key)) {
				return tableData_LocalizationTextContents [_key];
			}
		}

		return _key;
	}
	#endregion


	#region XP
	/// <summary>
	/// Ascending experience thresholds indexed by level. It is null until LoadInit_XPGameData runs,
	/// and every XP helper below reads it.
	/// </summary>
	public List<int> TableData_ExpList;

	/// <summary>
	/// A level below the list length returns the threshold at that index; at exactly the length,
	/// the entry before _lv is used. With [0,100,300], GetMaxExp(1) is 100 and GetMaxExp(3) is 300.
	/// </summary>
	public int GetMaxExp(int _lv)
	{
		if (_lv >= TableData_ExpList.Count)
			return TableData_ExpList[_lv - 1];
		else
			return TableData_ExpList[_lv];
	}

	/// <summary>
	/// Counts leading thresholds the experience reaches and stops at the first one it misses. With
	/// [0,100,300] and 150, the first two pass and 300 fails, giving level 2. This relies on the
	/// list being ascending.
	/// </summary>
	public int GetLevelFromExp(int _exp)
	{
		int retVal = 0;
		for (int i = 0, len = TableData_ExpList.Count; i < len; i++)
		{
			if (_exp >= TableData_ExpList[i])
				retVal++;
			else
				break;
		}

		return retVal;
	}

	// ( 경험치 - 지금 나이의 경험치 ) / ( 최대 나이의 경험치 - 지금 나이의 경험치 );
	public float GetExpRate(int _lv, int _exp)
	{
		// With [0,100,300], level 2 and 150 exp give (150-100)/(300-100) = 0.25. Exp at or below
		// the lower threshold gives 0, and two equal thresholds give 1 instead of a division by
		// zero.
		int curAgeExp = GetMaxExp(_lv - 1);

		int _exp_ = _exp - curAgeExp;
		if (_exp_ > 0)
		{
			int maxExp = GetMaxExp(_lv);
			int maxAgeExp = maxExp - curAgeExp;
			if (maxAgeExp == 0)
				return 1.0f;
			return (float)_exp_ / (float)maxAgeExp;
		}

		return 0.0f;
	}

	/// <summary>
	/// Compares whole levels before and after the gain, so a gain crossing several thresholds still
	/// yields a single true.
	/// </summary>
	public bool isLevelUp(int _oriExp, int _addExp)
	{
		return GetLevelFromExp(_oriExp + _addExp) > GetLevelFromExp(_oriExp);
	}

	/// <summary>
	/// Expects a JSON array of numbers; each element goes through int.Parse, so a non-integer entry
	/// throws before anything is saved.
	/// </summary>
	private void SaveInit_XPData()
	{
		GOSLog.Log("XP TableData Save");
		
		// Load Json from File.
		string jsonData = LoadFileToString("data_XP");
		
		// Convert Json to Dictionary.
		List<object> tablejson = Json.Deserialize(jsonData) as List<object>;
		List<int> data_ExpList = new List<int>();
		for (int i = 0, len = tablejson.Count; i < len; ++i)
		{
			data_ExpList.Add(int.Parse(tablejson[i].ToString()));
		}
		
		// Save
		SaveTableBinaryFile(data_ExpList, "data_XP");
	}
	
	private void LoadInit_XPGameData()
	{
		GOSLog.Log("XP TableData Load");

		TableData_ExpList = LoadTableBinaryData("data_XP") as List<int>;
	}
	#endregion

	// Singleton Instance
	private static TableDataMgr _instance = null;
	/// <summary>
	/// Returns whatever Awake last assigned. If nothing exists yet, it creates a GameObject and
	/// adds this component, whose Awake assigns _instance as well.
	/// </summary>
	public static TableDataMgr Instance
	{
		get
		{
			if (_instance == null)
			{
				GameObject gameObj = new GameObject("TableDataMgr");
				_instance = gameObj.AddComponent<TableDataMgr>();
			}
			return _instance;
		}
	}

	void Awake()
	{
		// Each Awake overwrites _instance, so the most recently awakened component becomes the
		// singleton.
		_instance = this;
		DontDestroyOnLoad(gameObject);

		GOSLog.Log("TableData Awake");
		isTableDataLoaded = false;

		// Only non-public instance methods declared on this class are scanned, and any whose name
		// contains "LoadInit" runs at startup. Renaming a method into or out of that pattern adds
		// it to or removes it from startup loading. The public LoadData_ShopItemInfo does not
		// match and runs only when called.
		MethodInfo[] mI_list = this.GetType().GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.NonPublic);
		for (int i = 0, _listLen = mI_list.Length; i < _listLen; ++i)
		{
			if (mI_list[i].Name.Contains("LoadInit"))
			{
				loadInitMethodLIst.Add(mI_list[i].Name);
			}
		}
	}

	private void SaveInit_InGameData()
	{
		GOSLog.Log("InGame TableData Save");
	}
	private void LoadInit_InGameData()
	{
		GOSLog.Log("InGame TableData Load");
	}

	private List<string> saveInitMethodLIst = new List<string>();
	[SerializeField]private List<string> loadInitMethodLIst = new List<string>();
	// Use this for initialization
	void Start()
	{
		GOSLog.Log("TableData Start");

		StartCoroutine(LoadTableData());
	}

	IEnumerator LoadTableData()
	{
		// Mobile platforms wait one frame; other platforms wait 0.1 s before scheduling the
		// loaders.
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			yield return null;
		}
		else
		{
			yield return new WaitForSeconds (0.1f);
		}

		for (int i = 0, _listLen = loadInitMethodLIst.Count; i < _listLen; ++i)
		{
			// Each loader is invoked by name after 0.01 s, in the order reflection returned the
			// names. That order is not defined, so no LoadInit method may depend on another having
			// run first.
			Invoke(loadInitMethodLIst[i], 0.01f);
		}

		// This 0.1 s wait outlasts the 0.01 s Invoke delay, so the loaders are due before the flag
		// turns true.
		yield return new WaitForSeconds (0.1f);
		isTableDataLoaded = true;
	}

	/// <summary>
	/// False from Awake until the coroutine's final wait ends.
	/// </summary>
	public bool isTableDataLoaded = false;

	void OnDestroy()
	{
		// Clearing the reference lets the next Instance access create a fresh object rather than
		// return a destroyed one.
		_instance = null;
	}

	#region Base OPML Setting, for TestVersion
	/// <summary>
	/// Per-platform version bounds, inspect flag and market string, stored under "AOS" and "IOS".
	/// </summary>
	[System.Serializable]
	public struct TestVersionData
	{
		public float minVer;
		public float maxVer;
		public bool isInspect;
		public string market;
	}

	public Dictionary<string, TestVersionData> TableData_TestVersion;

	/// <summary>
	/// Expects a JSON object with "AOS" and "IOS" sections, each holding MinVer, MaxVer, Inspect
	/// and MarketUrl. A missing key throws KeyNotFoundException and an unparsable number or bool
	/// throws FormatException, in either case before anything is saved.
	/// </summary>
	void SaveInit_Base()
	{
		string jsonData	= LoadFileToString("test_ver");

		GOSLog.Log("SaveInit_Base\n" + jsonData);
		Dictionary<string, object> tablejson = Json.Deserialize(jsonData) as Dictionary<string, object>;
		Dictionary<string, object> tub_aos	= tablejson["AOS"] as Dictionary<string, object>;
		Dictionary<string, object> tub_ios	= tablejson["IOS"] as Dictionary<string, object>;

		Dictionary<string, TestVersionData> data_TestVersion = new Dictionary<string, TestVersionData>();
		TestVersionData testVerData;
		testVerData			= new TestVersionData();
		testVerData.minVer	= float.Parse(tub_aos["MinVer"].ToString());
		testVerData.maxVer	= float.Parse(tub_aos["MaxVer"].ToString());
		testVerData.isInspect = bool.Parse(tub_aos["Inspect"].ToString());
		testVerData.market	= tub_aos["MarketUrl"].ToString();
		data_TestVersion.Add("AOS", testVerData);
		
		testVerData			= new TestVersionData();
		testVerData.minVer	= float.Parse(tub_ios["MinVer"].ToString());
		testVerData.maxVer	= float.Parse(tub_ios["MaxVer"].ToString());
		testVerData.isInspect = bool.Parse(tub_ios["Inspect"].ToString());
		testVerData.market	= tub_ios["MarketUrl"].ToString();
		data_TestVersion.Add("IOS", testVerData);
		
		// Save
		SaveTableBinaryFile(data_TestVersion, "test_ver");
	}

	void LoadInit_Base()
	{
		GOSLog.Log("Table Data Base Load");
		
		TableData_TestVersion = LoadTableBinaryData("test_ver") as Dictionary<string, TestVersionData>;

		if (TableData_TestVersion != null)
		{
			// Indexing "AOS" here throws if the loaded table lacks that key.
			GOSLog.Log("LoadInit_Base\n" + TableData_TestVersion["AOS"].minVer);
		}
	}
	#endregion

	#region RatesHands
	/// <summary>
	/// Holds "Version" together with every hand whose Position is Special, so no special hand can
	/// be named "Version" without a duplicate-key exception.
	/// </summary>
	public Dictionary<string, int> TableData_SpecialHandRate = new Dictionary<string, int>();
	/// <summary>
	/// Three dictionaries by position, each mapping hand name to points: index 0 Front, 1 Middle, 2
	/// Back.
	/// </summary>
	public List<Dictionary<string, int>> TableData_BonusHandRate = new List<Dictionary<string, int>>();

	void LoadInit_HandsRate()
	{
		Dictionary<string, object> data_SolidHandsRate = AppUtilities.LoadBinaryData ("hands_info", true) as Dictionary<string, object>;

		SetDataHandsRate(data_SolidHandsRate);
	}

	/// <summary>
	/// With data, both tables are cleared and rebuilt from curVer and the Point list. Entries with
	/// any other Position are skipped, and a repeated Name within one position makes Dictionary.Add
	/// throw. With null, only a Version of 0 is added to the existing table.
	/// </summary>
	public void SetDataHandsRate(Dictionary<string, object> _setData)
	{
		if (_setData == null)
			TableData_SpecialHandRate.Add("Version", 0);
		else
		{
			TableData_SpecialHandRate.Clear();
			TableData_BonusHandRate.Clear();

			TableData_SpecialHandRate.Add ("Version", int.Parse(_setData ["curVer"].ToString ()));
			TableData_BonusHandRate.Add(new Dictionary<string, int> ());
			TableData_BonusHandRate.Add(new Dictionary<string, int> ());
			TableData_BonusHandRate.Add(new Dictionary<string, int> ());

			List<object> setData = _setData ["Point"] as List<object>;
			for(int i = 0, _listLen = setData.Count; i < _listLen; ++i)
			{
				Dictionary<string, object> posInfo = setData[i] as Dictionary<string, object>;

				if (posInfo ["Position"].ToString ().Equals ("Special"))
				{
					TableData_SpecialHandRate.Add (posInfo ["Name"].ToString (), int.Parse(posInfo ["Point"].ToString ()));
				}
				else if (posInfo ["Position"].ToString ().Equals ("Middle"))
				{
					TableData_BonusHandRate [1].Add (posInfo ["Name"].ToString (), int.Parse(posInfo ["Point"].ToString ()));
				}
				else if (posInfo ["Position"].ToString ().Equals ("Back"))
				{
					TableData_BonusHandRate [2].Add (posInfo ["Name"].ToString (), int.Parse(posInfo ["Point"].ToString ()));
				}
				else if (posInfo ["Position"].ToString ().Equals ("Front"))
				{
					TableData_BonusHandRate [0].Add (posInfo ["Name"].ToString (), int.Parse(posInfo ["Point"].ToString ()));
				}
			}
		}
	}
	#endregion

	#region ChanelInfo
	public List<AppStructs.ChannelInfo> TableData_ChannelInfo = new List<AppStructs.ChannelInfo>();
	public int Version_ChanelInfo;

	void LoadInit_ChanelInfo()
	{
		Dictionary<string, object> data_ChanelInfo = AppUtilities.LoadBinaryData ("chanel_info", true) as Dictionary<string, object>;
		
		SetDataChannelInfo(data_ChanelInfo);
	}

	public void SetDataChannelInfo(Dictionary<string, object> _setData)
	{
		// Null input leaves the previous channels and version untouched; otherwise the list is
		// rebuilt in the order of the Channel array.
		if (_setData != null)
		{
			TableData_ChannelInfo.Clear ();
			Version_ChanelInfo = int.Parse(_setData ["curVer"].ToString ());
			List<object> setData = _setData ["Channel"] as List<object>;
			for (int i = 0, _listLen = setData.Count; i < _listLen; ++i)
			{
				Dictionary<string, object> channelInfo = setData [i] as Dictionary<string, object>;

				//호환성 임시
				bool _autoRefill = false;
				// autoRefill is optional per channel and defaults to false when absent.
				if (channelInfo.ContainsKey ("autoRefill")) {
					_autoRefill = AppUtilities.ConvertStringToBool (channelInfo ["autoRefill"].ToString ());
				}

				// fee is scaled by 0.001 before being stored, e.g. a stored 50 becomes 0.05.
				TableData_ChannelInfo.Add (
					new AppStructs.ChannelInfo (int.Parse (channelInfo ["seq"].ToString ()),
						channelInfo ["name"].ToString (),
						long.Parse (channelInfo ["tableMoney"].ToString ()),
						long.Parse(channelInfo ["minMoney"].ToString ()),
						long.Parse(channelInfo ["maxMoney"].ToString ()),
						float.Parse (channelInfo ["fee"].ToString ()) * 0.001f,
						_autoRefill				
					));
			}
		}
	}

	#endregion

	#region ProductInfo, GiftCnt 적힌 파일 수동으로 카운팅 가능하고, 통합되었음
	public Dictionary<string, AppStructs.ProductInfo> TableData_ProductInfo = new Dictionary<string, AppStructs.ProductInfo>();
	public int Version_ProductInfo;

	void LoadInit_ProductInfo()
	{
		Dictionary<string, object> data_ProductInfo = AppUtilities.LoadBinaryData ("product_info", true) as Dictionary<string, object>;
		
		SetDataProductInfo(data_ProductInfo);
	}

	/// <summary>
	/// Rebuilds the product map keyed by each key of the Products object. Null input keeps the
	/// previous map and version.
	/// </summary>
	public void SetDataProductInfo(Dictionary<string, object> _setData)
	{
		if (_setData != null)
		{
			TableData_ProductInfo.Clear ();
			Version_ProductInfo = int.Parse (_setData ["curVer"].ToString ());
			Dictionary<string, object> setData = _setData ["Products"] as Dictionary<string, object>;

			string[] keys = new string[setData.Count];
			setData.Keys.CopyTo(keys, 0);

			for (int j = 0, _itemCnt = keys.Length; j < _itemCnt; ++j)
			{
				Dictionary<string, object> ProductInfo = setData [keys [j]] as Dictionary<string, object>;
				TableData_ProductInfo.Add (keys[j], new AppStructs.ProductInfo (int.Parse (ProductInfo ["div"].ToString ()),
					int.Parse (ProductInfo ["sType"].ToString ()),
					long.Parse (ProductInfo ["GiftCnt"].ToString ()),
					ProductInfo ["imgUrl"].ToString (),
					ProductInfo ["post"].ToString (),
					int.Parse (ProductInfo ["delDay"].ToString ())			
				));
			}
		}
	}
	#endregion

	#region ShopInfo
	public List<AppStructs.ShopItemInfo> TableData_ShopItemInfo = new List<AppStructs.ShopItemInfo> ();
	public List<string> TotalRegistShopItemIds = new List<string> ();
	public int Version_ShopItemInfo;
	
	/// <summary>
	/// Reads only curVer from the stored shop table, or 0 when it is absent. The items themselves
	/// load only through LoadData_ShopItemInfo.
	/// </summary>
	void LoadInit_ShopItemInfoVersion()
	{
		Dictionary<string, object> data_ShopInfo = AppUtilities.LoadBinaryData ("shopitem_info", true) as Dictionary<string, object>;
		
		if (data_ShopInfo != null) {
			Version_ShopItemInfo = int.Parse (data_ShopInfo ["curVer"].ToString ());
		} else {
			Version_ShopItemInfo = 0;
		}
	}

	public void LoadData_ShopItemInfo()
	{
		Dictionary<string, object> data_ShopInfo = AppUtilities.LoadBinaryData ("shopitem_info", true) as Dictionary<string, object>;
		SetDataShopItemInfo(data_ShopInfo);
	}

	/// <summary>
	/// Also clears the advertisement and recommend lists, so all four shop collections are rebuilt
	/// together by this one call.
	/// </summary>
	public void SetDataShopItemInfo(Dictionary<string, object> _setData)
	{
		if (_setData != null)
		{
			TableData_ShopItemInfo.Clear ();
			TotalRegistShopItemIds.Clear();
			TableData_AdvertisementItem.Clear ();
			TableData_RecommandItem.Clear ();
			Version_ShopItemInfo = int.Parse (_setData ["curVer"].ToString ());
			List<object> setData = _setData ["ShopItems"] as List<object>;

			for (int i = 0, _listLen = setData.Count; i < _listLen; ++i)
			{
				Dictionary<string, object> shopItemInfo = setData [i] as Dictionary<string, object>;
				// div 6 only sets VideoRewardGold, and div 8 sets RecommendVideoRewardGold and
				// joins the advertisement list. Neither registers its Products id, while div 7 and
				// every other div do. If no div 6 item arrives, VideoRewardGold keeps its previous
				// value.
				if (int.Parse(shopItemInfo ["div"].ToString ()) == 6) {
					VideoRewardGold = long.Parse (shopItemInfo ["realGiftCnt"].ToString ());
				} else if (int.Parse(shopItemInfo ["div"].ToString ()) == 8)
				{
					RecommendVideoRewardGold = long.Parse (shopItemInfo ["realGiftCnt"].ToString ());
					TableData_AdvertisementItem.Add (new AppStructs.ShopItemInfo (
						int.Parse (shopItemInfo ["div"].ToString ()),
						shopItemInfo ["channel"].ToString (),
						int.Parse (shopItemInfo ["icon"].ToString ()),
						int.Parse (shopItemInfo ["sType"].ToString ()),
						int.Parse (shopItemInfo ["sPercent"].ToString ()),
						long.Parse (shopItemInfo ["realGiftCnt"].ToString ()),
						long.Parse (shopItemInfo ["oriGiftCnt"].ToString ()),
						shopItemInfo ["buyCash"].ToString (),
						DateTime.Parse (shopItemInfo ["startDate"].ToString ()),
						DateTime.Parse (shopItemInfo ["endDate"].ToString ()),
						shopItemInfo ["Products"].ToString (),
						int.Parse (shopItemInfo ["ord"].ToString ())
					));
				}
				else if (int.Parse(shopItemInfo ["div"].ToString ()) == 7)
				{
					TableData_RecommandItem.Add (new AppStructs.ShopItemInfo (
						int.Parse (shopItemInfo ["div"].ToString ()),
						shopItemInfo ["channel"].ToString (),
						int.Parse (shopItemInfo ["icon"].ToString ()),
						int.Parse (shopItemInfo ["sType"].ToString ()),
						int.Parse (shopItemInfo ["sPercent"].ToString ()),
						long.Parse (shopItemInfo ["realGiftCnt"].ToString ()),
						long.Parse (shopItemInfo ["oriGiftCnt"].ToString ()),
						shopItemInfo ["buyCash"].ToString (),
						DateTime.Parse (shopItemInfo ["startDate"].ToString ()),
						DateTime.Parse (shopItemInfo ["endDate"].ToString ()),
						shopItemInfo ["Products"].ToString (),
						int.Parse (shopItemInfo ["ord"].ToString ())
					));
					TotalRegistShopItemIds.Add (shopItemInfo ["Products"].ToString ());
				}
				else {
					TotalRegistShopItemIds.Add (shopItemInfo ["Products"].ToString ());
				}
				// Every item, whatever its div, is also added to the full shop list.
				TableData_ShopItemInfo.Add (
					new AppStructs.ShopItemInfo (
						int.Parse (shopItemInfo ["div"].ToString ()),
						shopItemInfo ["channel"].ToString (),
						int.Parse (shopItemInfo ["icon"].ToString ()),
						int.Parse (shopItemInfo ["sType"].ToString ()),
						int.Parse (shopItemInfo ["sPercent"].ToString ()),
						long.Parse (shopItemInfo ["realGiftCnt"].ToString ()),
						long.Parse (shopItemInfo ["oriGiftCnt"].ToString ()),
						shopItemInfo ["buyCash"].ToString (),
						DateTime.Parse (shopItemInfo ["startDate"].ToString ()),
						DateTime.Parse (shopItemInfo ["endDate"].ToString ()),
						shopItemInfo ["Products"].ToString (),
						int.Parse (shopItemInfo ["ord"].ToString ())
					)
				);
			}
		}
	}
	#endregion

	#region AdInfo
	public List<AppStructs.ShopItemInfo> TableData_AdvertisementItem = new List<AppStructs.ShopItemInfo>();
	public long VideoRewardGold;
	public long RecommendVideoRewardGold;
	#endregion
	#region RecommandInfo
	public List<AppStructs.ShopItemInfo> TableData_RecommandItem = new List<AppStructs.ShopItemInfo>();
	#endregion
	#region InviteGiftInfo
	public List<AppStructs.InviteGiftInfo> TableData_InviteGiftInfo = new List<AppStructs.InviteGiftInfo> ();
	public int Version_InviteGiftInfo;

	void LoadInit_InviteGiftInfo()
	{
		Dictionary<string, object> data_InviteGiftInfo = AppUtilities.LoadBinaryData ("invitegift_info", true) as Dictionary<string, object>;
		
		SetDataInviteGiftInfo(data_InviteGiftInfo);
	}

	public void SetDataInviteGiftInfo(Dictionary<string, object> _setData)
	{
		// Null input keeps the previous gift list and version.
		if (_setData != null)
		{
			TableData_InviteGiftInfo.Clear ();
			Version_InviteGiftInfo = int.Parse (_setData ["curVer"].ToString ());
			List<object> setData = _setData ["Gift"] as List<object>;
			for (int i = 0, _listLen = setData.Count; i < _listLen; ++i)
			{
				Dictionary<string, object> inviteGiftInfo = setData [i] as Dictionary<string, object>;
				TableData_InviteGiftInfo.Add (new AppStructs.InviteGiftInfo (int.Parse (inviteGiftInfo ["Cnt"].ToString ()),
					inviteGiftInfo ["product"].ToString (),
					inviteGiftInfo ["addProduct"].ToString ()
				));
			}
		}
	}
	#endregion
	#region InvitedList
	/// <summary>
	/// Null until LoadInit_InvitedList runs; if no stored file exists, it becomes an empty list.
	/// </summary>
	public List<string> Data_InvitedList;

	void LoadInit_InvitedList()
	{
		Data_InvitedList = AppUtilities.LoadBinaryData ("invitedList", true) as List<string>;

		if (Data_InvitedList == null) {
			Data_InvitedList = new List<string> ();
		}
	}

	public void ClearData_InvitedList()
	{
		// Deletes the stored file as well as clearing memory, so the list stays empty after a
		// restart.
		AppUtilities.DeleteBinaryFile ("invitedList", true);
		Data_InvitedList.Clear ();
	}
	#endregion
	#region PostReadNoticeList
	/// <summary>
	/// Starts empty and is replaced only when a stored list is found.
	/// </summary>
	public List<string> Data_PostReadNoticeList = new List<string> ();
	
	void LoadInit_PostReadNoticeList()
	{
		List<string> _data = AppUtilities.LoadBinaryData ("PostReadNoticeList", true) as List<string>;
		
		if (_data != null) {
			Data_PostReadNoticeList = _data;
		}
	}
	
	public void AddPostReadNoticeList(string _msgId)
	{
		// Each call rewrites the whole list to storage. Ids are not checked, so the same id added
		// twice is stored twice.
		Data_PostReadNoticeList.Add (_msgId);
		AppUtilities.SaveBinaryFile (Data_PostReadNoticeList, "PostReadNoticeList", true);
	}
	#endregion
	#region EventPopupNoViewList
	/// <summary>
	/// Null until LoadInit_EventPopupNoViewList runs; if no stored file exists, it becomes an empty
	/// list.
	/// </summary>
	public List<int> Data_EventPopupNoViewList;
	void LoadInit_EventPopupNoViewList()
	{
		Data_EventPopupNoViewList = AppUtilities.LoadBinaryData ("eventNoViewList", true) as List<int>;
		
		if (Data_EventPopupNoViewList == null) {
			Data_EventPopupNoViewList = new List<int> ();
		}
	}
	
	public void ClearEventPopupNoViewList()
	{
		// Resets all three pieces of state together: the stored file, the in-memory list and the
		// EvPopDate key.
		AppUtilities.DeleteBinaryFile ("eventNoViewList", true);
		Data_EventPopupNoViewList.Clear ();
		PlayerPrefs.DeleteKey ("EvPopDate");
	}
	
	public void AddData_EventPopupNoView(int _seq)
	{
		Data_EventPopupNoViewList.Add (_seq);
		AppUtilities.SaveBinaryFile (Data_EventPopupNoViewList, "eventNoViewList", true);
		// Stamps EvPopDate with the current server time as text each time an entry is added.
		PlayerPrefs.SetString ("EvPopDate", ServerConnectMgr.Instance.NowServerTime.ToString ());
	}
	#endregion


	#region LuckyBonusInfo
	public AppStructs.LuckyBonusInfo Data_LuckyBonusInfo;

	#endregion

	#region TopRankingInformation
	public AppStructs.RankingInfo TableData_TopRankingInformation;
	#endregion
	#region HottimeInformation
	public List<AppStructs.HotTimeData> TableData_HottimeInformation = new List<AppStructs.HotTimeData>();

	public void SetDataHottimeInfo(List<object> _setData)
	{
		// Null leaves the previous hot-time data and UiRootMgr's decision data untouched; both are
		// cleared only when new data arrives.
		if (_setData == null) {
			return;
		} else {
			UiRootMgr.Instance.ClearHottimeDesicionData ();

			TableData_HottimeInformation.Clear ();
			for (int i = 0; i < _setData.Count; i++) {
				Dictionary<string, object> hottimeData = _setData[i] as Dictionary<string, object>;
				int _groupId = 0;
				// An entry without group_id is assigned the user's own group id.
				if (hottimeData.ContainsKey ("group_id")) {
					_groupId = int.Parse (hottimeData ["group_id"].ToString ());
				} else {
					_groupId = ServerConnectMgr.Instance.UserGameInfo.groupId;
				}
				AppStructs.HotTimeData _tempForm = new AppStructs.HotTimeData (_groupId,
					DateTime.Parse (hottimeData ["startDate"].ToString ()),
					DateTime.Parse (hottimeData ["endDate"].ToString ()),
					int.Parse (hottimeData ["rewardPlay"].ToString ()));

				TableData_HottimeInformation.Add (_tempForm);
			}
		}
	}
	#endregion

	#region TopRankingInformation

	public void SetDataTopRankingInfo(Dictionary<string, object> _setData)
	{
		// Null keeps the previous ranking; otherwise the whole struct is replaced from the given
		// fields.
		if (_setData == null) {
			return;
		} else {

			TableData_TopRankingInformation = new AppStructs.RankingInfo (
				_setData ["gsn"].ToString (),
				_setData ["nickname"].ToString (),
				_setData ["profileUrl"].ToString (),
				int.Parse (_setData ["memberType"].ToString ()),
				int.Parse(_setData["channel"].ToString()),
				long.Parse (_setData ["money"].ToString ())
			);
		}
	}

	#endregion



	// load local
	//filename에 확장자명은 제거합니다.
	public object LoadTableBinaryData(string _path)
	{
		// Reads Resources/TableData/<name> as a TextAsset and deserializes its bytes with
		// BinaryFormatter, e.g. "data_XP" loads TableData/data_XP. Returns null and logs an error
		// when the asset does not exist.
		object _data = null;
		
		string filePath = string.Format("TableData/{0}", _path);
		
		TextAsset textAsset = Resources.Load(filePath) as TextAsset;
		
		if (textAsset != null)
		{
			byte[] bytes = textAsset.bytes;
			MemoryStream ms = new MemoryStream (bytes);
			BinaryFormatter formatter = new BinaryFormatter();
			_data = formatter.Deserialize(ms);
		}
		else
		{
			GOSLog.LogError(string.Format("LoadTableBinaryData Err : {0} not exist.", filePath));
		}
		
		return _data;
	}

	public void SaveTableBinaryFile(object _dataObj, string _saveName)
	{
		// Writes to persistentDataPath/<name>.bytes, a different location from the Resources
		// folder that LoadTableBinaryData reads.
		string savePath = string.Format("{0}/{1}.bytes", Application.persistentDataPath, _saveName);
		AppUtilities.SaveBinaryFile(_dataObj, savePath, false);
	}

	public string LoadFileToString(string _fileName)
	{
		string currentLoadFile = string.Empty;

		return currentLoadFile;
	}
}
