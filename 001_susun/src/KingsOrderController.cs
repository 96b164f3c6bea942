/*
 * Shows the result panel for a timed mission held in ServerConnectMgr.Instance.UserKingsOrderInfo.
 * If the order's state is anything but -1, it shows a ticking countdown; if the state is -1, it
 * shows a failure view that offers paid items. InitViewStart runs from Start on the first
 * activation and from OnEnable on later ones. ResetObject refreshes the three shop items that the
 * display, the purchase buttons and the reward dialogs all read. FailedIndex records which view is
 * up, and OnClickClose, OnDisable and OnClickFailedBtn1 branch on it. A purchase runs from a
 * button through an optional InitIAP, PurchaseItem, server verification and consumption, and
 * trackingPid carries the product id until verification.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class KingsOrderController : RootPanUi
{
	#region Variables

    /// <summary>
    /// Holds purchase type strings that are compared with the "type" field of a purchase result;
    /// only the subscription value is read here.
    /// </summary>
    private struct ITEM_TYPE
    {
        public const string ITEM_TYPE_INAPP = "inapp";
        public const string ITEM_TYPE_SUBS = "subs";
    }

	[SerializeField] private GameObject successObj;
	[SerializeField] private GameObject FailedObj;
	[SerializeField] private GameObject[] FailedDetailObj;
	[SerializeField] private Text kingsMissionIntroText;
	[SerializeField] private Text missionDescriptionText;
	[SerializeField] private Text[] missionSuccessTimeCount;
	[SerializeField] private Text missionSuccessGoldText;
	[SerializeField] private Text missionFailedGoldText;

	[SerializeField] private RectTransform missionFailedMoneyLine01;
	[SerializeField] private Text missionFailedMoneySaleText01;
	[SerializeField] private Text missionFailedMoneyText01;

	[SerializeField] private Text missionFailedTimeMoney;

	[SerializeField] private RectTransform missionFailedMoneyLine02;
	[SerializeField] private Text missionFailedMoneySaleText02;
	[SerializeField] private Text missionFailedMoneyText02;

	/// <summary>
	/// Set to -1 by the success view, or to 0 or 1 by the failure view, where it indexes
	/// FailedDetailObj. It stays 0 until InitViewStart first runs.
	/// </summary>
	private int FailedIndex;

	/// <summary>
	/// These items are filled by ResetObject from the shop table by product id. If no row matches,
	/// a field keeps its earlier value.
	/// </summary>
	private AppStructs.ShopItemInfo minorfreePassItem;
	private AppStructs.ShopItemInfo majortimeExtensionItem;
	private AppStructs.ShopItemInfo majorfreePassItem;
	/// <summary>
	/// Set by OnClickFailedBtn1 or OnClickFailedBtn2 before any IAP call, because InitIAP_Result
	/// reads it when initialisation finishes.
	/// </summary>
	private AppStructs.ShopItemInfo productItem;

	/// <summary>
	/// OnEnable runs before Start on the first activation, so this flag keeps InitViewStart from
	/// running twice then; later activations refresh through OnEnable.
	/// </summary>
	private bool isStart;
	/// <summary>
	/// Set just before PurchaseItem and cleared on purchase failure or after verification. A
	/// non-empty value makes VerifyIAP_Result send a purchase tracking event.
	/// </summary>
	private string trackingPid = string.Empty;
	#endregion

	#region System-method
	/// <summary>
	/// Activation only turns the GameObject on, which rebuilds the view through OnEnable.
	/// Deactivation clears LockReomteClose and then leaves the rest to the base class.
	/// </summary>
	public override void SetActiveRootPan (bool isActive)
	{
		if (isActive) {
			gameObject.SetActive (true);

		} else {
			LockReomteClose = false;
			base.SetActiveRootPan (isActive);
		}
	}

	/// <summary>
	/// Any API data update goes through OnClickClose. In the failure view that opens a confirm
	/// dialog instead of closing.
	/// </summary>
	public override void CustomUpdateApiData ()
	{
		OnClickClose ();
	}

	void Start ()
	{
		isStart = true;
		InitViewStart ();
	}

	void InitViewStart()
	{
		ResetObject ();
		AppStructs.KingOrderInfo kingOrderInfo = ServerConnectMgr.Instance.UserKingsOrderInfo;
		bool isSuccess = false;
		// Every state except -1 selects the countdown view; only -1 selects the failure view.
		if (kingOrderInfo.state != -1)
        {
			isSuccess = true;
		}

        // State 2 is sent once as an activation event and then overwritten with 1 on the shared
        // info, so reopening the panel does not send the event again.
        if (kingOrderInfo.state == 2)
        {
            ServerConnectMgr.Instance.SendTrackingKoderActivate();
            ServerConnectMgr.Instance.UserKingsOrderInfo.state = 1;
        }
        string progressCountText = string.Empty;
		if (isSuccess) {
			// -1 tells OnClickClose to close at once and tells OnDisable to bring back the menu
			// countdown.
			FailedIndex = -1;
			successObj.SetActive (true);
			// Called once directly so the digits show at once; the first InvokeRepeating tick only
			// comes after one second.
			UpdateKingsOrderTimer ();

			// Steps 21 to 23 show the minor free pass reward. Every other step shows the major
			// one, including steps that GetMissionString has no text for.
			if (kingOrderInfo.currentStep >= 21 && kingOrderInfo.currentStep <= 23) {
				missionSuccessGoldText.text = AppUtilities.GetDisplayChip (minorfreePassItem.realGiftCount);
			} else {
				missionSuccessGoldText.text = AppUtilities.GetDisplayChip (majorfreePassItem.realGiftCount);
			}
			progressCountText = "<color=#691818>(" + ServerConnectMgr.Instance.UserKingsOrderInfo.progressCnt.ToString() + "/" + ServerConnectMgr.Instance.UserKingsOrderInfo.completeCnt + ")</color>";
			InvokeRepeating ("UpdateKingsOrderTimer", 1f, 1f);
		} else {
			//game over part
			ServerConnectMgr.Instance.SendTrackingEvent ("KOrder Result", "Success", "false");
			kingsMissionIntroText.text = TableDataMgr.Instance.GetLocalizedTextFromKey("LK_063");
			// Steps 21 to 23 use detail panel 0 with a single price. Other steps use panel 1 with
			// a time-extension price and a free-pass price. buyCash goes through int.Parse, so a
			// non-numeric or oversized value throws here.
			if (kingOrderInfo.currentStep >= 21 && kingOrderInfo.currentStep <= 23) {
				FailedIndex = 0;
				missionFailedGoldText.text = AppUtilities.GetDisplayChip (minorfreePassItem.realGiftCount);
				missionFailedMoneyText01.text = "IDR " + AppUtilities.GetCommaNumber (int.Parse (minorfreePassItem.buyCash));
			} else {
				FailedIndex = 1;
				missionFailedGoldText.text = AppUtilities.GetDisplayChip (majorfreePassItem.realGiftCount);
				missionFailedTimeMoney.text = "IDR " + AppUtilities.GetCommaNumber (int.Parse (majortimeExtensionItem.buyCash));
				missionFailedMoneyText02.text = "IDR " + AppUtilities.GetCommaNumber (int.Parse (majorfreePassItem.buyCash));
			}
			FailedObj.SetActive (true);
			// FailedIndex can be 0 or 1, so FailedDetailObj needs at least two entries.
			FailedDetailObj [FailedIndex].SetActive (true);
			progressCountText = "<color=#cc0f00>(" + ServerConnectMgr.Instance.UserKingsOrderInfo.progressCnt.ToString() + "/" + ServerConnectMgr.Instance.UserKingsOrderInfo.completeCnt + ")</color>";
		}
		// For example, step 22 with progressCnt 3 and completeCnt 5 gives the LK_058 text, then "
		// - ", then a coloured "(3/5)". A step with no mission text leaves only " - " before the
		// count.
		missionDescriptionText.text = GetMissionString (ServerConnectMgr.Instance.UserKingsOrderInfo.currentStep) + " - " + progressCountText;
	}

	/// <summary>
	/// Hides both views, the strike lines and the sale labels before InitViewStart turns on the
	/// right ones. It then rescans the whole shop table; if a product id appears more than once,
	/// the last row wins.
	/// </summary>
	void ResetObject()
	{
		successObj.SetActive (false);
		FailedObj.SetActive (false);
		missionFailedMoneyLine01.gameObject.SetActive (false);
		missionFailedMoneyLine02.gameObject.SetActive (false);
		missionFailedMoneySaleText01.gameObject.SetActive (false);
		missionFailedMoneySaleText02.gameObject.SetActive (false);
		for (int i = 0; i < FailedDetailObj.Length; i++) {
			FailedDetailObj [i].SetActive (false);
		}

		for (int i = 0, count = TableDataMgr.Instance.TableData_ShopItemInfo.Count; i < count; i++) {
			if (TableDataMgr.Instance.TableData_ShopItemInfo[i].product == "12001") {
				minorfreePassItem = TableDataMgr.Instance.TableData_ShopItemInfo[i];
			}
			if (TableDataMgr.Instance.TableData_ShopItemInfo[i].product == "12002") {
				majortimeExtensionItem = TableDataMgr.Instance.TableData_ShopItemInfo[i];
			}
			if (TableDataMgr.Instance.TableData_ShopItemInfo[i].product == "12003") {
				majorfreePassItem = TableDataMgr.Instance.TableData_ShopItemInfo[i];
			}
		}
	}

	/// <summary>
	/// Stops the countdown. If the success view was shown and the order has not yet reached
	/// endDate, it re-enables the menu's out-game countdown so the timer stays visible after the
	/// panel closes.
	/// </summary>
	void OnDisable()
	{
		CancelInvoke ("UpdateKingsOrderTimer");
		if (FailedIndex == -1) {
			if (ServerConnectMgr.Instance.UserKingsOrderInfo.endDate > ServerConnectMgr.Instance.NowServerTime) {
				MenuController menuCtrl = UiRootMgr.Instance.GetRootPanUi ("Root_Menu") as MenuController;
				if (menuCtrl != null) {
					menuCtrl.kingsOrderOutGameCtrl.EnableFunction ();
				}
			}
		}
	}

	void OnEnable()
	{
		if (isStart) {
			InitViewStart ();
		}
	}
	#endregion

	#region IAP-method
	/// <summary>
	/// Callback for NativoMgr.InitIAP. It first hides the loading overlay shown by the button. On
	/// success it marks IAP ready, so later clicks skip initialisation, and starts the purchase of
	/// productItem under a new overlay. On failure it shows a confirm dialog whose positive answer
	/// opens a store page.
	/// </summary>
	private void InitIAP_Result (bool _result)
    {
        UiRootMgr.Instance.SetVisibleLoading(false);

        if (_result)
        {
            ServerConnectMgr.Instance.isReadyIAP = true;
            UiRootMgr.Instance.SetVisibleLoading(true);
            trackingPid = productItem.product;
            NativoMgr.Instance.PurchaseItem(productItem.product, Purchase_Result);
        }
        else
        {
            GOSLog.LogError("InitIAP Failed");
            UiRootMgr.Instance.Dialog.ShowConfirm(TableDataMgr.Instance.GetLocalizedTextFromKey("LB_048"), (bool _sResult) =>
            {
                if (_sResult == true)
                    Application.OpenURL("market://details?id=com.google.android.gms");
            }, TableDataMgr.Instance.GetLocalizedTextFromKey("LB_041"), "Cancel");
        }
    }

    /// <summary>
    /// Reads "result", "pid", "type", "oriJson", "sign" and "errCode" by key and parses them, so a
    /// missing key or a bad value throws. A subscription only logs. Any other successful purchase
    /// sends oriJson and sign for server verification.
    /// </summary>
    private void Purchase_Result (Dictionary<string, object> _purchaseInfo)
    {
        UiRootMgr.Instance.SetVisibleLoading(false);

        if (bool.Parse(_purchaseInfo["result"].ToString()) == true)
        {
            GOSLog.QAtoFileLog(string.Format("Purchase Success - {0}\n{1}", _purchaseInfo["pid"].ToString(), MiniJSON.Json.Serialize(_purchaseInfo)));
            if (_purchaseInfo["type"].ToString().Equals(ITEM_TYPE.ITEM_TYPE_SUBS))
                GOSLog.Log("=====Subscription Item Buy Complete=====");
            else
            {
                Dictionary<string, object> sendData = new Dictionary<string, object>();
                sendData.Add("oriJson", _purchaseInfo["oriJson"].ToString());
                sendData.Add("sign", _purchaseInfo["sign"].ToString());
                ServerConnectMgr.Instance.VerifyIAP(sendData, VerifyIAP_Result);
            }
        }
        else
        {
            int errCode = int.Parse(_purchaseInfo["errCode"].ToString());
            // Codes 1 and -1005 are logged as a user cancel and shown with LD_004; every other
            // code gets LD_017.
            if (errCode == 1 || errCode == -1005)
            {
                //KLP Server = 1, -1005
                UiRootMgr.Instance.Dialog.ShowAlert(TableDataMgr.Instance.GetLocalizedTextFromKey("LD_004"));
                GOSLog.Log("Consume Failed - User Canceled");
            }
            else
            {
                UiRootMgr.Instance.Dialog.ShowAlert(TableDataMgr.Instance.GetLocalizedTextFromKey("LD_017"));
                Debug.Log(string.Format("Purchase Failed - {0}", errCode));
            }
            trackingPid = string.Empty;
        }
    }

    /// <summary>
    /// On success it consumes the purchase and sends purchase tracking if trackingPid is still set.
    /// On failure it shows a dialog whose callback restarts the game whatever the answer.
    /// trackingPid is cleared on both paths, so tracking is sent at most once per purchase.
    /// </summary>
    private void VerifyIAP_Result (bool _resultVF, int _resultCode)
    {
        if (_resultVF == true)
        {
            NativoMgr.Instance.ConsumePurchaseItem(ConsumePurchase_Result);
            //tracking purch
            if (!string.IsNullOrEmpty(trackingPid))
                ServerConnectMgr.Instance.SendTrackingPurchaseKOder(trackingPid);

        }
        else
        {
            UiRootMgr.Instance.Dialog.ShowAlert(TableDataMgr.Instance.GetLocalizedTextFromKey("LD_006"), TableDataMgr.Instance.GetLocalizedTextFromKey("LD_005"), (bool _result) =>
            {
                UiRootMgr.Instance.RestartGame();
            }, TableDataMgr.Instance.GetLocalizedTextFromKey("LD_007"));
        }
        trackingPid = string.Empty;
    }

    /// <summary>
    /// The timeExtension flag on the shared order info picks the outcome. If it is true, the order
    /// goes back to IN_PROGRESS, the flag is cleared, and the dialog closes the panel and
    /// re-enables the menu countdown. If it is false, the free-pass reward is reported, the state
    /// becomes NOT_YET, and the dialog opens Root_Post. A failed consume leads to a restart dialog.
    /// </summary>
    private void ConsumePurchase_Result(Dictionary<string, object> _consumeInfo)
    {
        if (bool.Parse(_consumeInfo["result"].ToString()) == true)
        {
            GOSLog.Log(string.Format("Consume Success - {0}", _consumeInfo["pid"].ToString()));

            if (ServerConnectMgr.Instance.UserKingsOrderInfo.timeExtension)
            {
                ServerConnectMgr.Instance.UserKingsOrderInfo.state = (int)AppEnums.KingsOrderState.IN_PROGRESS;
                ServerConnectMgr.Instance.UserKingsOrderInfo.timeExtension = false;
                UiRootMgr.Instance.Dialog.ShowAlert(TableDataMgr.Instance.GetLocalizedTextFromKey("LK_070"), TableDataMgr.Instance.GetLocalizedTextFromKey("LK_069"), (bool _result) =>
                {
                    UiRootMgr.Instance.SetActiveRootPan("Pan_King_Mission", false);
                    MenuController menuCtrl = UiRootMgr.Instance.GetRootPanUi("Root_Menu") as MenuController;
                    if (menuCtrl != null)
                    {
                        menuCtrl.kingsOrderOutGameCtrl.EnableFunction();
                    }
                }, "OK");
            }
            else
            {
                long goldReward = 0;
                // Uses the same step rule as InitViewStart, applied to the step at the time of
                // consumption.
                if (ServerConnectMgr.Instance.UserKingsOrderInfo.currentStep >= 21 && ServerConnectMgr.Instance.UserKingsOrderInfo.currentStep <= 23)
                {
                    goldReward = minorfreePassItem.realGiftCount;
                }
                else
                {
                    goldReward = majorfreePassItem.realGiftCount;
                }

                ServerConnectMgr.Instance.UserKingsOrderInfo.state = (int)AppEnums.KingsOrderState.NOT_YET;
                string popupString = string.Format(TableDataMgr.Instance.GetLocalizedTextFromKey("LK_071"), AppUtilities.GetDisplayChip(goldReward));
                UiRootMgr.Instance.Dialog.ShowAlert(popupString, TableDataMgr.Instance.GetLocalizedTextFromKey("LK_066"), (bool _result) =>
                {
                    UiRootMgr.Instance.SetActiveRootPan("Pan_King_Mission", false);
                    UiRootMgr.Instance.SetActiveRootPan("Root_Post", true, (int)AppEnums.NoticeType.KO_ACTIVATING);
                }, TableDataMgr.Instance.GetLocalizedTextFromKey("LK_072"));
            }
        }
        else
        {
            int errCode = int.Parse(_consumeInfo["errCode"].ToString());
            if (errCode == (int)BillingResult.ITEM_NOT_OWNED)
                GOSLog.LogError("Consume Failed - ITEM_NOT_OWNED (Canceled Buy)");
            else
                GOSLog.LogError(string.Format("Consume Failed - {0}", errCode));

            UiRootMgr.Instance.Dialog.ShowAlert(TableDataMgr.Instance.GetLocalizedTextFromKey("LD_006"), TableDataMgr.Instance.GetLocalizedTextFromKey("LD_005"), (bool _result) =>
            {
                UiRootMgr.Instance.RestartGame();
            }, TableDataMgr.Instance.GetLocalizedTextFromKey("LD_007"));
        }
    }

    #endregion

    #region UI-method
    /// <summary>
    /// Splits the remaining time across four single-digit Text fields: tens and units of minutes,
    /// then of seconds. Minutes are capped at 99 to fit two digits. For example, 125 min 7 s left
    /// gives minute 99 and the digits 9, 9, 0, 7, while 45 min 30 s gives 4, 5, 3, 0. Once endDate
    /// is reached, every digit shows 0.
    /// </summary>
    void UpdateKingsOrderTimer()
	{

		TimeSpan timeSpan = ServerConnectMgr.Instance.UserKingsOrderInfo.endDate - ServerConnectMgr.Instance.NowServerTime;
		if (ServerConnectMgr.Instance.UserKingsOrderInfo.endDate <= ServerConnectMgr.Instance.NowServerTime) {
			missionSuccessTimeCount [0].text = "0";
			missionSuccessTimeCount [1].text = "0";
			missionSuccessTimeCount [2].text = "0";
			missionSuccessTimeCount [3].text = "0";
		} else {
			int minute = (int)timeSpan.TotalMinutes;
			if (minute > 99) {
				minute = 99;
			}
			string minutes = string.Format("{0:00}", minute);
			string seconds = string.Format("{0:00}", timeSpan.Seconds);
			missionSuccessTimeCount [0].text = minutes.Substring (0, 1);
			missionSuccessTimeCount [1].text = minutes.Substring (1, 1);
			missionSuccessTimeCount [2].text = seconds.Substring (0, 1);
			missionSuccessTimeCount [3].text = seconds.Substring (1, 1);
		}
	}

	/// <summary>
	/// Maps steps 21 to 23 and 31 to 33 to localized mission names; any other step returns an empty
	/// string.
	/// </summary>
	string GetMissionString(int _mission)
	{
		switch (_mission) {
			case 21:
				return TableDataMgr.Instance.GetLocalizedTextFromKey("LK_057");
			case 22:
				return TableDataMgr.Instance.GetLocalizedTextFromKey("LK_058");
			case 23:
				return TableDataMgr.Instance.GetLocalizedTextFromKey("LK_059");
			case 31:
				return TableDataMgr.Instance.GetLocalizedTextFromKey("LK_060");
			case 32:
				return TableDataMgr.Instance.GetLocalizedTextFromKey("LK_061");
			case 33:
				return TableDataMgr.Instance.GetLocalizedTextFromKey("LK_062");
			default:
				return string.Empty;       
		}
	}

	#endregion

	#region UI Event
	/// <summary>
	/// In the success view the panel closes immediately. In the failure view a confirm dialog
	/// restates the reward. A false answer records "Quit" and calls new_kingsorder_fail. Only when
	/// the reply's getResult equals SUCCESS does it hide the menu widget, set the state to NOT_YET
	/// and close the panel. A true answer records "Back" and keeps the panel open.
	/// </summary>
	public void OnClickClose()
	{	
		SoundPlayer.instance.PlayEFS("sound_common_button");
		if (FailedIndex == -1) {
			UiRootMgr.Instance.SetActiveRootPan ("Pan_King_Mission", false);
		} else {
			AppStructs.KingOrderInfo kingsOrderInfo = ServerConnectMgr.Instance.UserKingsOrderInfo;
			string goldString = string.Empty;
			if (kingsOrderInfo.currentStep >= 21 && kingsOrderInfo.currentStep <= 23)
			{
				goldString = AppUtilities.GetDisplayChip (minorfreePassItem.realGiftCount);
			}
			else
			{
				goldString = AppUtilities.GetDisplayChip (majorfreePassItem.realGiftCount);
			}
			string popupString = string.Format (TableDataMgr.Instance.GetLocalizedTextFromKey ("LK_068"), goldString);
			UiRootMgr.Instance.Dialog.ShowConfirm (popupString, TableDataMgr.Instance.GetLocalizedTextFromKey ("LK_067"), (_result) => {
                if (!_result)
                {
                    ServerConnectMgr.Instance.SendTrackingEvent("KOrder Ask Again", "Result", "Quit");
                    Dictionary<string, object> sendData = new Dictionary<string, object>();
                    ServerConnectMgr.Instance.RequestApiKLP("new_kingsorder_fail", sendData, (_reponseData) =>{
                        Dictionary<string, object> data = _reponseData["data"] as Dictionary<string, object>;
                        int result = int.Parse(data["getResult"].ToString());
                        if (result == (int)AppEnums.KingsOrderPurchaseResult.SUCCESS)
                        {
                            MenuController menuCtrl = UiRootMgr.Instance.GetRootPanUi("Root_Menu") as MenuController;
                            if (menuCtrl != null)
                            {
                                if (menuCtrl.kingsOrderOutGameCtrl.gameObject.activeSelf)
                                {
                                    menuCtrl.kingsOrderOutGameCtrl.DisableFunction();
                                }
                            }
                            kingsOrderInfo.state = (int)AppEnums.KingsOrderState.NOT_YET;
                            UiRootMgr.Instance.SetActiveRootPan("Pan_King_Mission", false);
                        }
                    }, false);
				}
                else
                    ServerConnectMgr.Instance.SendTrackingEvent ("KOrder Ask Again", "Result", "Back");
				}, TableDataMgr.Instance.GetLocalizedTextFromKey ("LI_019"), TableDataMgr.Instance.GetLocalizedTextFromKey ("LB_025"), true);
		}
	}

	/// <summary>
	/// Picks the minor free pass for failure view 0 and the major one otherwise. It refuses the
	/// purchase when the chips plus the reward would pass 999,999,999,999,999. The loading overlay
	/// shown here is hidden later by Purchase_Result or InitIAP_Result; if IAP is not ready, it
	/// initialises first and InitIAP_Result then buys productItem.
	/// </summary>
	public void OnClickFailedBtn1()
    {
		SoundPlayer.instance.PlayEFS("sound_common_button");
		if (FailedIndex == 0) {
			productItem = minorfreePassItem;
		} else {
			productItem = majorfreePassItem;
		}

        //check overflow
        if ((ServerConnectMgr.Instance.UserGameInfo.chips + productItem.realGiftCount) > 999999999999999L)
            UiRootMgr.Instance.Dialog.ShowAlert(TableDataMgr.Instance.GetLocalizedTextFromKey("LD_002"));
        else
        {
            UiRootMgr.Instance.SetVisibleLoading(true);
            if (ServerConnectMgr.Instance.isReadyIAP)
            {
                trackingPid = productItem.product;
                NativoMgr.Instance.PurchaseItem(productItem.product, Purchase_Result);
            }
            else
                NativoMgr.Instance.InitIAP(ServerConnectMgr.Instance.AppApiKey, InitIAP_Result);
        }
	}

	/// <summary>
	/// Always buys the time-extension item, whatever FailedIndex is, using the same
	/// ready-or-initialise flow as OnClickFailedBtn1.
	/// </summary>
	public void OnClickFailedBtn2()
	{
		SoundPlayer.instance.PlayEFS("sound_common_button");
		productItem = majortimeExtensionItem;
		UiRootMgr.Instance.SetVisibleLoading(true);
		if (ServerConnectMgr.Instance.isReadyIAP) {
            trackingPid = productItem.product;
            NativoMgr.Instance.PurchaseItem(productItem.product, Purchase_Result);
		} else {
			NativoMgr.Instance.InitIAP (ServerConnectMgr.Instance.AppApiKey, InitIAP_Result);
		}
	}


	#endregion
}
