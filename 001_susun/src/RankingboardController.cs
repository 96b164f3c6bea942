/*
 * Drives a ranking board with a total tab (0) and one tab per channel. SetActiveRootPan(true)
 * labels the tabs, selects tab 0, sets the dates and requests "new_rank_info". Each reply fills
 * oldRanking with the previous winner and rankingList with ranks keyed by number. On the total tab
 * it also copies that winner into TableData_TopRankingInformation, which the results popup reads.
 * The reply then activates the object so Start or OnEnable draws it, or redraws at once if the
 * board is already visible. eChannel holds the selected tab and is also the index into the tab and
 * emblem arrays.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class RankingboardController : RootPanUi
{
	[SerializeField]
	private Text titleDate;
    [SerializeField]
    private Text rankerDate;
    [SerializeField]
	private GameObject[] tabChannelEnable;
	
	[SerializeField]
	private RankingboardItem winnerRanker;
	[SerializeField]
	private RankingboardItem[] rankingItem;

	[SerializeField]
	private GameObject winnerObj;
	[SerializeField]
	private GameObject aggregateObj;

	[SerializeField]
	private Text lastUpdated;

	[SerializeField]
	private Sprite[] winnerEmblem;
	[SerializeField]
	private Image img_winnerEmblem;

	[SerializeField]
	private GameObject lbl_noWinnerText;
	[SerializeField]
	private Text[] lbl_chTabText;

	[SerializeField]
	private GameObject rankingListObj;

	[SerializeField]
	private Sprite unknownAvatar;

	private SelectChannel eChannel = SelectChannel.NONE;
	/// <summary>
	/// A channel of -1 marks "no previous winner" until a reply fills this in.
	/// </summary>
	private AppStructs.RankingInfo oldRanking = new AppStructs.RankingInfo("0", string.Empty, string.Empty, 0, -1, 0);
	private Dictionary<int, AppStructs.RankingInfo> rankingList = new Dictionary<int, AppStructs.RankingInfo>();

	private bool isStart = false;
	
	private void Start ()
	{
		isStart = true;
		UiRootMgr.Instance.SetVisibleSceneLoading(false);
		UpdateRankingUI();
	}

	/// <summary>
	/// Unity calls OnEnable before Start on the first activation, so isStart stops that first pass
	/// from drawing twice; later activations draw from here.
	/// </summary>
	private void OnEnable()
	{
		if (isStart)
		{
			UpdateRankingUI();
		}
	}

	public override void SetActiveRootPan(bool isActive)
	{
		if (isActive)
		{
			InitInfoRankingData();
		}
		else
		{
			base.SetActiveRootPan(isActive);
		}
	}
	
	private void InitInfoRankingData()
	{
		// Labels the tabs from table rows by position, so lbl_chTabText must not be longer than
		// the channel table.
		for (int cnt = 0; cnt < lbl_chTabText.Length; cnt++)
		{
			AppStructs.ChannelInfo CI = TableDataMgr.Instance.TableData_ChannelInfo[cnt];
			lbl_chTabText[cnt].text = string.Format("CH.{0}", CI.seq);
		}

		bool wasTotal = (eChannel == SelectChannel.TOTAL);
		OnEventChannelTab(0);

		RankingDateUpdate();

		// Inside the rank update window, the board shows the aggregating view instead of the
		// winner.
		if (ServerConnectMgr.Instance.ConfigData.isRankUpdateTime(ServerConnectMgr.Instance.NowServerTime))
		{
			aggregateObj.SetActive(true);
			winnerObj.SetActive(false);
			// The tab call sends no request when the total tab is already selected.
			if (wasTotal)
			{
				ChannelRankingData(0);
			}
		}
		else
		{
			ChannelRankingData(0);
		}
	}

	private void RankingDateUpdate()
	{
		string timeStr = string.Format("{0:00} {1}", ServerConnectMgr.Instance.NowServerTime.Day, GetMonthToString(ServerConnectMgr.Instance.NowServerTime.Month));
		titleDate.text = timeStr;

		System.DateTime time = ServerConnectMgr.Instance.NowServerTime;
		//어제꺼보여줌
		time = time.AddDays(-1);
		timeStr = string.Format("{0:00} {1}", time.Day, GetMonthToString(time.Month));
        rankerDate.text = string.Format(TableDataMgr.Instance.GetLocalizedTextFromKey("LC_041"), timeStr);
	}

	/// <summary>
	/// Picking the current tab again does nothing. Otherwise the winner and the list hide, the tab
	/// highlight moves, the winner avatar resets to unknownAvatar, every row hides, and a request
	/// for the tab goes out with the tab number as the channel, 0 meaning total.
	/// </summary>
	public void OnEventChannelTab(int _tabChannel)
	{
		if (eChannel.Equals((SelectChannel)_tabChannel))
		{
			return;
		}

		ObjecActive(false);

		if (eChannel != SelectChannel.NONE)
		{
			tabChannelEnable[(int)eChannel].SetActive(false);
		}
		eChannel = (SelectChannel)_tabChannel;
		tabChannelEnable[(int)eChannel].SetActive(true);
		winnerRanker.AvatarImg = unknownAvatar;
		img_winnerEmblem.sprite = winnerEmblem[_tabChannel];
		for (int cnt = 0; cnt < rankingItem.Length; cnt++)
		{
			rankingItem[cnt].gameObject.SetActive(false);
		}

		ChannelRankingData(_tabChannel);
	}

	private void ObjecActive(bool _active)
	{
		winnerObj.SetActive(_active);
		rankingListObj.SetActive(_active);
	}


	public void ChannelRankingData(int _channel)
	{
		Dictionary<string, object> parameterDic = new Dictionary<string, object>();
		parameterDic.Add("channel", _channel.ToString());
		ServerConnectMgr.Instance.RequestApiKLP("new_rank_info", parameterDic, UserRankingCheck);
	}

	private void UserRankingCheck(Dictionary<string, object> _reponseData)
	{
		//자신의 랭킹정보와 내 채널별 순위
		Dictionary<string, object> data = _reponseData["data"] as Dictionary<string, object>;

		oldRanking.gsn = data["oldGsn"].ToString();
		oldRanking.nick = data["nickname"].ToString();
		oldRanking.picUrl = data["profileUrl"].ToString();
		oldRanking.memberType = int.Parse(data["memberType"].ToString());
		oldRanking.channel = int.Parse(data["oldChannel"].ToString());
		oldRanking.money = long.Parse(data["oldMoney"].ToString());

		// eChannel is read when the reply arrives, so the copy happens only if the total tab is
		// still selected at that point.
		if (eChannel == SelectChannel.TOTAL)
		{
			TableDataMgr.Instance.TableData_TopRankingInformation.gsn = oldRanking.gsn;
			TableDataMgr.Instance.TableData_TopRankingInformation.nick = oldRanking.nick;
			TableDataMgr.Instance.TableData_TopRankingInformation.picUrl = oldRanking.picUrl;
			TableDataMgr.Instance.TableData_TopRankingInformation.memberType = oldRanking.memberType;
			TableDataMgr.Instance.TableData_TopRankingInformation.channel = oldRanking.channel;
			TableDataMgr.Instance.TableData_TopRankingInformation.money = oldRanking.money;
		}

		//rank1~100
		rankingList.Clear();
		List<object> rankList = data["rank_list"] as List<object>;
		for (int cnt = 0; cnt < rankList.Count; cnt++)
		{
			Dictionary<string, object> rankingData = rankList[cnt] as Dictionary<string, object>;
			AppStructs.RankingInfo ranking = new AppStructs.RankingInfo(rankingData["gsn"].ToString(),
											  rankingData["nickname"].ToString(),
											  rankingData["profileUrl"].ToString(),
											  int.Parse(rankingData["memberType"].ToString()),
											  int.Parse(rankingData["channel"].ToString()),
											  long.Parse(rankingData["money"].ToString()));
			// Keyed by the server's rank number; a repeated rank throws from Dictionary.Add.
			rankingList.Add(int.Parse(rankingData["rank"].ToString()), ranking);
		}

		// A hidden board is activated so that OnEnable or Start draws it; a visible one is redrawn
		// here.
		if (gameObject.activeInHierarchy == false)
		{
			gameObject.SetActive(true);
		}
		else
		{
			UpdateRankingUI();
		}
	}

	private void UpdateRankingUI()
	{
		// An empty rank list shows the aggregating view and leaves every row hidden.
		if (rankingList.Count == 0)
		{
			aggregateObj.SetActive(true);
			winnerObj.SetActive(false);
			return;
		}

		aggregateObj.SetActive(false);
		winnerObj.SetActive(true);

		bool isTotal = eChannel == SelectChannel.TOTAL;
		
		// -1, the value oldRanking starts with, shows the no-winner label instead of the winner
		// card.
		if (oldRanking.channel == -1)
		{
			lbl_noWinnerText.SetActive(true);
		}
		else
		{
			lbl_noWinnerText.SetActive(false);
			winnerRanker.InitRankingboardItem(oldRanking, isTotal);
		}

		ObjecActive(true);
		// Row cnt shows rank cnt + 1; a rank missing from the reply leaves its row hidden from the
		// tab switch.
		for (int cnt = 0; cnt < rankingItem.Length; cnt++)
		{
			AppStructs.RankingInfo rankingData;
			if (rankingList.TryGetValue(cnt + 1, out rankingData))
			{
				rankingItem[cnt].gameObject.SetActive(true);
				rankingItem[cnt].InitRankingboardItem(rankingData, isTotal);
			}
		}

		// Writes the current server time as HH:mm into the LC_044 text.
		string lastTime = string.Format("{0:00}:{1:00}", ServerConnectMgr.Instance.NowServerTime.Hour, ServerConnectMgr.Instance.NowServerTime.Minute);
        lastUpdated.text = string.Format(TableDataMgr.Instance.GetLocalizedTextFromKey("LC_044"), lastTime);
    }

	public void OnEventClose()
	{
		SoundPlayer.instance.PlayEFS("sound_common_button", false, true);
		UiRootMgr.Instance.SetActiveRootPan("Root_Ranking", false);
	}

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
	/// NONE is the value before any tab is chosen. The others equal the tab numbers and array
	/// indices, with TOTAL as 0.
	/// </summary>
	private enum SelectChannel
	{
		NONE = -1,
		TOTAL = 0,
		CH_1 = 1,
		CH_2 = 2,
		CH_3 = 3,
		CH_4 = 4,
		CH_5 = 5,
		CH_6 = 6,
		CH_7 = 7,
		CH_8 = 8,
		CH_9 = 9,
	}
}
