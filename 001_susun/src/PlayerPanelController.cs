/*
 * Drives the local player's card-arrangement panel: three card lines (front, middle, back) whose
 * images, hand names and highlights are rebuilt from PlayerGameDataMgr's TotalHand after each
 * judge by HandsJudge. Player actions land here: finding the card a dragged card overlaps,
 * swapping the middle and back lines with a tween, applying a recommended or fully sorted
 * arrangement, and pressing Done. Done is refused while the arrangement is judged bad; otherwise
 * it auto-sorts into sortTotalHands and, in multi mode, keeps sending the hands until the player's
 * slot reaches the done state. Auto super play chains OnClickDummyBtn and AutoPlayDone through
 * named Invoke calls, which OnDisable cancels.
 */
using System.Collections.Generic;
using DG.Tweening;
using GameDefines;
using UnityEngine;
using UnityEngine.UI;
using KLP;
using KLP.MELDARA;

public class PlayerPanelController : MonoBehaviour
{
    public PlayerPanelProfile playerPanelProflie;
    /// <summary>
    /// Card objects of each line; element j shows card j of the matching hand from GetHand(0),
    /// GetHand(1) or GetHand(2).
    /// </summary>
    [SerializeField]
    CardObject[] frontCards;
    [SerializeField]
    CardObject[] middleCards;
    [SerializeField]
    CardObject[] backCards;
    /// <summary>
    /// Indexed by line: 0 front, 1 middle, 2 back.
    /// </summary>
    [SerializeField]
    HandsObject[] handObjectArray;
    [SerializeField]
    Animator MissionObjAnimator;
    /// <summary>
    /// Indexed by mission magnification minus two, so element 0 is the sprite for magnification 2.
    /// </summary>
    [SerializeField]
    Sprite[] MissionRatioSpriteList_;
    [SerializeField]
    Text MissionHandText;
    [SerializeField]
    Text MissionJokboText;
    [SerializeField]
    Image imgMissionRatio;
    [SerializeField]
    Transform middleCardParent;
    [SerializeField]
    Transform backCardParent;
    /// <summary>
    /// Card that follows the pointer while dragging; Start moves it under the object tagged Canvas,
    /// and it is hidden when the panel is disabled, paused or a line is redrawn.
    /// </summary>
    [SerializeField]
    public CardObjectBound stachMouseCard;
    [SerializeField]
    public CardObjectBound AnimationCard;
    [SerializeField]
    GameObject badArrangeObj;
    /// <summary>
    /// Card currently enlarged as selected; ResetclickCardObject restores its scale and clears it
    /// before the panel rearranges cards.
    /// </summary>
    public CardObject clickCardObject;
    CardIndexConvertor convertor;
    public CardIndexConvertor _convertor
    {
        get 
        {
            if (convertor == null)
                convertor = CardIndexConvertor.Instance;

            return convertor;
        }
    }
    /// <summary>
    /// Last whole-hand judge made by SetCardImage; OnClickDone reads its per-line good-arrange
    /// flags to pick the toast text.
    /// </summary>
    HandsJudgeResult result;
    /// <summary>
    /// True while the line-swap tween runs; OnClickChangeBtn ignores presses until the tween
    /// completes.
    /// </summary>
    [HideInInspector]
    public bool isHandSwabPlaying;

    [SerializeField]
    Button btnDone_;
    [SerializeField]
    GameObject imgDoneLock_;
    [SerializeField]
    GameObject[] AutoSortButtonList_;

    RecommendAi superSorter;
    /// <summary>
    /// Auto-sorted hands keyed by line index, filled by AutoSortUserCards; while non-empty they are
    /// what CheckSendDone sends, and OnDisable writes them into PlayerGameDataMgr and clears them.
    /// </summary>
    Dictionary<int, List<CardInfo>> sortTotalHands = new Dictionary<int, List<CardInfo>>();

