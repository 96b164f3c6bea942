using System.Collections;
using System.Collections.Generic;
using GameDefines;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the result presentation one hand at a time, counting down from HandType.THREE to 0, and
/// resets it when it is cut short.
/// </summary>
public class ResultAnimator : MonoBehaviour
{
    [SerializeField] private GameObject resultTitle;         //족보 타이틀
    [SerializeField] private GameObject[] resultTitleText;   //족보 타이틀 텍스트 리소스(중패,원페어 등)
    [SerializeField] private ResultAnimation[] resultAni;    //각 플레이어 위치별 족보 애니메이션 매니저
    [SerializeField] private GameObject bgPanel;             //여기까지 켜지면 전 프리팹의 애니메이션 오브젝트를 끄고 이동을 준비한다.
    [SerializeField] private MyResultBoardInfo MyResultBoardInfo_;

    TableCardObject[] tableCards;                           //손패 카드를 파악하기 위한 데이터

    bool isEndHandResultAct;             //족보비교 연출이 끝나고 코루틴이 정상 종료되었는지를 체크

    //패널 이동 연출이 있는가
    public bool isPlayMovePanelAni = false;

    SoundPlayer soundPlayerInst;

    Coroutine resultEventCoroutine = null;

    [SerializeField] ShiftGoldController[] ShiftGoldCtrs;
    [SerializeField] Transform[] PlayerHandJokboPans;

    private void Start()
    {
        if (null != MyResultBoardInfo_)
        {
            MyResultBoardInfo_.ClearInfo();
        }
    }

    public void ResetResultAni()
    {
        // Stopping coroutines here also ends a ResultEvent that is still running, which is why the
        // cards are rebuilt below when it never finished.
        StopAllCoroutines();

        resultEventCoroutine = null;

        // 정상적으로 족보 컷신이 실행된적이 없었다면
        if (isEndHandResultAct == false)
        {
            // 카드 연출을 리셋
            for (int ii = 0; ii < resultAni.Length; ++ii)
            {
                // tableCards stays null until PlayResultEvent has run at least once.
                if (PlayerGameDataMgr.Instance.IsPlaying(ii) && tableCards != null)
                {
                    if (null != tableCards[ii])
                    {
                        resultAni[ii].StopAllCoroutines();
                        resultAni[ii].ResetCards(tableCards[ii]);
                        
                        // 내 카드가 아니면 일단 뒷면으로 돌린다
                        if (ii != (int)PlayerPosType.ME)
                            tableCards[ii].SetCardImageBack();
                        
                        tableCards[ii].DealEnd();
                    }
                }
            }
        }

        int goldShiftCtrLength = ShiftGoldCtrs.Length;
        for (int ii = 0; ii < goldShiftCtrLength; ++ii)
        {
            ShiftGoldCtrs[ii].ResetShiftGold();
        }

        // Cleared so that the next reset, if no run has finished by then, rebuilds the cards
        // again.
        isEndHandResultAct = false;
    }

    public void PlayResultEvent(TableCardObject[] _tableCards)
    {
        tableCards = _tableCards;
        // Every later step indexes tableCards by seat, so it must hold at least as many entries as
        // resultAni.
        resultEventCoroutine = StartCoroutine(ResultEvent());
    }

