using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using GameDefines;

/// <summary>
/// 스페셜 족보 달성 시 보여지는 컷씬
/// </summary>
public class SpecialHandResultCutscene : MonoBehaviour
{
    /// <summary>
    /// TimeCheck runs every 0.1 s, so the cutscene closes somewhere after 4.0 s, within about one
    /// more tick.
    /// </summary>
    private static readonly float DURATION_CUTSCENE_TIME = 4.0f;

    [SerializeField] GameObject[] SpecialHandsObj;
    [SerializeField] Image[] imgCardList;
    [SerializeField] Image[] imgDragonCardList;
    [SerializeField] Text[] lblNickName;
    [SerializeField] Image[] imgAvatar;
    [SerializeField] Image[] imgJokboObj;
    [SerializeField] Image[] imgRatioObj;
    [SerializeField] Sprite[] imgJokboRatioSpriteList;
    [SerializeField] Sprite[] imgJokboSpriteList;

    private int currentObjIdx = 0;
    private float startTime = 0.0f;

    // 이미지의 사용처(아이디 체커)
    private string userID = string.Empty;

    private void Start()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 스페셜족보 강림 컷씬 시작
    /// </summary>
    /// <param name="_SpecialJokbo">스페셜 족보</param>
    public void SetResultShow(int _WinnerUserSlot, Dictionary<int, List<CardInfo>> _SpecialHandCards, HandsName _SpecialJokbo)
    {
        // Index 0 is the standard layout and index 1 is the Dragon/RoyalDragon layout. The same
        // index picks the card image list.
        currentObjIdx = 0;

        // 다른 종류의 스페셜 족보의 경우 인덱스를 변경                
        if (_SpecialJokbo == HandsName.Dragon
        || _SpecialJokbo == HandsName.RoyalDragon)
        {
            currentObjIdx = 1;
        }

        // 현재 표시해야하는 스페셜 이펙트 이외 오브젝트들.. 비활성화
        for (int i = 0; i < SpecialHandsObj.Length; i++)
        {
            // item 번호에 해당되는 오브젝트만 켜주기 (다른 종류의 스페셜 족보의 경우 인덱스 변경)                
            if (currentObjIdx == i)
            {
                SpecialHandsObj[i].SetActive(true);
            }
            else
            {
                SpecialHandsObj[i].SetActive(false);
            }
        }


        PlayerData WinnerData = PlayerGameDataMgr.Instance.GetPlayerDataBySlot(_WinnerUserSlot);

        // 플레이어 닉네임 설정
        lblNickName[currentObjIdx].text = WinnerData.NickName_.Length > 13 ? (WinnerData.NickName_.Substring(0, 11) + "..") : WinnerData.NickName_;

        // 이미지는 일단 더미로 채우고 컷씬에서 로딩 되면 갱신되도록 출력한다
        imgAvatar[currentObjIdx].sprite = ServerConnectMgr.Instance.UserAvatarDic["Default"];
        // Callbacks are checked against this id so that an image from an earlier cutscene cannot
        // overwrite this one.
        userID =  WinnerData.GSN_.ToString();
        ServerConnectMgr.Instance.RequestUserPic(userID, WinnerData.picUrl_, LoadProfileImage);

        // 카드 이미지 세팅
        SetCardImage(_SpecialHandCards);


        // 족보 이미지 세팅
        int imgIdx = GetSpriteIdx(_SpecialJokbo);
        imgJokboObj[currentObjIdx].sprite = imgJokboSpriteList[imgIdx];
        imgRatioObj[currentObjIdx].sprite = imgJokboRatioSpriteList[imgIdx];

        gameObject.SetActive(true);


        // 4초 지날 경우 닫히는 기능
        startTime = Time.time;
        InvokeRepeating("TimeCheck", 0.1f, 0.1f);
    }

    private void LoadProfileImage(string _userId, Sprite _sprite)
    {
        // Ignores images for any user other than the current winner.
        if (_userId != userID)
        {
            return;
        }

        imgAvatar[currentObjIdx].sprite = _sprite;
    }

    /// <summary>
    /// 일정 시간 지나면 끄는 기능을 위한 타이머
    /// </summary>
    void TimeCheck()
    {
        if (Time.time - startTime > DURATION_CUTSCENE_TIME)
        {
            InvokeStopCallback();
        }
    }

    private int GetSpriteIdx(HandsName _jokboName)
    {
        switch (_jokboName)
        {
            case HandsName.ThreeFlushes:
                return 0;
            case HandsName.ThreeStraights:
                return 1;
            case HandsName.SixPairs:
                return 2;
            case HandsName.FourThrice:
                return 3;
            case HandsName.Dragon:
                return 4;
            case HandsName.RoyalDragon:
                return 5;
        }

        // Names not listed here use sprite 0, the same as ThreeFlushes.
        return 0;
    }


    /// <summary>
    /// Unlike the timeout path, this does not call OnResult.
    /// </summary>
    public void Stop()
    {
        CancelInvoke("TimeCheck");

        gameObject.SetActive(false);

        // 연출 종료시점에 보드연출 강제로 시작
        InGameMgr.Instance.UiCTR_Board.gameObject.SetActive(true);
    }

    /// <summary>
    /// 카드 이미지 세팅
    /// </summary>
    /// <param name="_SpecialHandCards"></param>
    private void SetCardImage(Dictionary<int, List<CardInfo>> _SpecialHandCards)
    {
        CardIndexConvertor t_inst = CardIndexConvertor.Instance;

        // 표시할 리소스 결정
        Image[] t_cardList;

        //기본틀에 쓰이는 카드 이미지 
        if (0 == currentObjIdx)
        {
            t_cardList = imgCardList;
        }
        //스페셜족보 모양에 쓰이는 카드 이미지
        else
        {
            t_cardList = imgDragonCardList;
        }

        int ImageIndex = 0;
        int CardHandIndex = 0;

        // Keys are read as 0 to Count-1, so the dictionary must use consecutive keys from 0. Cards
        // fill the image slots in key order as one flat list.
        while (_SpecialHandCards.Count > CardHandIndex)
        {
            int CardIndex = 0;
            while ( _SpecialHandCards[CardHandIndex].Count > CardIndex)
            {
                // When the slots run out, this logs and stops, and the slots filled so far keep
                // their new sprites.
                if (t_cardList.Length <= ImageIndex)
                {
                    GOSLog.LogError("SpecialHand CardList Image Is Not Set Collectly! imgCardList_ Len:" + t_cardList.Length);
                    return;
                }

                t_cardList[ImageIndex].sprite = t_inst.GetCardImage(_SpecialHandCards[CardHandIndex][CardIndex].cardShape, _SpecialHandCards[CardHandIndex][CardIndex].cardOrder);

                ++ImageIndex;
                ++CardIndex;
            }

            ++CardHandIndex;
        }
    }

    /// <summary>
    /// The timeout path reports the result to InGameMgr before hiding.
    /// </summary>
    private void InvokeStopCallback()
    {
        CancelInvoke("TimeCheck");

        InGameMgr.Instance.OnResult();
        gameObject.SetActive(false);
    }
}
