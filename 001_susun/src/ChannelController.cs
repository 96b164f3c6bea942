/*
 * Lays out the channel list as cards on a large circle and turns them as a hidden horizontal
 * ScrollRect scrolls. Start computes the radius and chord length from the inspector values, then
 * calls OrganizeChannelUI. OrganizeChannelUI creates the items once, then enables each by the
 * user's chip range, fills user counts, places them by angle and scrolls to a fitting channel. The
 * same rebuild runs again on user data updates, on re-enable and from UpdateUiInfomation. While
 * active, the friend/ranking card's event marker is refreshed every second until OnDisable cancels
 * it. channelItemList is kept in the same order as the channel table, and the later steps depend
 * on that.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ChannelController : RootPanUi
{
	#region SerializeFields

	[SerializeField] RectTransform channelPanelRectTransform_ = null;
	[SerializeField] RectTransform attachPointRectTransform_ = null;
	[SerializeField] ChannelItem[] channelItem_ = null;
	[SerializeField] ScrollRect dummyScrollRect_ = null;
	/// <summary>
	/// Start multiplies this by 480 to set how far below the panel the circle's center sits. With
	/// 6.0 the center is at y = -2880, giving a radius of 2880.
	/// </summary>
	[SerializeField] float centerPointDepthRadio_ = 6.0f;
	[SerializeField] float angleBetweenItems_ = 4.0f;
	[SerializeField] float preAngle_ = -4.0f;

	#endregion


	bool channelOrganized_ = false;

	/// <summary>
	/// Set once in Start. chordLenth_ is the straight distance between two neighbouring cards, and
	/// minus2PIRadius_ is the negative circumference used to turn scroll distance into degrees.
	/// </summary>
	float radius_ = 0.0f;
	float chordLenth_ = 0.0f;
	float minus2PIRadius_ = 0.0f;

	/// <summary>
	/// Scratch outputs of CalculateIndexToTransform. Callers must read them before the next call
	/// overwrites them.
	/// </summary>
	Vector3 cashedVecterValue = Vector3.zero;
	Vector3 cashedVectorRotation = Vector3.zero;
	
	List<AppStructs.ChannelInfo> channelDataList_ = null;
	List<AppStructs.ChannelInfo> channelDataList
	{
		get
		{
			if(null == channelDataList_)
				channelDataList_ = TableDataMgr.Instance.TableData_ChannelInfo;
			
			return channelDataList_;
		}
	}

	List<ChannelItem> channelItemList = new List<ChannelItem>();

	[SerializeField] ChannelPlayWithFriendItem channelPlayWithFriendItemScript_ = null;
	[SerializeField] RankingResultAvatarItem channelRankingResultAvatarItemScript_ = null;
	[SerializeField] Sprite channelDefaultAvatar = null;
	
	RectTransform dummyListContentsRectTransform_ = null;
	RectTransform DummyListContentsRectTransform
	{
		get
		{
			if(null == dummyListContentsRectTransform_)
				dummyListContentsRectTransform_ = dummyScrollRect_.content;
			
			return dummyListContentsRectTransform_;
		}
	}

	AppStructs.UserInfo userInfo_ = null;
	AppStructs.UserInfo CashedUserInfo
	{
		get
		{
			if(null == userInfo_)
				userInfo_ = ServerConnectMgr.Instance.UserGameInfo;
			
			return userInfo_;
		}
	}

	// OnEventChannelItem과 동시에 불려서 터지는 문제. 방어코드
	bool isStart = false;

	/// <summary>
	/// Items are built only while the list is empty, so repeated calls reuse them. If the channel
	/// table is empty, nothing is laid out and the ranking poll is not started.
	/// </summary>
	public void OrganizeChannelUI()
	{
		if(0 >= channelItemList.Count)
		{
			CreateChannelItem();
		}
		if(0 >= channelItemList.Count)
			return;
		
		SetChannelActivation();
		SetParticipant();
		SetItemsPosition();
		SetChannelAlign();
		channelOrganized_ = true;
		CheckRankingEvent();

		InvokeRepeating("CheckRankingEvent", 1f, 1f);
	}
	
	/// <summary>
	/// Scene-placed items are used first. Any extra channel gets a clone of the first scene item,
	/// so channelItem_ needs at least one entry when the table is longer. ChannelCount is set to
	/// the list index, not the channel id.
	/// </summary>
	void CreateChannelItem()
	{
		ChannelItem instChannelItem = null;
		
		for(int i = 0, max = channelDataList.Count; i < max; ++i)
		{
			AppStructs.ChannelInfo data = channelDataList[i];
			if(i < channelItem_.Length)
			{
				instChannelItem = channelItem_[i];
			}
			else
			{
				instChannelItem = Instantiate(channelItem_[0]);
			}
			
			instChannelItem.transform.SetParent(attachPointRectTransform_, false);
			instChannelItem.channelID = data.seq;
			instChannelItem.ChannelName = data.name;
			instChannelItem.ChannelCount = i;
			instChannelItem.AdmissionFee = AppUtilities.GetDisplayChip(data.minMoney, true);
			instChannelItem.BetMoney = AppUtilities.GetDisplayChip(data.tableMoney);
			instChannelItem.channelItemEventListener = OnEventChannelItem;
			instChannelItem.channelItemInactiveStateEventListener = OnEventInactiveStateChannelItem;
			
			channelItemList.Add(instChannelItem);
		}
	}
	
	/// <summary>
	/// Both bounds are inclusive: a channel is enabled when minMoney &lt;= chips &lt;= maxMoney.
	/// </summary>
	void SetChannelActivation()
	{
		for(int i = 0, max = channelDataList.Count; i < max; ++i)
		{
			if(channelDataList[i].minMoney <= CashedUserInfo.chips &&
				CashedUserInfo.chips <= channelDataList[i].maxMoney)
			{
				channelItemList[i].State = ChannelItem.StateValue.Enable;
			}
			else
			{
				channelItemList[i].State = ChannelItem.StateValue.Disable;
			}
		}
	}
	
	/// <summary>
	/// Channels with no matching server count show "0".
	/// </summary>
	void SetParticipant()
	{
        List<int> counts = ServerConnectMgr.Instance.ChannelUserCountList;

        for (int i = 0, max = channelItemList.Count; i < max; ++i)
        {
            if(i < counts.Count)
                channelItemList[i].Participant = counts[i].ToString();
            else
                channelItemList[i].Participant = "0";
        }
    }
	
	void SetItemsPosition()
	{
		int playWithFriendItemVirtualIndex = 0;

		// 첫 채널인 천민이 입장이 불가능하다면 나머지채널로 강제이동을 하기 때문에
		// 함친여 항목을 앞으로 땡겨 보여준다.
		if(channelDataList[0].minMoney > ServerConnectMgr.Instance.UserGameInfo.chips)
		{
			channelPlayWithFriendItemScript_.gameObject.SetActive(true);
			channelPlayWithFriendItemScript_.ActiveFriendCard(true);
			// The listener doubles as a marker that the card has already been reparented, so the
			// reparent and hookup happen only on the first pass through each branch.
			if(null == channelPlayWithFriendItemScript_.rankingItemEventListener)
			{
				channelPlayWithFriendItemScript_.transform.SetParent(attachPointRectTransform_, false);
				channelPlayWithFriendItemScript_.rankingItemEventListener = OnEventRankingBoardItem;
			}

			CalculateIndexToTransform(0);
			channelPlayWithFriendItemScript_.transform.localPosition = cashedVecterValue;
			channelPlayWithFriendItemScript_.transform.localRotation = Quaternion.Euler(cashedVectorRotation);
			
			for(int i = 0, max = channelItemList.Count; i < max; ++i)
			{
				CalculateIndexToTransform(i + 1);
				channelItemList[i].transform.localPosition = cashedVecterValue;
				channelItemList[i].rectTransform.localRotation = Quaternion.Euler(cashedVectorRotation);
			}
		}
		else
		{
			channelPlayWithFriendItemScript_.gameObject.SetActive(true);
			channelPlayWithFriendItemScript_.ActiveFriendCard(false);
			if(null == channelPlayWithFriendItemScript_.channelItemEventListener)
			{
				channelPlayWithFriendItemScript_.transform.SetParent(attachPointRectTransform_, false);
				channelPlayWithFriendItemScript_.channelItemEventListener = OnEventPlayWithFriendItem;
				channelPlayWithFriendItemScript_.rankingItemEventListener = OnEventRankingBoardItem;
			}

			// The friend card is placed right after an active item that is last or is followed by
			// an inactive one, and later items shift one slot. Example: items 0–2 active and item
			// 3 not. At i = 2 the card goes to slot 3, and item 3 goes to slot 4.
			for(int i = 0, max = channelItemList.Count; i < max; ++i)
			{
				CalculateIndexToTransform(i + playWithFriendItemVirtualIndex);
				channelItemList[i].transform.localPosition = cashedVecterValue;
				channelItemList[i].rectTransform.localRotation = Quaternion.Euler(cashedVectorRotation);

				if(channelItemList[i].ActiveInList)
				{
					if( i == channelItemList.Count - 1 ||
					   ( i + 1 < max && !channelItemList[i + 1].ActiveInList)
					   )
					{
						playWithFriendItemVirtualIndex = 1;
						CalculateIndexToTransform(i + playWithFriendItemVirtualIndex);
						channelPlayWithFriendItemScript_.transform.localPosition = cashedVecterValue;
						channelPlayWithFriendItemScript_.transform.localRotation = Quaternion.Euler(cashedVectorRotation);
					}
				}
			}
		}

		// During the rank update window the ranking avatar falls back to the default sprite
		// instead of the top player's picture.
		if(ServerConnectMgr.Instance.ConfigData.isRankUpdateTime(ServerConnectMgr.Instance.NowServerTime))
		{
			channelRankingResultAvatarItemScript_.SetAvatarImage(channelDefaultAvatar);
		}
		else
		{
			channelRankingResultAvatarItemScript_.SetAvatarImage(TableDataMgr.Instance.TableData_TopRankingInformation.gsn,
                TableDataMgr.Instance.TableData_TopRankingInformation.picUrl);
		}

		// 스크롤링이 가능하도록 Dummy's contents의 Size를 조절한다.
		DummyListContentsRectTransform.sizeDelta = new Vector2(chordLenth_ * (channelItemList.Count + 1),
			DummyListContentsRectTransform.sizeDelta.y );
	}
	
	/// <summary>
	/// Places a card at Idx times the item angle on the circle, counted from the top. With 4°
	/// spacing and radius 2880, Idx 3 gives 12°: x = sin 12° × 2880 ≈ 599, y = cos 12° × 2880 ≈
	/// 2817. The card is rotated -12° so it stays tangent to the circle.
	/// </summary>
	void CalculateIndexToTransform(int Idx)
	{
		float angle = Idx * angleBetweenItems_;
		// Converts degrees to radians for Mathf.Sin and Mathf.Cos.
		float fko = angle * 0.017453292f;
		
		cashedVecterValue.x = Mathf.Sin(fko) * radius_;
		cashedVecterValue.y = Mathf.Cos(fko) * radius_;
		cashedVecterValue.z = 0.0f;
		
		cashedVectorRotation.x = 0.0f;
		cashedVectorRotation.y = 0.0f;
		cashedVectorRotation.z = -angle;
	}
	
	public void SetChannelAlign()
	{
		// 참여 가능한 가장높은 채널을 보여줌
		int index = 0;
		// If no channel fits the chip count, index stays 0 and the list starts at the beginning.
		for(int i = channelDataList.Count - 1, min = 0; i >= min; --i)
		{
			if(channelDataList[i].minMoney <= CashedUserInfo.chips &&
				CashedUserInfo.chips <= channelDataList[i].maxMoney)
			{
				index = i;
				break;
			}
		}

		// Backs off two slots so the chosen channel is not at the left edge. For example, index 4
		// becomes 2, and anything below 2 clamps to 0.
		index -= 2;
		if(0 > index)
		{
			index = 0;
		}

		// Turns a slot offset into the ScrollRect's 0..1 position by dividing by the scrollable
		// width, which is the content width minus the panel width.
		float xNormalizePos = chordLenth_ * index
			/ (DummyListContentsRectTransform.rect.width - channelPanelRectTransform_.rect.width);
		dummyScrollRect_.horizontalNormalizedPosition = xNormalizePos + (xNormalizePos/DummyListContentsRectTransform.rect.width);
		// Applies the new scroll position to the wheel rotation and card visibility right away,
		// without waiting for a scroll event.
		UpdateScrollRect();
	}
	
	void Start()
	{
		// Geometry must be set before OrganizeChannelUI, because placement and alignment read
		// radius_ and chordLenth_. With radius 2880 and 4° spacing, the chord is 2 × 2880 × sin 2°
		// ≈ 201.
		attachPointRectTransform_.localPosition  = new Vector3(0.0f, 480 * centerPointDepthRadio_ * -1, 0.0f);
		radius_ = -attachPointRectTransform_.localPosition.y;

		minus2PIRadius_ = 2 * Mathf.PI * radius_ * -1;
		chordLenth_ = 2 * radius_ * Mathf.Sin(angleBetweenItems_ * 0.017453292f * 0.5f);

		DummyListContentsRectTransform.sizeDelta = new Vector2(chordLenth_ * channelItemList.Count,
			DummyListContentsRectTransform.sizeDelta.y );
		
		// 채널별 입장가능 구간을 획득했으니 채널을 정렬한다.
		channelOrganized_ = false;
		OrganizeChannelUI();

		// Start subscribes here itself because the OnEnable call before Start returns early. Later
		// enables subscribe again, and OnDisable removes it.
		ServerConnectMgr.Instance.UserGameInfo.DataUpdateCallBack += OrganizeChannelUI;
		isStart = true;
	}

	// OnEventChannelItem과 동시에 불려서 터지는 문제. 방어코드
	void OnEnable()
	{
		if(!isStart)
		{
			return;
		}

		if(channelOrganized_)
		{
			OrganizeChannelUI();
		}
		
		ServerConnectMgr.Instance.UserGameInfo.DataUpdateCallBack += OrganizeChannelUI;
	}

	void OnDisable()
	{
		CancelInvoke("CheckRankingEvent");
		// Unsubscribes only when an existing manager instance is returned.
		if(null != ServerConnectMgr.GetInstanceNotNewMake)
		{
			ServerConnectMgr.Instance.UserGameInfo.DataUpdateCallBack -= OrganizeChannelUI;
		}
	}

	public override void UpdateUiInfomation()
	{
		OrganizeChannelUI();
	}

	/// <summary>
	/// Scrolling one chord turns the wheel by one item angle. With content x = -201 and radius
	/// 2880: 360 × -201 / -18096 ≈ 4°, plus the -4° default offset gives 0°.
	/// </summary>
	public void UpdateScrollRect()
	{
		cashedVectorRotation.x = 0.0f;
		cashedVectorRotation.y = 0.0f;
		cashedVectorRotation.z = (360.0f * DummyListContentsRectTransform.localPosition.x / minus2PIRadius_) + preAngle_;
		attachPointRectTransform_.localRotation = Quaternion.Euler(cashedVectorRotation);
		
		// Only cards whose x lies between 400 left of and 800 right of the scrolled offset stay
		// active; all others are deactivated.
		float test_x = -1 * (DummyListContentsRectTransform.anchoredPosition.x);

		for(int i = 0; i < channelItemList.Count; ++i)
		{
			if(channelItemList[i].rectTransform.anchoredPosition.x > (test_x - 400f) &&
				channelItemList[i].rectTransform.anchoredPosition.x < (test_x + 800f))
			{
				channelItemList[i].gameObject.SetActive(true);
			}
			else
			{
				channelItemList[i].gameObject.SetActive(false);
			}
		}
	}
	
	public void ClearChannelItemList()
	{
		if(0 >= channelItemList.Count)
			return;
		
		// Scene items stay for reuse by CreateChannelItem; only the cloned items are destroyed.
		for(int i = channelItemList.Count - 1, min = 0; i >= min; --i)
		{
			if(i >= channelItem_.Length)
				Destroy(channelItemList[i].gameObject);
			channelItemList.RemoveAt(i);
		}
	}

    /// <summary>
    /// Channel 5 has an extra step for guests who have not entered it before. The flag is stored in
    /// PlayerPrefs before the dialog, so the prompt appears only once. Confirming opens login, and
    /// declining enters the channel anyway. Other channels and non-guests enter directly.
    /// </summary>
    void OnEventChannelItem(int _ChannelID)
    {
        SoundPlayer.instance.PlayEFS("sound_common_button", false);
        if(!ServerConnectMgr.Instance.fiveChannelEnter && _ChannelID == 5)
        {
            if (ServerConnectMgr.Instance.UserGameInfo.memberGuest)
            {
                PlayerPrefs.SetString("FirstCh", true.ToString());
                ServerConnectMgr.Instance.fiveChannelEnter = bool.Parse(PlayerPrefs.GetString("FirstCh"));
                UiRootMgr.Instance.Dialog.ShowLoginRecommendDialogConfirm(false,
                    delegate (bool _result)
                    {
                        if(true == _result)
                        {
                            UiRootMgr.Instance.Dialog.ShowGotoLogin();
                        } else
                        {
                            EnterChannel(_ChannelID);
                        }
                    });
                return;
            }
        }
        
        EnterChannel(_ChannelID);
    }

	/// <summary>
	/// Looks up the channel by its seq, sends tracking with its table money, shows the loading
	/// overlay and requests a play-now for that channel id.
	/// </summary>
	void EnterChannel(int _ChannelID)
	{
		AppStructs.ChannelInfo channelInfo = channelDataList.Find(targetData => targetData.seq == _ChannelID);
		ServerConnectMgr.Instance.SendTrackingEvent("OnBoarding - Click Channel Play First Game", "Channel", channelInfo.tableMoney);
		ServerConnectMgr.Instance.SendTrackingMoneyProperty();

		UiRootMgr.Instance.SetVisibleLoading(true);

		ServerConnectMgr.Instance.SendKLPPlayNow(_ChannelID);
	}

	/// <summary>
	/// Shows a toast for being below the minimum and another for being above the maximum. Each
	/// bound is checked on its own.
	/// </summary>
	void OnEventInactiveStateChannelItem(int _ChannelID)
	{
        SoundPlayer.instance.PlayEFS("sound_common_button", false);
        AppStructs.ChannelInfo channelInfo = channelDataList.Find(targetData => targetData.seq == _ChannelID);
        if (channelInfo.minMoney > CashedUserInfo.chips)
		{
			UiRootMgr.Instance.ToastTooltip.ShowToast(TableDataMgr.Instance.GetLocalizedTextFromKey("LC_010"), 2f);
		}

		if(channelInfo.maxMoney < CashedUserInfo.chips)
		{
            UiRootMgr.Instance.ToastTooltip.ShowToast(TableDataMgr.Instance.GetLocalizedTextFromKey("LC_011"), 2f);
		}
	}
	
	void OnEventPlayWithFriendItem()
	{
        SoundPlayer.instance.PlayEFS("sound_common_button", false);
        UiRootMgr.Instance.SetActiveRootPan("Root_PlayWithFriend", true);
	}

	void OnEventRankingBoardItem()
	{
        SoundPlayer.instance.PlayEFS("sound_common_button", false);
        UiRootMgr.Instance.SetActiveRootPan("Root_Ranking", true);
	}

	void CheckRankingEvent()
	{
		channelPlayWithFriendItemScript_.EventObjectActive(ServerConnectMgr.Instance.isRankingEvent());
	}
}