    IEnumerator ResultEvent()
    {
        // This is kept for the whole run. Once a seat is marked bankrupt on one hand, it stays
        // marked for every lower hand after it.
        bool[] playerBankruptcy = new bool[(int)PlayerPosType.MAX];

        isPlayMovePanelAni = true;
        soundPlayerInst = SoundPlayer.instance;

        int hand = (int)HandType.THREE;
        GameObject PrevTextObj = null;

        // 족보 결과 보여지는 UI 초기화
        if (null != MyResultBoardInfo_)
        {
            MyResultBoardInfo_.ClearInfo();
        }

        // 각 플레이어의 승패 패널 초기화
        for (int ii = 0; ii < (int)PlayerPosType.MAX; ++ii)
        {
            resultAni[ii].CheckPlayerResultBoard();
        }

        // Each pass waits 1.0 + 1.0 + 1.5 + 0.5 = 4.0 s in total.
        while (hand >= 0)
        {
            ClearOneHandCutScene(hand, ref PrevTextObj);
            soundPlayerInst.PlayEFS("sound_common_handmatch");
            
            yield return new WaitForSeconds(1.0f);
            
            HandCardsShowCutScene(hand);
            
            yield return new WaitForSeconds(1.0f);
            
            // If a seat has no result data, this returns early and leaves the later seats without
            // a win/lose display for this hand, but the loop still goes on.
            HandResultCompareCutScene(hand, ref playerBankruptcy);

            // Observers see the win/lose results but get no chip movement and no gold board.
            if (InGameMgr.Instance.IsPlayObserver == false)
            {
                ChipAnimationPlayCutScene(hand, playerBankruptcy);
            }
            
            yield return new WaitForSeconds(1.5f);

            //패배한 플레이어 숫자정보 끄기
            for (int ii = 0; ii < (int)PlayerPosType.MAX; ++ii)
            {
                if (PlayerGameDataMgr.Instance.IsPlaying(ii))
                {
                    resultAni[ii].DisableResultObj();
                }
            }

            // 카드 하나씩 덱으로 돌아오는 컷신실행
            for (int ii = 0; ii < resultAni.Length; ++ii)
            {
                if (PlayerGameDataMgr.Instance.IsPlaying(ii))
                {
                    resultAni[ii].PlayResultEndAni(hand, tableCards[ii]);
                }
            }

            resultTitleText[hand].SetActive(false);
            resultTitle.SetActive(false);

            --hand;

            yield return new WaitForSeconds(0.5f);
        }

        //연출은 전패널을 숨기는 UI에서 부터 숨겨진다 => 연출 시작,  이순간부터는 다른 패널이 중앙으로 이동 가능함
        bgPanel.SetActive(false);

        // Waits one frame after hiding bgPanel before other panels are allowed to move.
        yield return null;

        //이 순간부터 패널 연출 이동이 다시 끝난다.
        isPlayMovePanelAni = false;

        // 정상적으로 끝났음을 선언
        isEndHandResultAct = true;

        // 연출 종료 시점
        InGameMgr.Instance.OnResult();

        // 결과 연출이 끝나는 시점에는 이 인겜 실행물체를 숨겨주어서 
        // 다른 오류가 나오지 않도록 방어한다
        gameObject.SetActive(false);
    }

    void ClearOneHandCutScene(int _Hand, ref GameObject _PrevTextObj)
    {
        bgPanel.SetActive(true);
            
        if (_PrevTextObj != null)
        {
            _PrevTextObj.SetActive(false);
        }
        resultTitle.SetActive(true);

        // 이전에 사용한 족보비교 폴더 비활성화
        for (int ii = 0; ii < resultTitleText.Length; ii++)
        {
            resultTitleText[ii].SetActive(false);
        }

        // The current size is used as the target, so the rect must be at full size when this runs.
        // The title then grows from zero to that size over 0.5 s.
        RectTransform tempRect = (RectTransform)resultTitleText[_Hand].transform;
        Vector2 targetSize = tempRect.sizeDelta;
        tempRect.sizeDelta = Vector2.zero;
        resultTitleText[_Hand].SetActive(true);
        tempRect.DOSizeDelta(targetSize, 0.5f, false);
            
        // Handed back through ref so the next hand can hide this title.
        _PrevTextObj = resultTitleText[_Hand];
    }

    void HandCardsShowCutScene(int _Hand)
    {
        for (int ii = 0; ii < (int)PlayerPosType.MAX; ii++)
        {
            if (PlayerGameDataMgr.Instance.IsPlaying(ii) == false)
                continue;

            //해당 플레이어의 손패 카드 정보 설정
            resultAni[ii].SetCardList(ii, tableCards[ii].GetHandCardList(_Hand), _Hand);

            resultAni[ii].PlayResultAni(_Hand);    //여기서 카드 연출까지
        }
    }

    void HandResultCompareCutScene(int _Hand, ref bool[] _PlayerBankruptcy)
    {
        GameDefines.InGameResultData handResultData = null;

        //자기 자신의 승패 표시는 어디에 있던지 패자쪽의 연출을 시작한다.
        for (int ii = 0; ii < (int)PlayerPosType.MAX; ++ii)
        {
            if (PlayerGameDataMgr.Instance.IsPlaying(ii) == false)
                continue;

            handResultData = PlayerGameDataMgr.Instance.GetHandResultData(ii);

            //승패 결과 데이터가 없을 때
            if (handResultData == null)
            {
                // 플레이어의 위치정보 탐색
                string t_UserSlotState = string.Empty;
                List<int> t_PlayingUserList = PlayerGameDataMgr.Instance.GetPlayingUserSlotList();
                int t_PlayerListIndex = 0;
                
                while (t_PlayingUserList.Count > t_PlayerListIndex)
                {
                    t_UserSlotState = t_UserSlotState + "," + t_PlayingUserList[t_PlayerListIndex].ToString();
                    ++t_PlayerListIndex;
                }

                GOSLog.LogError("Error! GethandResultData Failed! UserSlot:" + ii.ToString() + " Hand:" + _Hand.ToString() +
                    " PlayingList:" + t_UserSlotState +
                    " PlayingCnt:" + PlayerGameDataMgr.Instance.GetPlayerCount());
                return;
            }

            // A value of byte.MaxValue means the seat never went bankrupt. Because hands count
            // down, BankruptHand_ = 1 sets the flag when hand 1 is reached, and it then holds for
            // hand 0.
            if (false == _PlayerBankruptcy[ii] && 
                handResultData.BankruptHand_ != byte.MaxValue && handResultData.BankruptHand_ >= _Hand)
            {
                _PlayerBankruptcy[ii] = true;
            }

            resultAni[ii].SetWinLoseObject(handResultData.ResultGolds_[_Hand], _Hand, ii, _PlayerBankruptcy[ii], resultTitleText[_Hand]);
        }
    }

