/*
 * Fills one shop row from TableDataMgr.Instance.TableData_ShopItemInfo at the index passed to
 * ScrollCellIndex, and forwards clicks to the ShopController on the Root_Shop_New object. The
 * row's div value picks the background and the layout. Div 6 is a rewarded-ad row driven by the
 * user's leftWatchCount, while other values show amount, sale and price. Div 1 also runs two
 * repeating timers for a hot-deal countdown. AdsScrollRefresh updates an ad row's watch count
 * without binding it again.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class ScrollItem_Shop : MonoBehaviour
{
    [SerializeField]
    Button btn_shopItem;
    [SerializeField]
    List<GameObject> bgList;
    [SerializeField]
    Text lbl_product;
    [SerializeField]
    Text lbl_gold;
    [SerializeField]
    Text lbl_sale;
    [SerializeField]
    Text lbl_saleShadow;
    [SerializeField]
    Text lbl_cash;
    [SerializeField]
    Text lbl_cashShadow;

    [SerializeField]
    Text lbl_Watch;
    [SerializeField]
    Text lbl_leftWatchCount;
    [SerializeField]
    Text lbl_leftHotTime;

    [SerializeField]
    LocalizeText lblz_RewardAds;

    [SerializeField]
    GameObject Pan_ItemInfo;
    [SerializeField]
    GameObject Pan_Sale;
    [SerializeField]
    GameObject Obj_imgHotDeal;
    [SerializeField]
    GameObject Pan_LeftHotTime;

    [SerializeField]
    GameObject Obj_WatchDisable;
    [SerializeField]
    Image img_Click;
    [SerializeField]
    Image img_GoldType;
    [SerializeField]
    List<Sprite> GoldIconList;

    [SerializeField]
    Text normalSaleText;

    int nowIndex = -1;

    /// <summary>
    /// Write-only setters that keep each label and its shadow copy showing the same text.
    /// </summary>
    string SaleText
    {
        set { lbl_sale.text = lbl_saleShadow.text = value; }
    }
    string CashText
    {
        set { lbl_cash.text = lbl_cashShadow.text = value; }
    }

    ShopController _cashingShopController = null;
    /// <summary>
    /// Found and cached on first use. Returns null while Root_Shop_New cannot be found.
    /// </summary>
    ShopController Root_Shop
    {
        get
        {
            if (_cashingShopController == null)
            {
                GameObject t_Root_Shop = UiRootMgr.Instance.GetRootGameObject("Root_Shop_New");
                if (t_Root_Shop != null)
                {
                    _cashingShopController = t_Root_Shop.GetComponent<ShopController>();
                }
            }
            return _cashingShopController;
        }
    }

    // Scroller에서 
    public void ScrollCellIndex(int _idx)
    {
        // Cancels any hot-deal timers left by an earlier div 1 binding before this row takes a new
        // item.
        CancelInvoke();
        nowIndex = _idx;

        int max = bgList.Count;
        for (int i = 0; i < max; i++)
        {
            if (bgList[i] == null)
            {
                continue;
            }
            // Only the background at index div - 1 is shown, so div 6 shows bgList[5]. Null
            // entries are skipped, and a div outside the list leaves every background hidden.
            if (i == TableDataMgr.Instance.TableData_ShopItemInfo[_idx].div - 1)
            {
                bgList[i].gameObject.SetActive(true);
            }
            else
            {
                bgList[i].gameObject.SetActive(false);
            }
        }
        normalSaleText.gameObject.SetActive(false);

        Pan_ItemInfo.SetActive(false);
        Pan_Sale.SetActive(false);
        // Ad rows keep both info panels hidden. With no watches left, the button is disabled and
        // the texts are greyed out.
        if (TableDataMgr.Instance.TableData_ShopItemInfo[_idx].div == 6)
        {
            img_Click.color = new Color32(0, 255, 255, 255);

            lbl_leftWatchCount.text = ServerConnectMgr.Instance.UserGameInfo.leftWatchCount.ToString();
            lblz_RewardAds.SetLocalizedTextArguments(AppUtilities.GetDisplayChip(TableDataMgr.Instance.VideoRewardGold));
            if (ServerConnectMgr.Instance.UserGameInfo.leftWatchCount == 0)
            {
                Obj_WatchDisable.SetActive(true);
                btn_shopItem.interactable = false;
                lbl_Watch.color = new Color32(75, 75, 75, 255);
                lbl_leftWatchCount.color = new Color32(138, 138, 138, 255);
            }
            else
            {
                Obj_WatchDisable.SetActive(false);
                btn_shopItem.interactable = true;

                lbl_Watch.color = new Color32(41, 59, 151, 255);
                lbl_leftWatchCount.color = new Color32(255, 255, 255, 255);
            }
        }
        else
        {
            img_Click.color = new Color32(255, 255, 0, 255);
            Obj_WatchDisable.SetActive(false);
            btn_shopItem.interactable = true;

            if (TableDataMgr.Instance.TableData_ShopItemInfo[_idx].div == 1)
            {
                // Both timers run until the next ScrollCellIndex cancels them. The first starts
                // after 1 s and the second after 1.5 s.
                InvokeRepeating("CheckLeftHotTime", 1f, 1f);
                InvokeRepeating("ChangeHotTimeObject", 1.5f, 1.5f);
            }
            if (TableDataMgr.Instance.TableData_ShopItemInfo[_idx].sPercent > 0)
            {
                // sType 1 uses the plain text badge, sized at 30 plus 10 per character. "+15%" has
                // 4 characters, which gives 70 by 36. Any other sType uses the Pan_Sale panel.
                if (TableDataMgr.Instance.TableData_ShopItemInfo[_idx].sType == 1)
                {
                    normalSaleText.gameObject.SetActive(true);
                    normalSaleText.text = string.Format("+{0}%", TableDataMgr.Instance.TableData_ShopItemInfo[_idx].sPercent);
                    normalSaleText.rectTransform.sizeDelta = new Vector2(30 + normalSaleText.text.Length * 10, 36);
                }
                else
                {
                    Pan_Sale.SetActive(true);
                    SaleText = string.Format("+{0}%", TableDataMgr.Instance.TableData_ShopItemInfo[_idx].sPercent);

                }
            }
            lbl_product.text = AppUtilities.GetCommaNumber(TableDataMgr.Instance.TableData_ShopItemInfo[_idx].realGiftCount);

            if (TableDataMgr.Instance.TableData_ShopItemInfo[_idx].div == 5)
            {
                // icon counts from 1, so icon 2 picks GoldIconList[1]. An icon of 0 or less falls
                // back to the first sprite.
                if (TableDataMgr.Instance.TableData_ShopItemInfo[_idx].icon > 0)
                {
                    img_GoldType.sprite = GoldIconList[TableDataMgr.Instance.TableData_ShopItemInfo[_idx].icon - 1];
                }
                else
                {
                    img_GoldType.sprite = GoldIconList[0];

                }
            }

            // When the original amount differs from the delivered one, both are shown and the
            // product label sits at y -3. With a single amount, the label moves to y -9.
            if (TableDataMgr.Instance.TableData_ShopItemInfo[_idx].oriGiftCnt != TableDataMgr.Instance.TableData_ShopItemInfo[_idx].realGiftCount)
            {
                lbl_gold.gameObject.SetActive(true);
                lbl_gold.text = AppUtilities.GetCommaNumber(TableDataMgr.Instance.TableData_ShopItemInfo[_idx].oriGiftCnt);

                lbl_product.rectTransform.anchoredPosition = new Vector2(lbl_product.rectTransform.anchoredPosition.x, -3f);
            }
            else
            {
                lbl_gold.gameObject.SetActive(false);
                lbl_product.rectTransform.anchoredPosition = new Vector2(lbl_product.rectTransform.anchoredPosition.x, -9f);
            }
            // buyCash must hold a plain integer, because int.Parse throws otherwise.
            CashText = string.Format("IDR {0}", AppUtilities.GetCommaNumber(int.Parse(TableDataMgr.Instance.TableData_ShopItemInfo[_idx].buyCash)));
            Pan_ItemInfo.SetActive(true);
        }

    }


    /// <summary>
    /// Only reads leftWatchCount again for an ad row. Other rows, and rows not yet bound (index
    /// below 0), are left as they are.
    /// </summary>
    public void AdsScrollRefresh()
    {
        if (nowIndex < 0)
        {
            return;
        }
        if (TableDataMgr.Instance.TableData_ShopItemInfo[nowIndex].div == 6)
        {

            img_Click.color = new Color32(0, 255, 255, 255);
            lbl_leftWatchCount.text = ServerConnectMgr.Instance.UserGameInfo.leftWatchCount.ToString();



            if (ServerConnectMgr.Instance.UserGameInfo.leftWatchCount == 0)
            {
                Obj_WatchDisable.SetActive(true);
                btn_shopItem.interactable = false;

                lbl_Watch.color = new Color32(75, 75, 75, 255);
                lbl_leftWatchCount.color = new Color32(138, 138, 138, 255);
            }
            else
            {
                Obj_WatchDisable.SetActive(false);
                btn_shopItem.interactable = true;

                lbl_Watch.color = new Color32(41, 59, 151, 255);
                lbl_leftWatchCount.color = new Color32(255, 255, 255, 255);
            }
        }
    }


    public void BtnClicked()
    {
        if (nowIndex <= -1)
        {
            return;
        }

        SoundPlayer.instance.PlayEFS("sound_common_button");

        Root_Shop.ClickedShopItem(nowIndex);
    }

    /// <summary>
    /// Counts down to the item's endDate and changes nothing once that date has passed. With days
    /// left it shows the day count, capped at 99, and stops its own repeat, so that text stays
    /// until the next binding. Under a day it shows hours:minutes, so 2 h 5 min reads "02:05".
    /// Under an hour it shows minutes:seconds, so 4 min 9 s reads "04:09".
    /// </summary>
    void CheckLeftHotTime()
    {
        TimeSpan leftTimeSpan = TableDataMgr.Instance.TableData_ShopItemInfo[nowIndex].endDate - ServerConnectMgr.Instance.NowServerTime;

        if (leftTimeSpan.TotalSeconds < 0)
            return;
        if (leftTimeSpan.Days > 0)
        {
            if (leftTimeSpan.Days > 99)
            {
                lbl_leftHotTime.text = "<size=12>99Days</size>";
            }
            else
            {
                lbl_leftHotTime.text = string.Format("<size=12>{0}Days</size>", leftTimeSpan.Days);
            }
            CancelInvoke("CheckLeftHotTime");
        }
        else if (leftTimeSpan.Hours > 0)
        {
            lbl_leftHotTime.text = string.Format("{0:00}:{1:00}", leftTimeSpan.Hours, leftTimeSpan.Minutes);
        }
        else
        {
            lbl_leftHotTime.text = string.Format("{0:00}:{1:00}", leftTimeSpan.Minutes, leftTimeSpan.Seconds);
        }
    }
    /// <summary>
    /// Swaps the hot-deal image and the countdown panel. The image copies the panel's old state
    /// before the panel flips, so after the first call exactly one of the two is visible.
    /// </summary>
    void ChangeHotTimeObject()
    {
        Obj_imgHotDeal.SetActive(Pan_LeftHotTime.activeSelf);
        Pan_LeftHotTime.SetActive(!Pan_LeftHotTime.activeSelf);
    }
}
