/*
 * Runs a recommendation panel that offers one paid gold product and, on channels that can refill,
 * a reward-video offer. On Start it reads the current channel and shows one of two layouts. It
 * then takes, from the shop table, the items that are valid for this channel and the server time,
 * and fills that layout's UI slot. The video button asks the server for the remaining watch count
 * before showing an ad on Android, and goes to the Lobby after a completed view. The purchase
 * button runs a callback chain: IAP init if needed, then purchase, server verification and
 * consumption, with failures shown as localized alerts or a forced restart.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class ProductRecommendationMgr : RootPanUi
{
	//******************************************************
	//Unity Inspector에 노출되는 변수
	[SerializeField]
	private GameObject autoRefillChannel;
	[SerializeField]
	private GameObject noneRefillChannel;

	[SerializeField]
	private Sprite[] goldImagesprite;

	// MVID RewardVideo
	[SerializeField]
	private Text watchRewardGold;
	[SerializeField]
	private Text watchCount;
	[SerializeField]
	private GameObject watchBtnEnable;
	[SerializeField]
	private GameObject watchBtnDisable;

	// Normal Product
	[SerializeField]
	private GameObject[] normalProductRibbon;

	// Promotion Product
	[SerializeField]
	private GameObject[] promotionProductRibbon;
	/// <summary>
	/// Each UI array from here down is indexed by the slot chosen in UpdateProductItemUI: 0 for the
	/// refill layout, 1 for the other.
	/// </summary>
	[SerializeField]
	private Image[] goldImageIcon;
	[SerializeField]
	private Text[] smallStoreGold;
	[SerializeField]
	private Text[] normalStoreGold;
	[SerializeField]
	private Text[] productBtnGold;
	[SerializeField]
	private Text[] percentGold;
	[SerializeField]
	private Text[] percentGoldBack;
	[SerializeField]
	private RectTransform[] smallGoldLine;


	//******************************************************
	//Inner params
	private bool autoRefill;
	/// <summary>
	/// Filled by UpdateProductData; if no table row matches, this empty default stays and its
	/// values are what the panel displays.
	/// </summary>
	private AppStructs.ShopItemInfo advertisementProduct = new AppStructs.ShopItemInfo();
	private AppStructs.ShopItemInfo productItem = new AppStructs.ShopItemInfo();

	/// <summary>
	/// Carries the product id from purchase start to server verification; it is cleared on purchase
	/// failure and after every verification result.
	/// </summary>
	private string trackingPid = string.Empty;

	private struct ITEM_TYPE
	{
		public const string ITEM_TYPE_INAPP = "inapp";
		public const string ITEM_TYPE_SUBS = "subs";
	}

	//******************************************************
	//Unity 함수
	private void Start()
	{
		// The refill flag decides both which layout is active and whether the video product is
		// looked up at all.
		autoRefill = ServerConnectMgr.Instance.curChannelInfo.canRefill;

		autoRefillChannel.SetActive(autoRefill);
		noneRefillChannel.SetActive(!autoRefill);

		activeWatchVideo();

		UpdateProductData();
		UpdateProductItemUI();
	}

	//******************************************************
	//UI 셋팅 함수
	private void activeWatchVideo()
	{
		bool activeVideo = ServerConnectMgr.Instance.UserGameInfo.leftChWatchCount > 0;
		watchBtnEnable.SetActive(activeVideo);
		watchBtnDisable.SetActive(!activeVideo);
	}

	private void UpdateProductData()
	{
		// ShopItemInfo.div 값이 VIP(7), ADVERTISE(8) 일 때만 데이터 채움.
		for (int i = 0, cnt = TableDataMgr.Instance.TableData_ShopItemInfo.Count; i < cnt; i++)
		{
			// A later matching row overwrites an earlier one, so the last valid row in table order
			// wins.
			if(TableDataMgr.Instance.TableData_ShopItemInfo[i].div == 8)
			{
				if(autoRefill == true)
				{
					if(IsProductChannelItem(TableDataMgr.Instance.TableData_ShopItemInfo[i]))
					{
						this.advertisementProduct = TableDataMgr.Instance.TableData_ShopItemInfo[i];
					}
				}
			}
			else if(TableDataMgr.Instance.TableData_ShopItemInfo[i].div == 7)
			{
				if(IsProductChannelItem(TableDataMgr.Instance.TableData_ShopItemInfo[i]))
				{
					this.productItem = TableDataMgr.Instance.TableData_ShopItemInfo[i];
				}
			}
		}
	}

	private bool IsProductChannelItem(AppStructs.ShopItemInfo _infoItem)
	{
		// channel is a slash-separated list, e.g. "3/5" matches a channel whose seq is 3 or 5; a
		// non-numeric part makes int.Parse throw.
		string[] channels = _infoItem.channel.Split('/');
		for (int i = 0; i < channels.Length; ++i)
		{
			if (ServerConnectMgr.Instance.curChannelInfo.seq == int.Parse(channels[i]))
			{
				DateTime time = ServerConnectMgr.Instance.NowServerTime;
				// Both comparisons are strict, so the item is valid only after startDate and
				// before endDate; a server time equal to either bound fails.
				if (DateTime.Compare(time, _infoItem.startDate) > 0)
				{
					if (DateTime.Compare(_infoItem.endDate, time) > 0)
					{
						return true;
					}
				}
			}
		}
		return false;
	}

	private void UpdateProductItemUI()
	{
		// 소액결제/광고 보기 두 상품
		bool isSale = productItem.sPercent > 0;
		// Slot 0 holds the refill layout's product, slot 1 the other; only the refill layout also
		// fills the video reward texts.
		int selectIdx = 0;

		if(autoRefill == true)
		{
			this.watchRewardGold.text = AppUtilities.GetDisplayChip(this.advertisementProduct.realGiftCount, true);
			this.watchCount.text = ServerConnectMgr.Instance.UserGameInfo.leftChWatchCount.ToString();
		}
		else
		{
			selectIdx = 1;
		}

		goldImageIcon[selectIdx].sprite = GetGoldImagesprite(this.productItem.icon);
		normalStoreGold[selectIdx].text = AppUtilities.GetDisplayChip(this.productItem.realGiftCount, true);
		smallStoreGold[selectIdx].text = AppUtilities.GetDisplayChip(this.productItem.oriGiftCnt, true);
		// buyCash is stored as a string and must parse as an Int32 before it gets thousands
		// separators.
		productBtnGold[selectIdx].text = "IDR " + AppUtilities.GetCommaNumber(Int32.Parse(this.productItem.buyCash));
		// The strike line's width follows the original amount's text length, e.g. six characters
		// give 6*10+5 = 65 wide and 1 tall.
		smallGoldLine[selectIdx].sizeDelta = new Vector2(smallStoreGold[selectIdx].text.Length * 10 + 5, 1);

		if(isSale == true)
		{
			// e.g. an sPercent of 20 shows "+20%".
			percentGold[selectIdx].text = string.Format("+{0:0}%", this.productItem.sPercent);
		}
		else
		{
			percentGold[selectIdx].gameObject.SetActive(false);
			percentGoldBack[selectIdx].gameObject.SetActive(false);
			smallStoreGold[selectIdx].gameObject.SetActive(false);
			// With the original amount hidden, the main amount moves to a fixed position.
			normalStoreGold[selectIdx].rectTransform.anchoredPosition = new Vector2(0, 6);
		}

		if(isSale == true)
		{
			// Only an sType of 4 selects the promotion ribbon; any other sale type gets the normal
			// ribbon.
			if(this.productItem.sType == 4)
			{
				SetPromotionProduct(selectIdx, true);
			}
			else
			{
				SetPromotionProduct(selectIdx, false);
			}
		}
		else
		{
			normalProductRibbon[selectIdx].SetActive(false);
			promotionProductRibbon[selectIdx].SetActive(false);
		}
	}

	private void SetPromotionProduct(int _selectIdx, bool _promotion)
	{
		normalProductRibbon[_selectIdx].SetActive(!_promotion);
		promotionProductRibbon[_selectIdx].SetActive(_promotion);
	}


	private Sprite GetGoldImagesprite(int _icon)
	{
		// e.g. icon 3 returns entry 2, while 0, negatives or 7 and above fall back to entry 0.
		if (_icon > 0 && _icon < 7)
		{
			return goldImagesprite[_icon - 1];
		}
		else
		{
			return goldImagesprite[0];
		}
	}

	public void onClickAdvertisement()
	{
		SoundPlayer.instance.PlayEFS("sound_common_button", false);

		// The overlay stays up until CheckLeftVideoCountResult hides it.
		UiRootMgr.Instance.SetVisibleLoading(true);

		ServerConnectMgr.Instance.RequestApiKLP("new_user_channelvideo", null, CheckLeftVideoCountResult);
	}

	private void CheckLeftVideoCountResult(Dictionary<string, object> _reponseData)
	{
		UiRootMgr.Instance.SetVisibleLoading(false);

		Dictionary<string, object> result = _reponseData["data"] as Dictionary<string, object>;

		// The server's count replaces the cached one before the decision, so the button state and
		// the ad call follow the server's value.
		ServerConnectMgr.Instance.UserGameInfo.leftChWatchCount = int.Parse(result["leftChVideoCnt"].ToString());

		if (ServerConnectMgr.Instance.UserGameInfo.leftChWatchCount > 0)
		{
			// On other platforms nothing more happens when watches remain.
			if(Application.platform == RuntimePlatform.Android)
			{
				ServerConnectMgr.Instance.ShowRewardAds_RecommendPop(RecommendVideoComplete);
			}
		}
		else
		{
			activeWatchVideo();
		}
	}

	private void RecommendVideoComplete(bool _result)
	{
		if (_result)
		{
			// The local count drops only after a completed view, and the panel is left for the
			// Lobby instead of being redrawn.
			ServerConnectMgr.Instance.UserGameInfo.leftChWatchCount--;

			UiRootMgr.Instance.SetVisibleSceneLoading(true);
			UiRootMgr.Instance.LoadScene(AppDefines.SceneType.Lobby);
		}
	}

	public void onClickProductPayment()
	{
		SoundPlayer.instance.PlayEFS("sound_common_button", false);

		// Rejects a purchase that would push chips past 999999999999999; in that case no loading
		// overlay is shown.
		if (ServerConnectMgr.Instance.UserGameInfo.chips + productItem.realGiftCount > 999999999999999L)
		{
			UiRootMgr.Instance.Dialog.ShowAlert(TableDataMgr.Instance.GetLocalizedTextFromKey("LD_002"), null, "OK");
			return;
		}
		UiRootMgr.Instance.SetVisibleLoading(true);
		// isReadyIAP is set in InitIAP_Result on success, so init runs only until it first
		// succeeds, and the purchase then starts from that callback.
		if (ServerConnectMgr.Instance.isReadyIAP)
		{
			trackingPid = productItem.product;
			NativoMgr.Instance.PurchaseItem(productItem.product, Purchase_Result);
		}
		else
		{
			NativoMgr.Instance.InitIAP(ServerConnectMgr.Instance.AppApiKey, InitIAP_Result);
		}
	}

	public void onClickToLobby()
	{
		SoundPlayer.instance.PlayEFS("sound_common_button", false);

		ServerConnectMgr.Instance.SendTrackingEvent("Recommendation to Lobby");
		UiRootMgr.Instance.SetVisibleSceneLoading(true);
		UiRootMgr.Instance.LoadScene(AppDefines.SceneType.Lobby);
	}

	//******************************************************
	//IAP Callback Function
	private void InitIAP_Result(bool _result)
	{
		UiRootMgr.Instance.SetVisibleLoading(false);
		if (_result)
		{
			ServerConnectMgr.Instance.isReadyIAP = true;
			// Shown again because Purchase_Result hides the overlay when the purchase finishes.
			UiRootMgr.Instance.SetVisibleLoading(true);
			trackingPid = productItem.product;
			NativoMgr.Instance.PurchaseItem(productItem.product, Purchase_Result);
		}
		else
		{
			GOSLog.LogError("InitIAP Failed");
			UiRootMgr.Instance.Dialog.ShowConfirm(TableDataMgr.Instance.GetLocalizedTextFromKey("LB_048"),
													delegate (bool _sResult)
													{
														if (_sResult)
														{
															Application.OpenURL("market://details?id=com.google.android.gms");
														}
													},
													TableDataMgr.Instance.GetLocalizedTextFromKey("LB_041"), "Cancel", false);
		}

	}

	private void Purchase_Result(Dictionary<string, object> _purchaseInfo)
	{
		UiRootMgr.Instance.SetVisibleLoading(false);
		if (bool.Parse(_purchaseInfo["result"].ToString()))
		{
			GOSLog.QAtoFileLog(string.Format("Purchase Success - {0}\n{1}", _purchaseInfo["pid"].ToString(), MiniJSON.Json.Serialize(_purchaseInfo)));
			// Subscriptions are only logged here; only one-time purchases go on to verification
			// and consumption.
			if (_purchaseInfo["type"].ToString().Equals(ITEM_TYPE.ITEM_TYPE_SUBS))
			{
				GOSLog.Log("=====Subscription Item Buy Complete=====");
			}
			else
			{
				Dictionary<string, object> verifyData = new Dictionary<string, object>();
				verifyData.Add("oriJson", _purchaseInfo["oriJson"].ToString());
				verifyData.Add("sign", _purchaseInfo["sign"].ToString());
				ServerConnectMgr.Instance.VerifyIAP(verifyData, VerifyIAP_Result);
			}
		}
		else
		{
			int resultCode = int.Parse(_purchaseInfo["errCode"].ToString());
			// Codes 1 and -1005 are the cases logged as a user cancel and get their own message;
			// any other code gets a generic failure alert.
			if (resultCode == 1 || resultCode == -1005)
			{
				UiRootMgr.Instance.Dialog.ShowAlert(TableDataMgr.Instance.GetLocalizedTextFromKey("LD_004"), null, "OK");
				GOSLog.Log("Consume Failed - User Canceled");
			}
			else
			{
				UiRootMgr.Instance.Dialog.ShowAlert(TableDataMgr.Instance.GetLocalizedTextFromKey("LD_017"), null, "OK");
				Debug.Log(string.Format("Purchase Failed - {0}", resultCode));
			}
			trackingPid = string.Empty;
		}
	}

	private void VerifyIAP_Result(bool _resultVF, int _resultCode)
	{
		if (_resultVF)
		{
			// Consumption is requested only after the server accepts the receipt, and tracking is
			// sent only if a product id was recorded.
			NativoMgr.Instance.ConsumePurchaseItem(ConsumePurchase_Result);
			if (!string.IsNullOrEmpty(trackingPid))
			{
				ServerConnectMgr.Instance.SendTrackingPurchase(trackingPid, true);
			}
		}
		else
		{
			UiRootMgr.Instance.Dialog.ShowAlert(TableDataMgr.Instance.GetLocalizedTextFromKey("LD_006"),
												TableDataMgr.Instance.GetLocalizedTextFromKey("LD_005"),
												delegate (bool _result)
												{
													UiRootMgr.Instance.RestartGame();
												},
												TableDataMgr.Instance.GetLocalizedTextFromKey("LD_007"));
		}
		// Cleared after both outcomes so a later verification cannot reuse a stale id.
		trackingPid = string.Empty;
	}

	private void ConsumePurchase_Result(Dictionary<string, object> _consumeInfo)
	{
		if (bool.Parse(_consumeInfo["result"].ToString()))
		{
			GOSLog.Log(string.Format("Consume Success - {0}", _consumeInfo["pid"].ToString()));
			UiRootMgr.Instance.Dialog.ShowAlert(TableDataMgr.Instance.GetLocalizedTextFromKey("LD_003"),
												delegate (bool _result)
												{
													UiRootMgr.Instance.SetVisibleSceneLoading(true);
													UiRootMgr.Instance.LoadScene(AppDefines.SceneType.Lobby);
												},
												"OK");
		}
		else
		{
			int resultCode = int.Parse(_consumeInfo["errCode"].ToString());
			// Code 8 only changes the log text; every consume failure ends in the same restart
			// dialog as a failed verification.
			if (resultCode == 8)
			{
				GOSLog.LogError("Consume Failed - ITEM_NOT_OWNED (Canceled Buy)");
			}
			else
			{
				GOSLog.LogError(string.Format("Consume Failed - {0}", resultCode));
			}

			UiRootMgr.Instance.Dialog.ShowAlert(TableDataMgr.Instance.GetLocalizedTextFromKey("LD_006"),
												TableDataMgr.Instance.GetLocalizedTextFromKey("LD_005"),
												delegate (bool _result)
												{
													UiRootMgr.Instance.RestartGame();
												},
												TableDataMgr.Instance.GetLocalizedTextFromKey("LD_007"));
		}
	}
}
