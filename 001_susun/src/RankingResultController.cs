/*
 * Fills a results popup only after one server request. SetActiveRootPan(true) sets the
 * remote-close lock, InitInfoRankingResultData picks two channel seqs to show, and
 * ChannelRankingData posts them to "new_rank_channel". UserRankingResultCheck turns the reply into
 * rankChannelList, sorted by seq. Then UpdateRankingResultUI draws both channel slots, the winner
 * block and the medal strip, and lifts the lock. The winner block reads
 * TableData_TopRankingInformation, which RankingboardController fills when its total tab loads.
 * Avatars arrive through callbacks that drop replies for a gsn no longer shown.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Shows yesterday's overall winner, two channels picked from the player's chips with their stakes
/// and leaders, and a medal strip of the channels the player has ranked in. The data is requested
/// first, and the response activates the object, which lets OnEnable build the UI.
/// </summary>
public class RankingResultController : RootPanUi
{
	/// <summary>
	/// Indexed by channel seq minus one, so seq 1 uses element 0 and the array must reach the
	/// highest seq shown.
	/// </summary>
	[SerializeField]
	private Sprite[] rankEmblem;

	// date
	[SerializeField]
	private Text mainPopupDate;

	// left
	[SerializeField]
	private GameObject[] tierLeftObj;
	[SerializeField]
	private Text[] tierLeftText;

	// right
	[SerializeField]
	private GameObject[] tierRightObj;
	[SerializeField]
	private Text[] tierRightText;

	// channel info ui
	[SerializeField]
	private Text[] channelBetGold;
	/// <summary>
	/// These slot arrays are indexed 0 for the left, lower-seq channel and 1 for the right, so each
	/// needs at least two entries.
	/// </summary>
	[SerializeField]
	private Image[] channelEmblem;
	[SerializeField]
	private ImgNumFont_Mgr[] channelImgBetMoney;

	// avatar
	[SerializeField]
	private RankingResultAvatarItem[] channelAvatar;

	// winner channer ranking ui
	[SerializeField]
	private Text winnerChannel;
	[SerializeField]
	private Text winnerGold;
	[SerializeField]
	private Text winnerNickname;
	[SerializeField]
	private Image winnerAvatar;

	// player Ranking info
	[SerializeField]
	private Text myGetRankingCnt;

	/// <summary>
	/// Enabled over a slot whose channel the player's chips do not fit.
	/// </summary>
	[SerializeField]
	private Image[] channelDisable;

	// not enter ui
	[SerializeField]
	private GameObject[] enterBtnObj;

	// arrowObj
	[SerializeField]
	private GameObject arrowRightObj;
	[SerializeField]
	private GameObject arrowLeftObj;

	/// <summary>
	/// Template cloned by SetMedalItemInfo, once for each channel key; the clones are kept in
	/// channelInfoList.
	/// </summary>
	[SerializeField]
	private ProfileMedalItem medalItem;

	[SerializeField]
	private RectTransform medalItemParent;

	// my ranking ScrollRect
	[SerializeField]
	private ScrollRect ScrollRect;

	/// <summary>
	/// Holds at most two entries, sorted ascending by seq; the server reply fills it, and the UI
	/// build and the enter buttons read it.
	/// </summary>
	private List<ChannelRank> rankChannelList = new List<ChannelRank>();
	/// <summary>
	/// Medal clones keyed by channel seq, with key 0 for the leading item; they are reused across
	/// openings, so each is created and placed once.
	/// </summary>
	private Dictionary<int, ProfileMedalItem> channelInfoList = new Dictionary<int, ProfileMedalItem>();

	private bool isWinnerRank = false;
	private string rankGsn = string.Empty;

	private void OnEnable ()
	{
		// Disable Loading
		UiRootMgr.Instance.SetVisibleSceneLoading(false);

		UpdateRankingResultUI();
	}
	
	/// <summary>
	/// Opening does not call the base method: the panel only shows once the server reply activates
	/// the object. Closing goes through the base method.
	/// </summary>
	public override void SetActiveRootPan(bool isActive)
	{
		if (isActive)
		{
			// Stays true until UpdateRankingResultUI finishes, which covers the wait for the
			// server reply.
			LockReomteClose = true;
			InitInfoRankingResultData();
		}
		else
		{
			base.SetActiveRootPan(isActive);
		}
	}

	/// <summary>
	/// Finds the table row with this seq and checks minMoney &lt;= chips &lt;= maxMoney, both ends
	/// inclusive. For example, with limits 1000 and 5000, chips of 5000 pass and 5001 fail. A seq
	/// missing from the table returns false.
	/// </summary>
	private bool isEnterChannel(int _channel)
	{
		List<AppStructs.ChannelInfo> channel = TableDataMgr.Instance.TableData_ChannelInfo;
		AppStructs.UserInfo userInfo = ServerConnectMgr.Instance.UserGameInfo;

		for (int cnt = 0, max = channel.Count; cnt < max; cnt++)
		{
			if (_channel == channel[cnt].seq)
			{
				if (channel[cnt].minMoney <= userInfo.chips && userInfo.chips <= channel[cnt].maxMoney)
				{

					return true;
				}
			}

		}

		return false;
	}

	private void InitInfoRankingResultData()
	{
		ServerConnectMgr.Instance.isRankingPopup = false;
		List<AppStructs.ChannelInfo> channel = TableDataMgr.Instance.TableData_ChannelInfo;
		AppStructs.UserInfo userInfo = ServerConnectMgr.Instance.UserGameInfo;
		List<int> channelSet = new List<int>();

		// Walks the table from its last row back, so the two highest-placed channels the player
		// can enter are picked in descending order; the sort in the reply handler later puts them
		// in ascending seq.
		for (int cnt = channel.Count - 1; cnt >= 0; cnt--)
		{
			if (isEnterChannel(channel[cnt].seq))
			{
				channelSet.Add(channel[cnt].seq);
			}
			if(channelSet.Count == 2)
					break;
		}

		// Pads to two channels. A lone seq 1 gets table entry 1, a lone second-to-last entry gets
		// the last entry, and any other gets the second-to-last entry, so the table needs at least two rows.
		if(channelSet.Count == 1)
		{
			// For example, with seqs 1 to 5 in table order and chips that fit only channel 3, the
			// list becomes 3 and then 4, the second-to-last row.
			if(channelSet[0] == 1)
				channelSet.Add(channel[1].seq);
			else if(channelSet[0] == channel[TableDataMgr.Instance.TableData_ChannelInfo.Count-2].seq)
				channelSet.Add(channel[TableDataMgr.Instance.TableData_ChannelInfo.Count-1].seq);
			else
				channelSet.Add(channel[TableDataMgr.Instance.TableData_ChannelInfo.Count-2].seq);
		}
		else if (channelSet.Count == 0)
		{
			// With no channel the player can enter, the first two table rows are used.
			channelSet.Add(channel[0].seq);
			channelSet.Add(channel[1].seq);
		}

		ChannelRankingData(channelSet);
	}

	/// <summary>
	/// Joins the seqs with commas and no spaces, so [5, 4] gives "5,4" and an empty list sends an
	/// empty string. The reply goes to UserRankingResultCheck.
	/// </summary>
	public void ChannelRankingData(List<int> _channelList)
	{
		Dictionary<string, object> parameterDic = new Dictionary<string, object>();
		string channelStr = string.Empty;
		for (int cnt = 0; cnt < _channelList.Count; cnt++)
		{
			channelStr += _channelList[cnt];
			if (cnt < _channelList.Count - 1)
			{
				channelStr += ",";
			}
		}
		parameterDic.Add("channel", channelStr);
		ServerConnectMgr.Instance.RequestApiKLP("new_rank_channel", parameterDic, UserRankingResultCheck);
	}

	private void UserRankingResultCheck(Dictionary<string, object> _reponseData)
	{
		// Each item in data.rank must carry channel and gsn, and also nickname, profileUrl and
		// memberType unless gsn is "none". A missing key throws from the dictionary indexer, and
		// non-numeric text throws from int.Parse.
		Dictionary<string, object> data = _reponseData["data"] as Dictionary<string, object>;

		rankChannelList.Clear();
		List<object> rankList = data["rank"] as List<object>;
		for (int cnt = 0; cnt < rankList.Count; cnt++)
		{
			Dictionary<string, object> rankData = rankList[cnt] as Dictionary<string, object>;
			int channelSeq = int.Parse(rankData["channel"].ToString());

			ChannelRank channelRank = new ChannelRank();
			AppStructs.ChannelInfo channelInfo = new AppStructs.ChannelInfo();
			// When no table row matches, channelInfo stays the freshly constructed value, and the
			// emblem lookup and minimum-stake text later read from it.
			for (int i = 0; i < TableDataMgr.Instance.TableData_ChannelInfo.Count; i++)
			{
				if (channelSeq == TableDataMgr.Instance.TableData_ChannelInfo[i].seq)
				{
					channelInfo = TableDataMgr.Instance.TableData_ChannelInfo[i];
					break;
				}
			}
			channelRank.channel = channelInfo;

			// "none" means the channel has no leader. It is stored as "0", the marker
			// UpdateRankingResultUI checks before loading an avatar, and the other leader fields
			// stay unset.
			if (rankData["gsn"].ToString().Equals("none"))
			{
				channelRank.gsn = "0";
			}
			else
			{
				channelRank.gsn = rankData["gsn"].ToString();
				channelRank.nick = rankData["nickname"].ToString();
				channelRank.picUrl = rankData["profileUrl"].ToString();
				channelRank.memberType = int.Parse(rankData["memberType"].ToString());
			}

			rankChannelList.Add(channelRank);

			// only two channels are shown
			if (cnt == 1)
				break;
		}

		for (int cnt = 0; cnt < rankChannelList.Count; cnt++)
		{
			Debug.Log("rankChannel : " + rankChannelList[cnt].channel.seq);
		}

		// Ascending seq puts the lower channel at index 0, the left slot, which is also the slot
		// the btn_enterPrev button enters.
		rankChannelList.Sort(CompareChannelSeq);

		for (int cnt = 0; cnt < rankChannelList.Count; cnt++)
		{
			Debug.Log("rankChannel : " + rankChannelList[cnt].channel.seq);
		}

		// Activation runs OnEnable, which draws from rankChannelList, so the list must be filled
		// before this line.
		gameObject.SetActive(true);
	}

	/// <summary>
	/// Draws everything from rankChannelList, UserGameInfo and the channel table, then releases the
	/// close lock that SetActiveRootPan set.
	/// </summary>
	private void UpdateRankingResultUI()
	{
		RankingDateUpdate();

		WinnerRankUI();

		for (int cnt = 0; cnt < rankChannelList.Count; cnt++)
		{
			GameObject[] objs = tierLeftObj;
			Text[] txts = tierLeftText;
			// Index 0 fills the left tier widgets, and any later index fills the right ones.
			if (cnt != 0)
			{
				objs = tierRightObj;
				txts = tierRightText;
			}
			SetChannelItem(rankChannelList[cnt].channel, objs, txts);
			
			channelBetGold[cnt].text = "MIN " + AppUtilities.GetDisplayChip(rankChannelList[cnt].channel.minMoney);
			channelImgBetMoney[cnt].SetStringImage(AppUtilities.GetDisplayChip(rankChannelList[cnt].channel.tableMoney, true));
			// The emblem comes from seq minus one, so seq 3 shows rankEmblem[2].
			channelEmblem[cnt].sprite = rankEmblem[rankChannelList[cnt].channel.seq - 1];

			// "0" marks a channel with no leader, so its avatar is left as it was.
			if (!rankChannelList[cnt].gsn.Equals("0"))
			{
				// set UserInfo 
				channelAvatar[cnt].SetAvatarImage(rankChannelList[cnt].gsn, rankChannelList[cnt].picUrl);
			}
			
			// A channel the chips no longer fit keeps its slot but loses the enter button and gets
			// the disable overlay.
			if(isEnterChannel(rankChannelList[cnt].channel.seq) == false)
				{
					enterBtnObj[cnt].SetActive(false);
					channelDisable[cnt].enabled = true;
				}
			
		}

		// update info 
		//global ranking count
		myGetRankingCnt.text = ServerConnectMgr.Instance.UserGameInfo.rankerChannelList.Count.ToString();
		// 현채널 

		int curChannel = -1;

		// itemsize
		int itemSize = 62;

		// ─ 정렬 
		medalItemParent.sizeDelta = new Vector2(itemSize * (TableDataMgr.Instance.TableData_ChannelInfo.Count+1), 0);
		// The strip has one slot per channel plus a leading slot, so five channels give 62 * 6 =
		// 372 wide. Its position goes back to zero on each build, and UpdateArrowMake reads that
		// position.
		medalItemParent.anchoredPosition = Vector2.zero;

		// set pirmary rear item info
		SetMedalItemInfo(itemSize - (itemSize/2), 0);

		// Places each channel at 62 * (count - seq + 2) - 31, so higher seqs sit further left.
		// With five channels, seq 1 lands at 341 and seq 5 at 93, while the leading key 0 sits at
		// 31.
		for (int i=0;i<TableDataMgr.Instance.TableData_ChannelInfo.Count; i++)
		{ 
			AppStructs.ChannelInfo channel = TableDataMgr.Instance.TableData_ChannelInfo[i];
			// After this loop, curChannel is 0 if rankerChannelList holds a 0, otherwise its last
			// entry; it stays -1 when the list is empty.
			for (int j=0;j< ServerConnectMgr.Instance.UserGameInfo.rankerChannelList.Count; j++)
			{
				int rankIndex=ServerConnectMgr.Instance.UserGameInfo.rankerChannelList[j];
				if (rankIndex==0)
				{
					curChannel=rankIndex;
					break;
				}
				else
				{
					curChannel=rankIndex;
				}
			}			
			
			int itemPos = (itemSize*(TableDataMgr.Instance.TableData_ChannelInfo.Count - channel.seq + 2)) - (itemSize/2);
			SetMedalItemInfo(itemPos,channel.seq);
		
		}

		// A value from 1 to 5 scrolls the strip to its right end.
		if(curChannel>=1 && curChannel<=5)
			ScrollRect.horizontalNormalizedPosition = 1;

		UpdateArrowMake();



		// Lifts the lock set when opening began, now that the UI is drawn.
		LockReomteClose = false;
	}
	

	/// <summary>
	/// Maps the pressed button's GameObject name to a slot: btn_enterPrev to 0 and btn_enterNext to
	/// 1, and any other name is ignored. The slot picks the channel from the sorted list, whose seq
	/// goes to SendKLPPlayNow after tracking and the loading overlay.
	/// </summary>
	public void OnFastEnterGameRoom(GameObject gameChannel)
	{
		int idx = -1;
		if (gameChannel.name.Equals("btn_enterPrev"))
			idx = 0;
		else if (gameChannel.name.Equals("btn_enterNext"))
			idx = 1;

		if (idx ==-1)
		{
			return;
		}
		SoundPlayer.instance.PlayEFS("sound_common_button", false, true);
		AppStructs.ChannelInfo joinChannel = rankChannelList[idx].channel;

		ServerConnectMgr.Instance.SendTrackingEvent("OnBoarding - Click Channel Play First Game", "Channel", joinChannel.tableMoney);
		ServerConnectMgr.Instance.SendTrackingMoneyProperty();

		UiRootMgr.Instance.SetVisibleLoading(true);

		ServerConnectMgr.Instance.SendKLPPlayNow(joinChannel.seq);
	}
	
	public void OnClose()
	{
		SoundPlayer.instance.PlayEFS("sound_common_button", false, true);
		UiRootMgr.Instance.SetActiveRootPan("Root_RankingResult", false);
	}

	/// <summary>
	/// Reads TableData_TopRankingInformation; an empty gsn logs an error and leaves the winner
	/// widgets as they were.
	/// </summary>
	private void WinnerRankUI()
	{
		try
		{
			
			if(string.IsNullOrEmpty(TableDataMgr.Instance.TableData_TopRankingInformation.gsn))
			{
				GOSLog.LogError("TableData_TopRankingInformation gsn Is NULL!");
				return;
			}

			string nickName = string.Empty;
			if (string.IsNullOrEmpty(TableDataMgr.Instance.TableData_TopRankingInformation.nick))
			{
				nickName = "anonymous";
			}
			else
			{
				// A name over 13 characters keeps its first 11 plus "..", so a 14-character name
				// shows as 13 characters.
				nickName = TableDataMgr.Instance.TableData_TopRankingInformation.nick.Length > 13 ? string.Format("{0}..", TableDataMgr.Instance.TableData_TopRankingInformation.nick.Substring(0, 11)) : TableDataMgr.Instance.TableData_TopRankingInformation.nick;
			}
			
			winnerNickname.text = nickName;
			winnerChannel.text = string.Format("CH.{0}", TableDataMgr.Instance.TableData_TopRankingInformation.channel);
			winnerGold.text = AppUtilities.GetDisplayChip(TableDataMgr.Instance.TableData_TopRankingInformation.money, true);
			
			// A one-character picUrl turns into a built-in avatar that is passed to the callback
			// at once; any other picUrl goes through RequestUserPic, which answers through the
			// same callback.
			if(TableDataMgr.Instance.TableData_TopRankingInformation.picUrl.Length == 1)
				CallBackOnWinnerAvatarImage(TableDataMgr.Instance.TableData_TopRankingInformation.gsn, ServerConnectMgr.Instance.GetDefaultAvatar(TableDataMgr.Instance.TableData_TopRankingInformation.picUrl));
			else
				ServerConnectMgr.Instance.RequestUserPic(TableDataMgr.Instance.TableData_TopRankingInformation.gsn, TableDataMgr.Instance.TableData_TopRankingInformation.picUrl, CallBackOnWinnerAvatarImage);
		}
		catch (MissingReferenceException)
		{
			GOSLog.Log("UserProfile OnUserPfofileCallBack - GameObject is Missing!!");
		}
	}

	/// <summary>
	/// Ignores replies whose uid no longer matches the current top gsn, so a late answer for an
	/// earlier winner cannot replace the avatar.
	/// </summary>
	private void CallBackOnWinnerAvatarImage(string _uid, Sprite _image)
	{
		try
		{
			if (gameObject == null) { return; }

			if (TableDataMgr.Instance.TableData_TopRankingInformation.gsn != _uid)
			{
				GOSLog.Log(string.Format("Too Old Requst BBM Profile FromCallBack:{0} CurReq:{1}", _uid, TableDataMgr.Instance.TableData_TopRankingInformation.gsn));
				return;
			}

			winnerAvatar.sprite = _image;
		}
		catch (MissingReferenceException)
		{
			GOSLog.Log("UserProfile CallBackOnAvatarImage - GameObject is Missing!!");
		}
	}
	
	/// <summary>
	/// Creates and places the item only on the first call for a channel key; later calls with
	/// another _position do not move it. Each call refreshes its ranked state: isRank is 1 when
	/// _channel is in rankerChannelList and 0 otherwise, and the third argument gives the same fact
	/// as a bool.
	/// </summary>
	private void SetMedalItemInfo(int _position, int _channel)
	{
		ProfileMedalItem item = null;
		if(!channelInfoList.TryGetValue(_channel , out item))
		{
			item = Instantiate(medalItem);
			item.transform.SetParent(medalItemParent);
			item.isPopupEmblem = true;
			item.itemRectTrans.anchoredPosition = new Vector2(_position, -32);
			channelInfoList.Add(_channel , item);
		}
			
		List<int> channelSets = ServerConnectMgr.Instance.UserGameInfo.rankerChannelList;
		
		int isRank = 0;
		for(int i=0;i<channelSets.Count;i++)
		{
			if (_channel == channelSets[i])
			{
				isRank = 1;
				break;
			}
		}
		
		item.SetInfoField(_channel, isRank, isRank > 0);
	}

	/// <summary>
	/// Shows both arrows, then hides the left one while x is in [0, 8) and the right one when x is
	/// -232 or less. So at x = 0 only the right arrow shows, and at x = -240 only the left.
	/// </summary>
	public void UpdateArrowMake()
	{
		arrowLeftObj.SetActive(true);
		arrowRightObj.SetActive(true);

		if (0f <= medalItemParent.anchoredPosition.x)
		{
			if (8f > medalItemParent.anchoredPosition.x)
			{
				arrowLeftObj.SetActive(false);
			}
		}

		if (-232f >= medalItemParent.anchoredPosition.x)
		{
			arrowRightObj.SetActive(false);
		}
	}

	/// <summary>
	/// Maps the channel name to one of four tier slots, activates that slot and writes the seq into
	/// it; any other name leaves the widgets as they are.
	/// </summary>
	private void SetChannelItem(AppStructs.ChannelInfo _channelInfo, GameObject[] infoChangeObj, Text[] changeText)
	{

		int channelIndex = -1;
		switch (_channelInfo.name)
		{
			case "Beginner":
				channelIndex = 0;
				break;
			case "Miner":
				channelIndex = 1;
				break;
			case "Major":
				channelIndex = 2;
				break;
			case "Master":
				channelIndex = 3;
				break;
		}
		
		if (channelIndex == -1)
		{
			return;
		}
		// Active
		infoChangeObj[channelIndex].SetActive(true);

		changeText[channelIndex].text = _channelInfo.seq.ToString();
	}

	/// <summary>
	/// Labels the popup with the day before server time, as a two-digit day and a month
	/// abbreviation, so day 1 of a month shows the last day of the month before.
	/// </summary>
	private void RankingDateUpdate()
	{
		System.DateTime time = ServerConnectMgr.Instance.NowServerTime;
		// -1 이므로 어제꺼 나타냄
		time = time.AddDays(-1);

		//title
		mainPopupDate.text = string.Format("{0:00} {1}", time.Day, GetMonthToString(time.Month));
	}

	/// <summary>
	/// Returns the three-letter label for 1 to 12 and an empty string for any other value.
	/// </summary>
	private string GetMonthToString(int _month)
	{
		switch (_month)
		{
			case 1:
				return "JAN";
			case 2:
				return "FEB";
			case 3:
				return "MAR";
			case 4:
				return "APR";
			case 5:
				return "MAY";
			case 6:
				return "JUN";
			case 7:
				return "JUL";
			case 8:
				return "AUG";
			case 9:
				return "SEP";
			case 10:
				return "OCT";
			case 11:
				return "NOV";
			case 12:
				return "DEC";
		}

		return string.Empty;
	}

	/// <summary>
	/// Sorts ascending by seq. Equal seqs compare as 0, and List.Sort may leave such entries in
	/// either order.
	/// </summary>
	private static int CompareChannelSeq(ChannelRank _left, ChannelRank _right)
	{
		if (_left.channel.seq > _right.channel.seq)
			return 1;
		if (_left.channel.seq < _right.channel.seq)
			return -1;
		return 0;
	}

	/// <summary>
	/// One channel shown in a slot, together with its leader. A gsn of "0" means the server
	/// reported no leader, and the other leader fields are then unset.
	/// </summary>
	private sealed class ChannelRank
	{
		public AppStructs.ChannelInfo channel;
		public string gsn;
		public string nick;
		public string picUrl;
		public int memberType;
	}	
}