    private void ChipAnimationPlayCutScene(int _Hand, bool[] _PlayerBankruptcy)
    {
        GameDefines.InGameResultData handResultData = null;
        GameDefines.InGameResultData MyHandResult = null;
        int GoldCounting = 0;

        for (int ii = 0; ii < resultAni.Length; ++ii)
        {
            // The data is fetched before the IsPlaying check. Seats without data are skipped.
            handResultData = PlayerGameDataMgr.Instance.GetHandResultData(ii);
            
            //손패정보가 있을때만 승패숫자 연출을 하도록 수정
            if (false == PlayerGameDataMgr.Instance.IsPlaying(ii) || handResultData == null)
                continue;

            //연출요수 체크
            resultAni[ii].TryPlayGoldResultAni(_Hand, handResultData, _PlayerBankruptcy[ii]);

            // 칩이동 연출
            if (MyResultBoardInfo_ != null && handResultData.UserSlot_ == (int)PlayerPosType.ME)
            {
                MyHandResult = handResultData;
            }
            else if ((handResultData.ResultGolds_[_Hand] != 0))
            {
                if (handResultData.ResultGolds_[_Hand] > 0)
                {
                    //우승자에게 칩을 4개 순차 이동한다.
                    for (int shiftCount = 0; shiftCount < 4; ++shiftCount)
                    {
                        // When the seat won, chips fly from my panel to that seat.
                        ShiftGoldCtrs[GoldCounting].ShiftGold(PlayerHandJokboPans[(int)PlayerPosType.ME], PlayerHandJokboPans[ii], shiftCount * 0.08f + 0.12f);
                        ++GoldCounting;
                    }
                    resultAni[ii].ShowJokboPanGoldWinEff();
                }
                else
                {
                    //패자에게서 돈을 4개 순차 이동한다
                    for (int shiftCount = 0; shiftCount < 4; ++shiftCount)
                    {
                        // When the seat lost, chips fly from that seat to my panel.
                        ShiftGoldCtrs[GoldCounting].ShiftGold(PlayerHandJokboPans[ii], PlayerHandJokboPans[(int)PlayerPosType.ME], shiftCount * 0.08f + 0.12f);
                        ++GoldCounting;
                    }
                }
            }
        }

        // 내 정보는 별도 표시 영역에 했다
        if (MyHandResult != null)
        {
            // This runs after the loop so my board is updated once per hand.
            UpdateMyResultBoardInfo(_Hand, MyHandResult);
            
            // 내가 이긴 경우에는 나에게 칩 이펙트를 보여준다
            if (MyHandResult.ResultGolds_[_Hand] > 0)
            {
                resultAni[(int)PlayerPosType.ME].ShowJokboPanGoldWinEff();
            }
        }

        SoundPlayer.instance.PlayEFS("sound_common_matchresult");
    }

    void UpdateMyResultBoardInfo(int _Hand, InGameResultData MyHandResult)
    {
        bool bMissionHand = false;
        bool bBonusHand = false;

        //현재 손패에 사용한 쪽보 이름을 읽어온다.
        HandsName curHandName = MyHandResult.resultHandName[_Hand];

        PlayerGameDataMgr t_PData_Instace = PlayerGameDataMgr.Instance;

        // 미션 족보 체크
        int missionHand = t_PData_Instace._MissionHandType_;
        HandsName handName = (HandsName)t_PData_Instace._MissionJockBoIndex_;

        if (_Hand == missionHand)
        {
            // 이긴 경우에만 체크
            if (0 < MyHandResult.ResultGolds_[_Hand])
            {
                if( handName == curHandName )
                {
                    bMissionHand = true; 
                }
                else if (handName == HandsName.HighCard)
                {
                    // 하이카드 미션은 해당 손패를 이기기만 하면 미션 완료가 된다
                    bMissionHand = true;
                }
            }
        }

        // 보너스 족보 체크
        if( TableDataMgr.Instance.TableData_BonusHandRate[_Hand].ContainsKey(curHandName.ToString()) )
        {
            bBonusHand = true;
        }

        // 플레이어 UI에 전달
        MyResultBoardInfo_.SetAddGoldInfo(_Hand, MyHandResult.ResultGolds_[_Hand], bMissionHand, bBonusHand);
    }
}