    private void Start()
    {
        stachMouseCard.gameObject.transform.SetParent(GameObject.FindGameObjectWithTag("Canvas").transform);

        // On Android and iOS players the auto-sort buttons are hidden for users without the super
        // pass; on other platforms they stay as placed.
        if (RuntimePlatform.Android == Application.platform || RuntimePlatform.IPhonePlayer == Application.platform)
        {
            if (false == ServerConnectMgr.Instance.isSuperPassUser)
            { 
                for (int j = 0; j < AutoSortButtonList_.Length; j++)
                    AutoSortButtonList_[j].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Starts false so the first OnEnable does nothing; OnDisable sets it, so the setup below runs
    /// from the second enable onward.
    /// </summary>
    bool isInit = false;
    
    private void OnEnable()
    {
        if (isInit == false)
            return;

        InGameMgr.Instance.CloseAllGuidePopup();

        AnimationCard.gameObject.SetActive(false);

        PlayerGameDataMgr playerData = PlayerGameDataMgr.Instance;

        // Two identical cards at the start of the front line are taken to mean the hand is not
        // loaded; the panel then shows the loading view, requests the cards again and skips the
        // rest of setup. The front line must hold at least two cards here.
        if (playerData.TotalHand[0][0].cardOrder == playerData.TotalHand[0][1].cardOrder &&
            playerData.TotalHand[0][0].cardShape == playerData.TotalHand[0][1].cardShape)
        {
            //카드 리소스 못불러온 상태.
            InGameMgr.Instance.SetVisibleLoadScene(true);
            InGameMgr.Instance.SetChangeCombineMode(false);
            bool reqResult = MELDARAMessageFactory.Send_ReqCards();
            return;
        }

        int handType = playerData._MissionHandType_;
        HandsName jockboIndex = (HandsName)playerData._MissionJockBoIndex_;
        int magnification = playerData._MissionMagnification_;
        // Magnification 2 picks sprite 0 and 3 picks sprite 1; a value below 2 gives a negative
        // index and throws.
        imgMissionRatio.sprite = MissionRatioSpriteList_[magnification-2];

        MissionJokboText.text = JOKBO_NAME_STR.Mission_[PlayerGameDataMgr.Instance._MissionJockBoIndex_];
        // Mission hand type 0 is the front line and 1 the middle; any other value is shown as the
        // back line.
        if (handType == 0)
        {
            MissionHandText.text = "Front";
        }
        else if (handType == 1)
        {
            MissionHandText.text = "Middle";
        }
        else
        {
            MissionHandText.text = "Back";
        }

        SetCardObjectVisible(frontCards);
        SetCardObjectVisible(middleCards);
        SetCardObjectVisible(backCards);

        // Auto super play schedules OnClickDummyBtn by name: after 1 to 5 seconds in any mode
        // other than live, after 25 to 50 seconds in live when the bet is below 5000, and not at
        // all in live at 5000 or more.
        if (ServerConnectMgr.Instance.isAutoSuperPlay)
        {
            if (!ServerConnectMgr.Instance.ConfigData.mode.Equals("live"))
            {
                Invoke("OnClickDummyBtn", Random.Range(1f, 5f));
            }
            else if (ServerConnectMgr.Instance.curBetMoney < 5000)
            {
                Invoke("OnClickDummyBtn", Random.Range(25f, 50f));
            }
        }

        if ( null!= InGameMgr.Instance)
            InGameMgr.Instance.UiCTR_Board.UserProfileRocord_.CloseAll();
    }
    
    /// <summary>
    /// Resting x of the bonus tooltip; opening slides it right by its own width and closing returns
    /// it here.
    /// </summary>
    static float bonusTooltipXPos = -102;
    [SerializeField]
    GameObject bonusTooltip;
    [SerializeField]
    RectTransform bonusTrans;
    /// <summary>
    /// Always re-enables every card image; with _drag it also ends any drag and restores white
    /// color and unit scale.
    /// </summary>
    void SetCardObjectVisible(CardObject[] cardList, bool _drag = false)
    {
        for (int i = 0; i < cardList.Length; i++)
        {
           cardList[i].CardImage.enabled = true;

            if (_drag)
            {
                cardList[i].IsDraging = false;
                cardList[i].SetCardImage(Color.white, Vector3.one);
            }
        }
    }

    private void OnDisable()
    {
        isInit = true;

        if (bonusTooltip.activeSelf)
        {
            bonusTooltip.SetActive(false);
            bonusTooltip.transform.localPosition = new Vector3(bonusTooltipXPos, 0, 0);
        }
        stachMouseCard.gameObject.SetActive(false);

        SetDoneButtonActive(true);

        // Stops the repeating Done send started by OnClickDone(true).
        CancelInvoke("CheckSendDone");

        // Pending auto-sorted hands are committed to the player data here, so leaving the panel
        // keeps the sorted order.
        if (sortTotalHands.Count > 0)
        {
            PlayerGameDataMgr.Instance.SetTotalCardInfo(sortTotalHands);
            sortTotalHands.Clear();
        }

        // Auto-play timers are cancelled only when GetInstanceNotNewMake returns an instance and
        // auto super play is on.
        if (null != ServerConnectMgr.GetInstanceNotNewMake)
        {
            if (ServerConnectMgr.Instance.isAutoSuperPlay)
            {
                CancelInvoke("OnClickDummyBtn");
                CancelInvoke("AutoPlayDone");
            }
        }
    }

    /// <summary>
    /// Hides the drag card and returns every card to its undragged look, ending any drag in
    /// progress.
    /// </summary>
    public void PanelControllerPause()
    {
        stachMouseCard.gameObject.SetActive(false);

        SetCardObjectVisible(frontCards, true);
        SetCardObjectVisible(middleCards, true);
        SetCardObjectVisible(backCards, true);
    }

    /// <summary>
    /// Redraws line _type (0 front, 1 middle, 2 back), activating card objects as needed; any other
    /// value draws nothing but still rejudges.
    /// </summary>
    public void SetCardImage(int _type)
    {
        stachMouseCard.gameObject.SetActive(false);

        List<CardInfo> hands = PlayerGameDataMgr.Instance.GetHand(_type);

        for (int i = 0; i < hands.Count; i++)
        {
            Sprite cardImage = _convertor.GetCardImage(hands[i].cardShape, hands[i].cardOrder);

            switch (_type)
            {
                case 0:
                    if (i >= frontCards.Length)
                        GOSLog.LogError("frontCards.Length(" + frontCards.Length.ToString() + " Index:" + i.ToString() + " HandsCard.Count:" + hands.Count.ToString());

                    if (frontCards[i].gameObject.activeSelf == false)
                        frontCards[i].gameObject.SetActive(true);

                    frontCards[i].SetCardImage(cardImage);
                    break;
                case 1:
                    if (middleCards[i].gameObject.activeSelf == false)
                        middleCards[i].gameObject.SetActive(true);

                    middleCards[i].SetCardImage(cardImage);
                    break;
                case 2:
                    if (backCards[i].gameObject.activeSelf == false)
                        backCards[i].gameObject.SetActive(true);

                    backCards[i].SetCardImage(cardImage);
                    break;
                default:
                    break;
            }
        }

        // The whole hand is judged again, not just line _type, and the bad-arrangement marker,
        // hand names and highlights of all three lines follow this judge, which OnClickDone later
        // checks.
        result = HandsJudge.DoJudge(PlayerGameDataMgr.Instance.TotalHand, false);
        SetActiveBadArrange(result.isBadArrange());

        SetJockbo(result, 0);
        SetJockbo(result, 1);
        SetJockbo(result, 2);
    }

    /// <summary>
    /// Returns the first card whose bounds intersect the given bounds, checking front, then middle,
    /// then back, each from index 0; null when nothing overlaps.
    /// </summary>
    public CardObject IsCardBoundCheck(Bounds _cardObjBound)
    {
        CardObject target = GetTargetCard(frontCards, _cardObjBound);

        if (null != target)
            return target;

        target = GetTargetCard(middleCards, _cardObjBound);

        if (null != target)
            return target;

        target = GetTargetCard(backCards, _cardObjBound);

        if (null != target)
            return target;

        return target;
    }

    CardObject GetTargetCard(CardObject[] cardList, Bounds _cardBound)
    {
        for (int i = 0; i < cardList.Length; i++)
        {
            if (cardList[i].cardObjBound.Intersects(_cardBound))
                return cardList[i];
        }

        return null;
    }

    public void OnClickDone(bool _isMulti = false)
    {
        SoundPlayer.instance.PlayEFS("sound_common_button");

        // With the bad-arrangement marker visible, Done only shows a toast and returns: LK_032
        // when only the back line is good, LK_031 when only the front line is good, LK_033 for
        // every other bad case.
        if (badArrangeObj.activeInHierarchy)
        {
            if (!result.isGoodArrangeFront && !result.isGoodArrangeMiddle && result.isGoodArrangeBack)
            {
                UiRootMgr.Instance.ToastTooltip.ShowToast(TableDataMgr.Instance.GetLocalizedTextFromKey("LK_032"), 1f);
            }
            else if (result.isGoodArrangeFront && !result.isGoodArrangeMiddle && !result.isGoodArrangeBack)
            {
                UiRootMgr.Instance.ToastTooltip.ShowToast(TableDataMgr.Instance.GetLocalizedTextFromKey("LK_031"), 1f);

            }
            else
            {
                UiRootMgr.Instance.ToastTooltip.ShowToast(TableDataMgr.Instance.GetLocalizedTextFromKey("LK_033"), 1f);

            }

            return;
        }

        // The tooltip is hidden at once and put back at its resting x, without the closing tween.
        if (bonusTooltip.activeSelf)
        {
            bonusTooltip.SetActive(false);
            bonusTooltip.transform.localPosition = new Vector3(bonusTooltipXPos, 0, 0);
        }

        ResetclickCardObject();

        // Within this class only OnDisable unlocks the button again.
        SetDoneButtonActive(false);

        // Sorting fills sortTotalHands only; OnDisable commits it to the player data and
        // CheckSendDone sends it.
        AutoSortUserCards();

        if (_isMulti)
        {
            // First send after 0.1 s, then every 3 s until CheckSendDone sees the done state or
            // OnDisable cancels it.
            InvokeRepeating("CheckSendDone", 0.1f, 3f);
        }
    }

    /// <summary>
    /// While not logged in it returns without sending and waits for the next repetition. Until the
    /// local slot reports UserState_Done, each call sends the hands again.
    /// </summary>
    void CheckSendDone()
    {
        if (false == ServerConnectMgr.Instance.isLoginServer)
            return;

        if (PlayerGameDataMgr.Instance.GetPlayerDataBySlot(GameDefines.CONSTANTS.MY_USER_SLOT).State_ == UserState.UserState_Done)
            CancelInvoke("CheckSendDone");
        else if (sortTotalHands.Count > 0)
        {//자동정렬한 손패를 넘긴다
            var tempArrangeList = CardIndexConvertor.Instance.DicToArrayList(sortTotalHands);
            bool reqResult = MELDARAMessageFactory.Send_ReqDone(tempArrangeList);
        }
        else
        {//수정하지 않았지만 재점검한 유저의 손패 데이터를 넘겨준다.
            var tempArrangeList = CardIndexConvertor.Instance.DicToArrayList(PlayerGameDataMgr.Instance.TotalHand);
            bool reqResult = MELDARAMessageFactory.Send_ReqDone(tempArrangeList);
        }
    }

    /// <summary>
    /// Swaps the middle and back lines: both card parents and the two hand objects tween for 0.3 s
    /// to each other's positions. Presses during the tween are ignored, though the selection and
    /// tooltip are still closed.
    /// </summary>
    public void OnClickChangeBtn()
    {
        OnCloseBonusTooltip();
        ResetclickCardObject();

        if (isHandSwabPlaying)
            return;

        isHandSwabPlaying = true;


        // The loop runs over middleCards.Length and also indexes backCards, so both arrays need
        // the same length.
        for(int i = 0 ; i< middleCards.Length ;++i)
        {
            middleCards[i].SetActiveJockbo(false);
            backCards[i].SetActiveJockbo(false);
        }


        // Start positions are read before any tween moves the transforms; each object's target is
        // the other's current position.
        Vector3 middleCardEndPos = backCardParent.localPosition;
        Vector3 backCardEndPo = middleCardParent.localPosition;

        Vector3 backHandEndPos = handObjectArray[1].gameObject.transform.localPosition;
        Vector3 middleHandEndPos = handObjectArray[2].gameObject.transform.localPosition;

        middleCardParent.DOLocalMove(middleCardEndPos, 0.3f, false);
        backCardParent.DOLocalMove(backCardEndPo, 0.3f, false);

        handObjectArray[1].gameObject.transform.DOLocalMove(middleHandEndPos, 0.3f, false);
        // Only this tween carries the completion callback; all four share the 0.3 s duration, so
        // it finishes the swap for all of them.
        handObjectArray[2].gameObject.transform.DOLocalMove(backHandEndPos, 0.3f, false).OnComplete(() =>
        {
            HandSwapAnimationEnd(backHandEndPos, middleHandEndPos, backCardEndPo, middleCardEndPos);
            isHandSwabPlaying = false;
        });

        SoundPlayer.instance.PlayEFS("sound_common_button");
    }

    /// <summary>
    /// The arguments are the starting positions, so the card parents and hand objects snap back to
    /// where they began and only the hand data is swapped. Example: middle parent at M and back
    /// parent at B tween to B and M, are set back to M and B, and SwapPlayerHandData exchanges the
    /// two hands.
    /// </summary>
    public void HandSwapAnimationEnd(Vector3 _middlePos, Vector3 _backPos,
                                        Vector3 _middleCardPos, Vector3 _backCardPos)
    {
        middleCardParent.localPosition = _middleCardPos;
        backCardParent.localPosition = _backCardPos;

        handObjectArray[1].gameObject.transform.localPosition = _middlePos;
        handObjectArray[2].gameObject.transform.localPosition = _backPos;

        PlayerGameDataMgr.Instance.SwapPlayerHandData();
    }

    /// <summary>
    /// Sets line _type's hand name and state: a good arrangement whose hand list holds every card
    /// of the line is AllCardGood, a good one with fewer is Good, otherwise Bad. The front line
    /// compares against HandLineCardCount.Front, the others against 5, so a back hand list of 5
    /// cards gives AllCardGood and one of 2 gives Good.
    /// </summary>
    public void SetJockbo(HandsJudgeResult _result, int _type)
    {
        List<CardInfo> jockboCardList = _result.GetHandInfo(_type);
        HandState handState = HandState.HandState_Bad;
        handObjectArray[_type].SetJokboText(_result.GetHandResult(_type));
        int HandLineTotal = 5;

        if (0 == _type)
            HandLineTotal = HandLineCardCount.Front;

        if (_result.GetGoodHandArrange(_type))
        {
            if (jockboCardList.Count == HandLineTotal)
                handState = HandState.HandState_AllCardGood;
            else
                handState = HandState.HandState_Good;
        }
        else
        { 
            handState = HandState.HandState_Bad;
        }

        if (jockboCardList.Count != 0)
            SetCardJockBo(jockboCardList, _type, handState);
        
        handObjectArray[_type].SetHandState(handState, _type, _result.GetHandResult(_type));
    }

    /// <summary>
    /// For each card of line _type, clears its highlight and turns it back on when a card with the
    /// same shape and order appears in _jockboCardList.
    /// </summary>
    private void SetCardJockBo(List<CardInfo> _jockboCardList,int _type, HandState _state)
    {
        List<CardInfo> CardList = PlayerGameDataMgr.Instance.GetHand(_type);
        for (int j = 0; j < CardList.Count; j++)
        {
            CardInfo card = CardList[j];
            switch (_type)
            {
                case 0:
                    frontCards[j].SetActiveJockbo(false);
                    for (int k = 0; k < _jockboCardList.Count; k++)
                    {
                        if (card.cardShape == _jockboCardList[k].cardShape)
                        {
                            if (card.cardOrder == _jockboCardList[k].cardOrder)
                            {
                                frontCards[j].SetActiveJockbo(true);
                            }
                        }
                    }
                    break;
                case 1:
                    middleCards[j].SetActiveJockbo(false);
                    for (int k = 0; k < _jockboCardList.Count; k++)
                    {
                        if (card.cardShape == _jockboCardList[k].cardShape)
                        {
                            if (card.cardOrder == _jockboCardList[k].cardOrder)
                            {
                                middleCards[j].SetActiveJockbo(true);
                            }
                        }
                    }
                    break;
                case 2:
                    backCards[j].SetActiveJockbo(false);
                    for (int k = 0; k < _jockboCardList.Count; k++)
                    {
                        if (card.cardShape == _jockboCardList[k].cardShape)
                        {
                            if (card.cardOrder == _jockboCardList[k].cardOrder)
                            {
                                backCards[j].SetActiveJockbo(true);
                            }
                        }
                    }
                    break;
                default:
                    break;
            }
        }
    }

    void SetActiveBadArrange(bool _isActive)
    {
        badArrangeObj.SetActive(_isActive);
    }

    void ResetclickCardObject()
    {
        if (null != clickCardObject)
        {
            clickCardObject.transform.localScale = Vector3.one;
            clickCardObject = null;
        }
    }

    /// <summary>
    /// Replaces TotalHand with the RecommendAi arrangement; on Android and iOS only super-pass
    /// users get past the check. A front line over 3 cards is logged before and after the
    /// recommendation, and after it with the original cards listed.
    /// </summary>
    public void OnClickDummyBtn()
    {
        if (RuntimePlatform.Android == Application.platform || RuntimePlatform.IPhonePlayer == Application.platform)
        {
            //수퍼유저 아니면 return 
            if (false == ServerConnectMgr.Instance.isSuperPassUser)
                return;
        }

        ResetclickCardObject();

        if(superSorter == null)
        {
            superSorter = new RecommendAi();
        }

        Dictionary<int, List<CardInfo>> front_middle_back = PlayerGameDataMgr.Instance.TotalHand;
        if(front_middle_back[(int)HAND_LINE.FRONT].Count > 3)
            GOSLog.LogError("Error Before Recommend Front Card Count! : " + front_middle_back[(int)HAND_LINE.FRONT].Count
            + " Middle : " + front_middle_back[(int)HAND_LINE.MIDDLE].Count
            + " Back : " + front_middle_back[(int)HAND_LINE.BACK].Count);

        superSorter.set_recommend_card_list(PlayerGameDataMgr.Instance.TotalHand);

        Dictionary<int, List<CardInfo>> TotalHand = superSorter.get_recommend_card_list();
        if (TotalHand[(int)HAND_LINE.FRONT].Count > 3)
        {
            GOSLog.LogError("Error After Recommend Front Card Count! : " + TotalHand[(int)HAND_LINE.FRONT].Count + " Middle : " + TotalHand[(int)HAND_LINE.MIDDLE].Count + " Back : " + TotalHand[(int)HAND_LINE.BACK].Count);
            string cards = string.Empty;
            for (int i = 0; i < 3; i++)
            {
                for(int j=0;j< front_middle_back[i].Count; j++)
                {
                    cards = cards + front_middle_back[i][j].cardShape.ToString() + " " + front_middle_back[i][j].cardOrder.ToString();
                }
            }
            GOSLog.LogError("Cards:" + cards);
        }
        PlayerGameDataMgr.Instance.SetTotalCardInfo(TotalHand);

        // The pending timer is cancelled, and Done follows 1 s later under the same mode and bet
        // conditions that let OnEnable schedule this call.
        if (ServerConnectMgr.Instance.isAutoSuperPlay)
        {
            CancelInvoke("OnClickDummyBtn");
            if (!ServerConnectMgr.Instance.ConfigData.mode.Equals("live") || ServerConnectMgr.Instance.curBetMoney < 5000)
            {
                Invoke("AutoPlayDone", 1f);
            }
        }
    }

    /// <summary>
    /// Invoked by name; presses Done in multi mode so the hands are sent repeatedly.
    /// </summary>
    void AutoPlayDone()
    {
        OnClickDone(true);
    }

    /// <summary>
    /// Replaces TotalHand with SortEntireHandList's arrangement, behind the same platform and
    /// super-pass check as OnClickDummyBtn.
    /// </summary>
    public void OnClickDummybtn2()
    {
        if (RuntimePlatform.Android == Application.platform || RuntimePlatform.IPhonePlayer == Application.platform)
        {
            //수퍼유저 아니면 return 
            if (false == ServerConnectMgr.Instance.isSuperPassUser)
                return;
        }

        ResetclickCardObject();

        Dictionary<int, List<CardInfo>> totalSortList = HandsJudge.SortEntireHandList(PlayerGameDataMgr.Instance.TotalHand);
        
        PlayerGameDataMgr.Instance.SetTotalCardInfo(totalSortList);
    }

    public void SetDoneButtonActive(bool bEnable)
    {
        btnDone_.interactable = bEnable;
        imgDoneLock_.SetActive(!bEnable);
    }

    /// <summary>
    /// Builds a sorted copy of each line into sortTotalHands and changes the player data only when
    /// _setChangeUserCard is true. The local result shadows the field, so the stored judge stays as
    /// it was.
    /// </summary>
    public void AutoSortUserCards(bool _setChangeUserCard = false)
    {
        sortTotalHands.Clear(); 

        HandsJudgeResult result = HandsJudge.DoJudge(PlayerGameDataMgr.Instance.TotalHand, true);

        // Sorting happens only when SpecialJokbo_ equals HandsName.BadArrange; otherwise
        // sortTotalHands stays empty and the current hands are what gets sent.
        if (!result.SpecialJokbo_.Equals(HandsName.BadArrange))
        {
            return;
        }

        for (int i = 0, cardTypeCount = 3; i < cardTypeCount; ++i)
        {
            List<CardInfo> sortCards = null;

            // High-card lines are sorted by SortHandListShapeHigh and then their last card is
            // moved to the front.
            if (result.GetHandResult(i).Equals(HandsName.HighCard))
            {
                sortCards = HandsJudge.SortHandListShapeHigh(PlayerGameDataMgr.Instance.GetCopyHand(i));
                CardInfo temp = sortCards[sortCards.Count - 1];
                sortCards.RemoveAt(sortCards.Count - 1);
                sortCards.Insert(0, temp);
            }
            else if (result.GetHandResult(i).Equals(HandsName.OnePair) ||
                result.GetHandResult(i).Equals(HandsName.TwoPairs) ||
                result.GetHandResult(i).Equals(HandsName.ThreeOfaKind) ||
                result.GetHandResult(i).Equals(HandsName.FullHouse) ||
                result.GetHandResult(i).Equals(HandsName.FourOfaKind))
            {
                sortCards = HandsJudge.SortHandListSameCards(PlayerGameDataMgr.Instance.GetCopyHand(i), result.GetHandResult(i));
            }
            else
            {
                sortCards = HandsJudge.SortHandListShapeHigh(PlayerGameDataMgr.Instance.GetCopyHand(i));

                if (result.GetHandResult(i).Equals(HandsName.Straight) ||
                    result.GetHandResult(i).Equals(HandsName.StraightFlush))
                {
                    // A straight whose sorted list starts with a two and ends with an ace gets the
                    // ace moved to the front, so 2,3,4,5,A becomes A,2,3,4,5.
                    if (sortCards[0].cardOrder == CardRankCount.TwoIsMin)
                    {
                        if (sortCards[sortCards.Count - 1].cardOrder == CardRankCount.AceIsMax)
                        {
                            CardInfo temp = sortCards[sortCards.Count - 1];
                            sortCards.RemoveAt(sortCards.Count - 1);
                            sortCards.Insert(0, temp);
                        }
                    }
                }
            }
            // Keys 0, 1 and 2 are added once each after the clear at the start, so Add never meets
            // a duplicate key.
            sortTotalHands.Add(i, sortCards);
        }

        if(_setChangeUserCard)
        {
            PlayerGameDataMgr.Instance.SetTotalCardInfo(sortTotalHands);
            sortTotalHands.Clear();
        }
    }

    /// <summary>
    /// Opens only when hidden, sliding the tooltip over 0.4 s with OutQuad to its resting x plus
    /// its own width.
    /// </summary>
    public void OnBonusTooptip()
    {
        if (false == bonusTooltip.activeSelf)
        {
            bonusTooltip.SetActive(true);
            bonusTrans.DOAnchorPosX(bonusTooltipXPos + bonusTrans.rect.width, 0.4f, false).SetEase(Ease.OutQuad);
        }
    }

    /// <summary>
    /// Slides back to the resting x over 0.4 s and deactivates the tooltip when the tween
    /// completes; does nothing when already hidden.
    /// </summary>
    public void OnCloseBonusTooltip()
    {
        if (true == bonusTooltip.activeSelf)
        {
            bonusTrans.DOAnchorPosX(bonusTooltipXPos, 0.4f, false).OnComplete
                (
                    () =>
                    {
                        bonusTooltip.SetActive(false);
                    }
                );
        }
    }
}
