/*
 * Fills one recycled row of the gift mail list from ServerConnectMgr.Data_GiftMailList. Product
 * ids starting with C, S or H carry their amount after the first character. Other ids are looked
 * up in TableData_ProductInfo, where div picks the icon and sType the reward kind. The reward
 * kind, kept in giftType, sets the reward icon, the amount formatting and the effect played when
 * the claim button passes the index to PostController. Expiry shows a day count, or an
 * hours:minutes countdown refreshed every 5 seconds.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ScrollItem_MailGift : MonoBehaviour
{
    [SerializeField] Image giftIcon;
    [SerializeField] Sprite[] giftIconSprites;
    [SerializeField] Text descriptionText;

    [SerializeField] Text dateInfoText;

    [SerializeField] Image rewardIcon;
    [SerializeField] Sprite[] rewardIconSprites;
    [SerializeField] Text rewardCount;

    private PostController _cashedPostController;
    private PostController Root_PostController
    {
        get
        {
            if (_cashedPostController == null)
            {
                GameObject objPostRoot = UiRootMgr.Instance.GetRootGameObject("Root_Post");

                if (objPostRoot != null)
                {
                    _cashedPostController = objPostRoot.GetComponent<PostController>();
                }
            }
            return _cashedPostController;
        }
    }

    int giftType = 0;
    int nowIdx = -1;

    void OnDisable()
    {
        CancelInvoke("CheckLeftExpireTime");
    }

    /// <summary>
    /// Maps a product div code to an icon slot. Codes without a case, such as the 100 passed for
    /// C/S/H products, use slot 6.
    /// </summary>
    Sprite GetGiftIcon(int _spriteIndex)
    {
        switch (_spriteIndex)
        {
            case 1://coin

                return giftIconSprites[3];
            case 11: //heart

                return giftIconSprites[1];
            case 12: //heart

                return giftIconSprites[2];
            case 14: //ticket

                return giftIconSprites[8];
            case 15: //megaball

                return giftIconSprites[7];
            case 16: //ticket NoExpire

                return giftIconSprites[9];
            default: //default

                return giftIconSprites[6];
        }
    }

    /// <summary>
    /// Kind 3 uses slot 1, and every other kind, including 1, uses slot 0.
    /// </summary>
    Sprite GetRewardIcon(int _spriteIndex)
    {
        switch (_spriteIndex)
        {
            case 1:
                return rewardIconSprites[0];
            case 3:
                return rewardIconSprites[1];
            default:
                return rewardIconSprites[0];
        }
    }

    public void ScrollCellIndex(int _idx)
    {
        //default init giftType
        giftType = 0;        

        // Cancels the countdown from the previous binding, since the day-count branch below starts
        // none.
        CancelInvoke("CheckLeftExpireTime");

        if (Root_PostController != null)
        {
            if (ServerConnectMgr.Instance.Data_GiftMailList.Count > _idx)
            {
                nowIdx = _idx;

                AppStructs.MailPostData tempMailData = ServerConnectMgr.Instance.Data_GiftMailList[_idx];

                // For direct grants the first character is the kind and the rest is the amount.
                // "H500" gives giftType 3 and amount 500, while "C1000" or "S1000" gives giftType
                // 1, with 1000 formatted using the extra true argument.
                if (tempMailData.productId.Substring(0, 1).Equals("C") || tempMailData.productId.Substring(0, 1).Equals("S") || tempMailData.productId.Substring(0, 1).Equals("H"))//조물딱..
                {
                    giftIcon.sprite = GetGiftIcon(100);

                    if (tempMailData.productId.Substring(0, 1).Equals("H"))
                    {
                        giftType = 3;
                        rewardCount.text = AppUtilities.GetDisplayChip(long.Parse(tempMailData.productId.Substring(1)));
                    }
                    else
                    {
                        giftType = 1;
                        rewardCount.text = AppUtilities.GetDisplayChip(long.Parse(tempMailData.productId.Substring(1)), true);
                    }

                    //기프트 타입체크
                    rewardIcon.sprite = GetRewardIcon(giftType);
                }
                else
                {
                    //Product List에서 정보가줌.
                    AppStructs.ProductInfo currentProductInfo = TableDataMgr.Instance.TableData_ProductInfo[tempMailData.productId];

                    giftIcon.sprite = GetGiftIcon(currentProductInfo.div);//이걸 ..tempMailData.productId.Substring(0,2)..대신  ProductInfo.div컬럼으로 type을 체크하면 됩니다.

                    //기프트 타입체크
                    giftType = currentProductInfo.sType;
                    rewardIcon.sprite = GetRewardIcon(currentProductInfo.sType);

                    // Kind 3 amounts are formatted without the second argument, the same split as
                    // in the C/S/H branch.
                    if (giftType == 3)
                        rewardCount.text = AppUtilities.GetDisplayChip(currentProductInfo.giftCount);
                    else
                        rewardCount.text = AppUtilities.GetDisplayChip(currentProductInfo.giftCount, true);
                }

                string subject = tempMailData.subject;
                // Subjects over 30 characters keep their first 26 plus "...", so 40 characters
                // become 29.
                if (30 < subject.Length)//사이스에 맞게 수정
                {
                    subject = subject.Substring(0, 26);
                    subject = string.Format("{0}{1}", subject, "...");
                }
                descriptionText.text = subject;

                TimeSpan tempTimeSpanLeft = tempMailData.expireDate - ServerConnectMgr.Instance.NowServerTime;

                // More than a day left shows only a localized day count with no timer. Under a
                // day, a 5-second countdown of hours and minutes starts.
                if (0 < tempTimeSpanLeft.Days)
                {
                    dateInfoText.text = string.Format(TableDataMgr.Instance.GetLocalizedTextFromKey("LH_019"), tempTimeSpanLeft.Days);
                }
                else
                {
                    CheckLeftExpireTime();
                    InvokeRepeating("CheckLeftExpireTime", 5f, 5f);
                }
            }
            else
            {
                GOSLog.LogError(string.Format("ScrollCellIndex Err : ServerConnectMgr.Instance.Data_GiftMailList None Exist Index = {0}", _idx));
            }
        }
        else
        {
            GOSLog.LogError("ScrollCellIndex Err : Root_Post is Null");
        }
    }

    void CheckLeftExpireTime()//남은시간 체크
    {
        if (nowIdx > -1)
        {
            // Only Hours and Minutes are shown, since this timer starts only when less than a day
            // remained at binding.
            TimeSpan tempTimeSpanLeft = ServerConnectMgr.Instance.Data_GiftMailList[nowIdx].expireDate - ServerConnectMgr.Instance.NowServerTime;

            dateInfoText.text = string.Format("{0:D2}:{1:D2}", tempTimeSpanLeft.Hours, tempTimeSpanLeft.Minutes);
        }
        else
        {
            CancelInvoke("CheckLeftExpireTime");
        }
    }

    public void OnBtnClicked(Button _btn)
    {
        SoundPlayer.instance.PlayEFS("sound_common_button");//UI버튼

        // The claim goes by index. The effect depends on giftType: gold for 1, heart for 3, and
        // none otherwise.
        Root_PostController.GetGiftMailItem(nowIdx);

        if (giftType == 1)
            UiRootMgr.Instance.GetEff.ShowGetGoldEff(_btn.transform);
        else if (giftType == 3)
            UiRootMgr.Instance.GetEff.ShowGetHeartEff(_btn.transform);
    }
}
