using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShopController : RootPanUi {
    [SerializeField]
    GameObject scrollItem;

    [SerializeField]
    Text lbl_refillCount;
    [SerializeField]
    Text lbl_heartCount;
    [SerializeField]
    Button btn_refill;

    [SerializeField]
    ScrollRect scroll_Shop;
    [SerializeField]
    Transform Pool_shopItems;

    struct ITEM_TYPE
    {
        /// <summary>
        /// 인앱(일반) 아이템 (1회 구매)
        /// </summary>
        public const string ITEM_TYPE_INAPP = "inapp";
        /// <summary>
        /// 구독 아이템 (구독 서비스)
        /// </summary>
        public const string ITEM_TYPE_SUBS = "subs";
    }

    /// <summary>
    /// 트래킹 애널리틱스 구매 재화 아이템 고유 코드
    /// </summary>
    string trackingPid = string.Empty;
    /// <summary>
    /// IAP 초기화 미 완료 시 임시 백업용 탬프 변수.
    /// </summary>
    int Try_BuyShopItemIndex = -1;
    bool isStart = false;
    long selectGold;

    public override void SetActiveRootPan(bool isActive) {
        if (isActive) {
            // Product
            Dictionary<string, object> sendData = new Dictionary<string, object>();
            sendData.Add("ver", TableDataMgr.Instance.Version_ProductInfo.ToString());

            ServerConnectMgr.Instance.RequestApiKLP("new_product_info", sendData, GameProductItemInfoCheck, false);
        } else {
            base.SetActiveRootPan(isActive);
        }
    }

    private void GameProductItemInfoCheck(Dictionary<string, object> _reponseData) {
        Dictionary<string, object> resultData = _reponseData["data"] as Dictionary<string, object>;
        if (!bool.Parse(resultData["verChk"].ToString())) {
            AppUtilities.SaveBinaryFile(resultData, "product_info");
            TableDataMgr.Instance.SetDataProductInfo(resultData);
        }

        // Shopitem
        Dictionary<string, object> sendData = new Dictionary<string, object>();
        sendData.Add("ver", TableDataMgr.Instance.Version_ShopItemInfo.ToString());

        ServerConnectMgr.Instance.RequestApiKLP("new_shop_info", sendData, GameShopItemInfoCheck, false);
    }

    private void GameShopItemInfoCheck(Dictionary<string, object> _reponseData) {
        Dictionary<string, object> resultData = _reponseData["data"] as Dictionary<string, object>;
        if (!bool.Parse(resultData["verChk"].ToString())) {
            AppUtilities.SaveBinaryFile(resultData, "shopitem_info");
            TableDataMgr.Instance.SetDataShopItemInfo(resultData);
        }

        gameObject.SetActive(true);
    }

    void OnEnable()
    {
        if (isStart) {
            SetShopItemUI();
        }
    }


    void Start() {
        isStart = true;
        SetShopItemUI();
    }

    void SetShopItemUI() {
        // Component cached pool화
        int nChildCnt = scroll_Shop.content.childCount;
        for (int i = (nChildCnt - 1); 0 <= i; i--) {
            scroll_Shop.content.GetChild(i).SetParent(Pool_shopItems, false);
        }

        System.DateTime nowTime = ServerConnectMgr.Instance.NowServerTime;
        for (int i = 0, nListCnt = TableDataMgr.Instance.TableData_ShopItemInfo.Count; i < nListCnt; i++) {
            if (TableDataMgr.Instance.TableData_ShopItemInfo[i].div > 6) continue;
            if ((nowTime - TableDataMgr.Instance.TableData_ShopItemInfo[i].startDate).TotalSeconds > 0
                && (TableDataMgr.Instance.TableData_ShopItemInfo[i].endDate - nowTime).TotalSeconds > 0) {

                GameObject shopItemObj = GetShopItemObj();
                shopItemObj.transform.SetParent(scroll_Shop.content, false);
                shopItemObj.SendMessage("ScrollCellIndex", i);
            }
        }

        lbl_heartCount.text = ServerConnectMgr.Instance.UserGameInfo.hearts.ToString();
        SetRefillInfo();
    }

    void SetRefillInfo() {
        lbl_refillCount.text = ServerConnectMgr.Instance.UserGameInfo.leftChargeCount.ToString();
        // 'No refill' if the user has 0 gold OR less than minimum entry fee 
        // AND there are still remaining recharge counts.
        if (ServerConnectMgr.Instance.UserGameInfo.chips == 0
            || ServerConnectMgr.Instance.UserGameInfo.chips < ServerConnectMgr.Instance.RefillAbleMoney) {
            if (ServerConnectMgr.Instance.UserGameInfo.leftChargeCount > 0) {
                btn_refill.interactable = true;
            } else {
                btn_refill.interactable = false;
            }
        } else {
            btn_refill.interactable = false;
        }
    }

    GameObject GetShopItemObj() {
        if (0 < Pool_shopItems.childCount) {
            return Pool_shopItems.GetChild(0).gameObject;
        }

        return Instantiate(scrollItem);
    }

    public void ClickedShopItem(int _idx) {
        SoundPlayer.instance.PlayEFS("sound_common_button");

        if (Application.platform == RuntimePlatform.Android
            || Application.platform == RuntimePlatform.IPhonePlayer) {

            // Free Video(Ads)
            if (TableDataMgr.Instance.TableData_ShopItemInfo[_idx].div == 6) {
                if (ServerConnectMgr.Instance.UserGameInfo.leftWatchCount > 0) {
                    if (ServerConnectMgr.Instance.isRewardAdsLoaded) {
                        ServerConnectMgr.Instance.RequestApiKLP("new_user_video", null, CheckLeftVideoCountResult, false);
                    } else {
                        UiRootMgr.Instance.Dialog.ShowAlert(TableDataMgr.Instance.GetLocalizedTextFromKey("LD_011"));
                    }
                }
            } else {
                if (ServerConnectMgr.Instance.UserGameInfo.chips + TableDataMgr.Instance.TableData_ShopItemInfo[_idx].realGiftCount > 999999999999999) {
                    UiRootMgr.Instance.Dialog.ShowAlert(TableDataMgr.Instance.GetLocalizedTextFromKey("LD_002"));
                } else {
                    UiRootMgr.Instance.SetVisibleLoading(true);

                    if (ServerConnectMgr.Instance.isReadyIAP) {
                        trackingPid = TableDataMgr.Instance.TableData_ShopItemInfo[_idx].product;
                        selectGold = TableDataMgr.Instance.TableData_ShopItemInfo[_idx].realGiftCount;

                        NativoMgr.Instance.PurchaseItem(TableDataMgr.Instance.TableData_ShopItemInfo[_idx].product, Purchase_Result);
                    } else {
                        Try_BuyShopItemIndex = _idx;
                        NativoMgr.Instance.InitIAP(ServerConnectMgr.Instance.AppApiKey, InitIAP_Result);
                    }
                }
            }

        } else {
            // Free Video(Ads)
            if (TableDataMgr.Instance.TableData_ShopItemInfo[_idx].div == 6) {
                UiRootMgr.Instance.Dialog.ShowAlert("Editor is No Ads!!");
            } else {
                if (ServerConnectMgr.Instance.UserGameInfo.chips + TableDataMgr.Instance.TableData_ShopItemInfo[_idx].realGiftCount > 999999999999999) {
                    UiRootMgr.Instance.Dialog.ShowAlert(TableDataMgr.Instance.GetLocalizedTextFromKey("LD_002"),
                                                        TableDataMgr.Instance.TableData_ShopItemInfo[_idx].product);
                } else {
                    UiRootMgr.Instance.Dialog.ShowAlert(string.Format("Editor is No Pay No Ads!!\n{0}", TableDataMgr.Instance.TableData_ShopItemInfo[_idx].product));
                }
            }
        }
    }

    /// <summary>
    /// IAP 초기화 결과 콜백
    /// </summary>
    /// <param name="_result"></param>
    void InitIAP_Result(bool _result) {
        UiRootMgr.Instance.SetVisibleLoading(false);

        if (_result) {
            ServerConnectMgr.Instance.isReadyIAP = true;
            UiRootMgr.Instance.SetVisibleLoading(true);
            trackingPid = TableDataMgr.Instance.TableData_ShopItemInfo[Try_BuyShopItemIndex].product;
            selectGold = TableDataMgr.Instance.TableData_ShopItemInfo[Try_BuyShopItemIndex].realGiftCount;

            NativoMgr.Instance.PurchaseItem(TableDataMgr.Instance.TableData_ShopItemInfo[Try_BuyShopItemIndex].product, Purchase_Result);
        } else {
            GOSLog.LogError("InitIAP Failed");
            UiRootMgr.Instance.Dialog.ShowConfirm(
                TableDataMgr.Instance.GetLocalizedTextFromKey("LB_048"),
                (_sResult) => {
                    if (_sResult) {     // 설치
#if UNITY_ANDROID
                    Application.OpenURL("market://details?id=com.google.android.gms");
#elif UNITY_IOS
                    // iOS는 항상 설치.
                    Application.OpenURL("http://apple.co/2REkXcN");
#endif
                    }
                },
                TableDataMgr.Instance.GetLocalizedTextFromKey("LB_041"),
                "Cancel",
                false
            );
        }

        Try_BuyShopItemIndex = -1;
    }

    void Purchase_Result(Dictionary<string, object> _purchaseInfo) {
        UiRootMgr.Instance.SetVisibleLoading(false);

        if (bool.Parse(_purchaseInfo["result"].ToString())) {
            GOSLog.QAtoFileLog(string.Format("Purchase Success - {0}\n{1}", _purchaseInfo["pid"].ToString(), MiniJSON.Json.Serialize(_purchaseInfo)));

            if (_purchaseInfo["type"].ToString().Equals(ITEM_TYPE.ITEM_TYPE_SUBS)) {       // Subscription Item Buy(SNS)
                GOSLog.Log("=====Subscription Item Buy Complete=====");
            } else {
                Dictionary<string, object> sendData = new Dictionary<string, object>();
                sendData.Add("oriJson", _purchaseInfo["oriJson"].ToString());
                sendData.Add("sign", _purchaseInfo["sign"].ToString());

                ServerConnectMgr.Instance.VerifyIAP(sendData, VerifyIAP_Result);
            }

        } else {
            int errCode = int.Parse(_purchaseInfo["errCode"].ToString());
            if (errCode == 1 || errCode == -1005)   // 1 - 구매 Cancel, -1005 - User Cancel
            {
                UiRootMgr.Instance.Dialog.ShowAlert(TableDataMgr.Instance.GetLocalizedTextFromKey("LD_004"));
                GOSLog.Log("Consume Failed - User Canceled");
            } else {
                UiRootMgr.Instance.Dialog.ShowAlert(TableDataMgr.Instance.GetLocalizedTextFromKey("LD_017"));
                Debug.Log(string.Format("Purchase Failed - {0}", errCode));
            }

            trackingPid = string.Empty;
        }
    }

    void VerifyIAP_Result(bool _resultVF, int _resultCode) {
        if (_resultVF) {
            NativoMgr.Instance.ConsumePurchaseItem(ConsumePurchase_Result);

            if (!string.IsNullOrEmpty(trackingPid)) {
                ServerConnectMgr.Instance.SendTrackingPurchase(trackingPid, false);
            }

        } else {
            UiRootMgr.Instance.Dialog.ShowAlert(
                                TableDataMgr.Instance.GetLocalizedTextFromKey("LD_006"),        // Purchase Result
                                TableDataMgr.Instance.GetLocalizedTextFromKey("LD_005"),        // Purchase Verify Failed. The application will be terminated.
                                        (_result) => {
                                            UiRootMgr.Instance.RestartGame();
                                        }, TableDataMgr.Instance.GetLocalizedTextFromKey("LD_007"));
        }

        trackingPid = string.Empty;
    }

    void ConsumePurchase_Result(Dictionary<string, object> _consumeInfo) {
        if (bool.Parse(_consumeInfo["result"].ToString())) {
            GOSLog.Log(string.Format("Consume Success - {0}", _consumeInfo["pid"].ToString()));

            if (!ServerConnectMgr.Instance.UserGameInfo.memberGuest) {
                UiRootMgr.Instance.Dialog.ShowAlert(TableDataMgr.Instance.GetLocalizedTextFromKey("LD_003"));
            } else {
                UiRootMgr.Instance.Dialog.ShowLoginRecommendDialogConfirm(true, (_confirm) => {
                    if (_confirm) {
                        UiRootMgr.Instance.Dialog.ShowGotoLogin(null);
                    }
                }, selectGold);
            }
        } else {
            int errCode = int.Parse(_consumeInfo["errCode"].ToString());
            if (errCode == 8) {      // Google Play Error : ITEM_NOT_OWNED - 구매 Canceled
                GOSLog.LogError("Consume Failed - ITEM_NOT_OWNED (Canceled Buy)");
            } else {
                GOSLog.LogError(string.Format("Consume Failed - {0}", errCode));
            }

            UiRootMgr.Instance.Dialog.ShowAlert(
                                TableDataMgr.Instance.GetLocalizedTextFromKey("LD_006"),        // Purchase Result
                                TableDataMgr.Instance.GetLocalizedTextFromKey("LD_005"),        // Purchase Verify Failed. The application will be terminated.
                                        (_result) => {
                                            UiRootMgr.Instance.RestartGame();
                                        }, TableDataMgr.Instance.GetLocalizedTextFromKey("LD_007"));
        }
    }

    public void BtnClicked(Button _btn) {
        SoundPlayer.instance.PlayEFS("sound_common_button");

        // Close button
        if (_btn.name.Equals("btn_close")) {
            UiRootMgr.Instance.SetActiveRootPan("Root_Shop_New", false);
        }
        // Luch Bonus button
        else if (_btn.name.Equals("btn_lucky")) {
            if (0 < ServerConnectMgr.Instance.UserGameInfo.leftLuckyCount) {
                UiRootMgr.Instance.SetActiveRootPan("Root_Shop_New", false);
                UiRootMgr.Instance.SetActiveRootPan("Root_LuckyBonus", true);

                // Tracking
                ServerConnectMgr.Instance.SendTrackingEvent("Lucky Bonus", "Source", "Shop");
                ServerConnectMgr.Instance.SendTrackingHeartProperty();
                ServerConnectMgr.Instance.SendTrackingMoneyProperty();
            } else {
                UiRootMgr.Instance.ToastTooltip.ShowToast(TableDataMgr.Instance.GetLocalizedTextFromKey("LG_005"), 2.0f);    // 오늘 행운 보너스 기회는 모두 소진되었습니다.
            }
        }
        // re-fill
        else if (_btn.name.Equals("btn_refill")) {
            if (ServerConnectMgr.Instance.UserGameInfo.leftChargeCount > 0) {
                ServerConnectMgr.Instance.RequestApiKLP("new_refill_recv", null,
                                        UserRefillCheck, false);
            }
        }
    }

    void UserRefillCheck(Dictionary<string, object> _reponseData) {
        Dictionary<string, object> resultData = _reponseData["data"] as Dictionary<string, object>;

        ServerConnectMgr.Instance.UserGameInfo.leftChargeCount = int.Parse(resultData["leftCount"].ToString());
        ServerConnectMgr.Instance.UserGameInfo.chips = long.Parse(resultData["accChips"].ToString());

        // '충전 성공'
        UiRootMgr.Instance.ToastTooltip.ShowToast(TableDataMgr.Instance.GetLocalizedTextFromKey("LD_015"), 2f);

        // Tracking
        ServerConnectMgr.Instance.SendTrackingEvent("Refill");
        Amplitude.Instance.addUserProperty("Refill", 1);
        ServerConnectMgr.Instance.SendTrackingMoneyProperty();

        SetRefillInfo();
    }

    void CheckLeftVideoCountResult(Dictionary<string, object> _reponseData) {
        Dictionary<string, object> resultData = _reponseData["data"] as Dictionary<string, object>;

        int nshotWatchCnt = ServerConnectMgr.Instance.UserGameInfo.leftWatchCount;
        ServerConnectMgr.Instance.UserGameInfo.leftWatchCount = int.Parse(resultData["leftVideoCnt"].ToString());

        if (nshotWatchCnt != ServerConnectMgr.Instance.UserGameInfo.leftWatchCount) {
            for (int i = 0, nCnt = scroll_Shop.content.childCount; i < nCnt; i++) {
                scroll_Shop.content.GetChild(i).SendMessage("AdsScrollRefresh");
            }
        }

        if (0 < ServerConnectMgr.Instance.UserGameInfo.leftWatchCount) {
            ServerConnectMgr.Instance.ShowRewarded(RewardVideoCheck);
        }
    }

    void RewardVideoCheck(bool _result) {
        if (_result) {
            ServerConnectMgr.Instance.UserGameInfo.leftWatchCount--;

            for (int i = 0, nCnt = scroll_Shop.content.childCount; i < nCnt; i++) {
                scroll_Shop.content.GetChild(i).SendMessage("AdsScrollRefresh");
            }
        } else {
            UiRootMgr.Instance.ToastTooltip.ShowToast("RewardAds Closed(Cancel)", 2f, false);
        }
    }
}
