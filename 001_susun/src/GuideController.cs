/*
 * Drives a paged tutorial panel where tab toggles and left/right buttons pick a page from
 * Trans_GuideList. GuideChange slides the chosen page in on one of two background rects while the
 * other background slides out. Pages that are not on screen are parked under Trans_Pan_PoolGuide
 * and are moved onto a background only while shown. nowGuideIndex and isGuideChanging are shared
 * by every input handler: nowGuideIndex changes only once a slide finishes, and until then
 * isGuideChanging makes the handlers drop new input. Start fills the payout labels from table
 * data, and opening the panel rewinds it to the first page.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using GameDefines;

public class GuideController : RootPanUi
{
    [SerializeField] List<Toggle>           Toggle_TabList;
    [SerializeField] List<Transform>        Trans_GuideList;
    [SerializeField] List<RectTransform>    RectTrans_BgList;
    [SerializeField] Transform              Trans_Pan_PoolGuide;

    [SerializeField] Button btn_left, btn_right;
    /// <summary>
    /// First page index of each tab, in Toggle_TabList order. Tab i covers pages from its entry up
    /// to the next entry, and the last tab runs to the end of Trans_GuideList. With these values,
    /// page 6 belongs to tab 2, which covers pages 5 and 6.
    /// </summary>
    int[] subPageStartIndex = { 0, 2, 5, 7, 8 };

    /// <summary>
    /// Index number of the current guide
    /// </summary>
    [SerializeField] int nowGuideIndex;

    /// <summary>
    /// Is the guide screen changing?
    /// </summary>
    [SerializeField] bool isGuideChanging;

    [SerializeField] Text lbl_RateRoyalDragon, lbl_RateDragon, lbl_Rate4Triple, lbl_Rate6Pairs, lbl_Rate3Straight, lbl_Rate3Flush;
    [SerializeField] Text lbl_RateRoyalFlush_M, lbl_RateRoyalFlush_B, lbl_RateStrFlush_M, lbl_RateStrFlush_B, lbl_Rate4Kind_M, lbl_Rate4Kind_B, lbl_RateFullHouse_M, lbl_RateTriple_F;
    void Start()
    {
        // Each label shows "X" followed by the table value, looked up by the hand enum's name, so
        // the table keys must match those names exactly.
        lbl_RateRoyalDragon.text = string.Format("X{0}", TableDataMgr.Instance.TableData_SpecialHandRate[HandsName.RoyalDragon.ToString()]);
        lbl_RateDragon.text = string.Format("X{0}", TableDataMgr.Instance.TableData_SpecialHandRate[HandsName.Dragon.ToString()]);
        lbl_Rate4Triple.text = string.Format("X{0}", TableDataMgr.Instance.TableData_SpecialHandRate[HandsName.FourThrice.ToString()]);
        lbl_Rate6Pairs.text = string.Format("X{0}", TableDataMgr.Instance.TableData_SpecialHandRate[HandsName.SixPairs.ToString()]);
        lbl_Rate3Straight.text = string.Format("X{0}", TableDataMgr.Instance.TableData_SpecialHandRate[HandsName.ThreeStraights.ToString()]);
        lbl_Rate3Flush.text = string.Format("X{0}", TableDataMgr.Instance.TableData_SpecialHandRate[HandsName.ThreeFlushes.ToString()]);

        // The bonus table is indexed first by a number and then by hand name: the _M labels read
        // index 1, the _B labels read index 2 and lbl_RateTriple_F reads index 0.
        lbl_RateRoyalFlush_M.text   = string.Format("X{0}", TableDataMgr.Instance.TableData_BonusHandRate[1][HandsName.RoyalFlush.ToString()]);
        lbl_RateRoyalFlush_B.text   = string.Format("X{0}", TableDataMgr.Instance.TableData_BonusHandRate[2][HandsName.RoyalFlush.ToString()]);
        lbl_RateStrFlush_M.text     = string.Format("X{0}", TableDataMgr.Instance.TableData_BonusHandRate[1][HandsName.StraightFlush.ToString()]);
        lbl_RateStrFlush_B.text     = string.Format("X{0}", TableDataMgr.Instance.TableData_BonusHandRate[2][HandsName.StraightFlush.ToString()]);
        lbl_Rate4Kind_M.text        = string.Format("X{0}", TableDataMgr.Instance.TableData_BonusHandRate[1][HandsName.FourOfaKind.ToString()]);
        lbl_Rate4Kind_B.text        = string.Format("X{0}", TableDataMgr.Instance.TableData_BonusHandRate[2][HandsName.FourOfaKind.ToString()]);
        lbl_RateFullHouse_M.text    = string.Format("X{0}", TableDataMgr.Instance.TableData_BonusHandRate[1][HandsName.FullHouse.ToString()]);
        lbl_RateTriple_F.text       = string.Format("X{0}", TableDataMgr.Instance.TableData_BonusHandRate[0][HandsName.ThreeOfaKind.ToString()]);

    }

    public override void SetActiveRootPan(bool isActive)
    {
        if (isActive)
        {
            // Reopening the panel after leaving it on a later page snaps back to page 0 with no
            // animation. That change reports TPage00 itself, before TPage01 is sent below.
            if (nowGuideIndex > 0)
            {
                GuideChange(-1, 0, true);
            }

            ServerConnectMgr.Instance.SendTrackingEvent("OnBoarding - Game Tutorial", "Tutorial", "TPage01");
        }
        base.SetActiveRootPan(isActive);
    }

    public void ToggleClick(Toggle _tog)
    {
        SoundPlayer.instance.PlayEFS("sound_common_button");
        // A click during a running slide is ignored, although its sound has already played above.
        if (isGuideChanging)
        {
            return;
        }

        for (int i = 0, count = Toggle_TabList.Count; i < count; ++i)
        {
            if (Toggle_TabList[i].Equals(_tog))
            {
                // Jumps to the tab's first page, sliding forward or backward depending on where
                // that page lies relative to the current one. If the current page is already the
                // tab's first page, nothing happens.
                if (nowGuideIndex != subPageStartIndex[i])
                {
                    if (nowGuideIndex < subPageStartIndex[i])
                        GuideChange(1, subPageStartIndex[i]);
                    else
                        GuideChange(-1, subPageStartIndex[i]);
                }
                break;
            }
        }
    }

    public void BtnClicked(Button _btn)
    {
        SoundPlayer.instance.PlayEFS("sound_common_button");
        // Buttons are told apart by GameObject name, so renaming them in the scene breaks this
        // dispatch.
        if (_btn.name.Equals("btn_guideClose"))
        {
            ServerConnectMgr.Instance.SendTrackingEvent("OnBoarding - Game Tutorial", "Tutorial", "Finish");
            UiRootMgr.Instance.SetActiveRootPan(gameObject.name, false);
        }
        else if (_btn.name.Equals("btn_left"))
        {
            // These edge checks keep a default step inside 0 .. Count - 1 and drop clicks while a
            // slide is running.
            if (isGuideChanging || nowGuideIndex == 0)
                return;
            GuideChange(-1);
        }
        else if (_btn.name.Equals("btn_right"))
        {
            if (isGuideChanging || nowGuideIndex == Trans_GuideList.Count - 1)
                return;
            GuideChange(1);
        }
    }

    /// <summary>
    /// Changing guide screen
    /// </summary>
    /// <param name="_shift">Direction of changing, -1: previous screen, 1: next screen</param>
    /// <param name="_nextIndex">The index of the guide screen to change, -1: default change</param>
    void GuideChange(int _shift, int _nextIndex = -1, bool _immediately = false)
    {
        // LockReomteClose and isGuideChanging stay true until the outgoing page is pooled. That
        // happens at once when _immediately is set, and otherwise in the tween's completion
        // callback.
        LockReomteClose = true;

        isGuideChanging = true;

        int nextIndex = _nextIndex;

        int comeOutBgIndex = 1;
        float anchorMoveDist = 0;
        // Any _shift other than -1 counts as forward. Forward pages enter from +800 while the old
        // page leaves toward -800, and backward moves mirror this.
        if (_shift != -1) // NEXT
        {
            anchorMoveDist = 800f;
            // A forward move always leaves a previous page, so left is shown. Right is hidden when
            // the step lands on the last page; with 10 pages, a step from page 8 reaches page 9.
            btn_left.gameObject.SetActive(true);

            // Deactivate right button on last guide screen
            if (nowGuideIndex >= Trans_GuideList.Count - 2)
                btn_right.gameObject.SetActive(false);

            if (_nextIndex == -1)   // Default NEXT
                nextIndex = nowGuideIndex + 1;

            // A tab jump straight to the last page hides the right button as well.
            if (_nextIndex == Trans_GuideList.Count - 1)
                btn_right.gameObject.SetActive(false);
        }
        else  // PREV
        {
            anchorMoveDist = -800f;
            // This mirrors the forward case: right is shown, and left is hidden when a step from
            // page 1 or a jump reaches page 0.
            btn_right.gameObject.SetActive(true);

            // Deactivate left button on first guide screen
            if (nowGuideIndex <= 1)
                btn_left.gameObject.SetActive(false);

            if (_nextIndex == -1)   // Default PREV
                nextIndex = nowGuideIndex - 1;

            if (_nextIndex == 0)
                btn_left.gameObject.SetActive(false);
        }

        int useBgIndex = 0;
        // The two backgrounds take turns. If the one at index 1 is empty it receives the incoming
        // page; otherwise index 0 does and index 1 slides out. The outgoing background is expected
        // to hold the current page as its first child, and that child is pooled at the end.
        if (RectTrans_BgList[1].childCount == 0)   // If it's an empty BG
        {
            useBgIndex = 1;
            comeOutBgIndex = 0;
        }
        Trans_GuideList[nextIndex].SetParent(RectTrans_BgList[useBgIndex], false);
        RectTrans_BgList[useBgIndex].gameObject.SetActive(true);

        // Turns on only the tab whose range contains nextIndex, so the tabs also follow button
        // steps.
        for (int i = 0, count = subPageStartIndex.Length; i < count; ++i)
        {
            int endIndex = 0;
            if (i + 1 < subPageStartIndex.Length)
                endIndex = subPageStartIndex[i + 1];
            else
                endIndex = Trans_GuideList.Count;

            if (nextIndex >= subPageStartIndex[i] && nextIndex < endIndex)
                Toggle_TabList[i].isOn = true;
            else
                Toggle_TabList[i].isOn = false;
        }
        // The page number is zero-padded to two digits, so page 3 reports TPage03.
        ServerConnectMgr.Instance.SendTrackingEvent("OnBoarding - Game Tutorial", "Tutorial", string.Format("TPage{0:00}", nextIndex));

        if (_immediately)
        {
            // Places the incoming background at x = 0 and the outgoing one off-screen on the far
            // side, with no tween.
            RectTrans_BgList[useBgIndex].anchoredPosition = new Vector2(0, RectTrans_BgList[useBgIndex].anchoredPosition.y);
            RectTrans_BgList[comeOutBgIndex].anchoredPosition = new Vector2(-anchorMoveDist, RectTrans_BgList[useBgIndex].anchoredPosition.y);

            RectTrans_BgList[comeOutBgIndex].gameObject.SetActive(false);
            RectTrans_BgList[comeOutBgIndex].GetChild(0).SetParent(Trans_Pan_PoolGuide, false);

            nowGuideIndex = nextIndex;
            isGuideChanging = false;
            LockReomteClose = false;
        }
        else
        {
            // The incoming background starts one slide-width off-screen, and both backgrounds move
            // 800 units in 0.4 seconds.
            RectTrans_BgList[useBgIndex].anchoredPosition = new Vector2(anchorMoveDist, RectTrans_BgList[useBgIndex].anchoredPosition.y);
            Tweener t1 = RectTrans_BgList[useBgIndex].DOAnchorPosX(0, 0.4f);
            Tweener t2 = RectTrans_BgList[comeOutBgIndex].DOAnchorPosX(-anchorMoveDist, 0.4f).OnComplete(() =>
            {
                RectTrans_BgList[comeOutBgIndex].gameObject.SetActive(false);
                RectTrans_BgList[comeOutBgIndex].GetChild(0).SetParent(Trans_Pan_PoolGuide, false);

                nowGuideIndex = nextIndex;
                isGuideChanging = false;
                LockReomteClose = false;
            });
        }
    }
}
