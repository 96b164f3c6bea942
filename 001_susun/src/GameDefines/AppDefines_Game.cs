using UnityEngine;
using System.Collections.Generic;

using susun.protocol;
namespace GameDefines {
    /// <summary>
    /// Three rows of 3 + 5 + 5 make a 13-card hand.
    /// </summary>
    public struct HandLineCardCount
    {
        public static readonly int Front = 3;
        public static readonly int MiddleBack = 5;
    }
    /// <summary>
    /// Rank index runs from 0 for two to 12 for ace; MinToMax is that span and ElementsCount the 13
    /// ranks.
    /// </summary>
    public struct CardRankCount
    {
        public static readonly int TwoIsMin = 0;
        public static readonly int AceIsMax = 12;
        public static readonly int MinToMax = 12;
        public static readonly int ElementsCount = 13;
    }
    public struct CardNumbers
    {
        /// <summary>
        /// With 13 cards per shape, index 51 is shape 3, order 12.
        /// </summary>
        public static readonly int Maximum = 51;
    }
    public class CardInfo
    {
        public CardShape cardShape;
        public int cardOrder;

        public CardInfo() { }
        public CardInfo(CardShape _cardShape, int _cardOrder)
        {
            cardShape = _cardShape;
            cardOrder = _cardOrder;
        }
        /// <summary> 복사용 </summary>
        public CardInfo(CardInfo _cardInfo)
        {
            cardShape = _cardInfo.cardShape;
            cardOrder = _cardInfo.cardOrder;
        }
        /// <summary> SuSunCardMgr 카드 인덱스 채번 방식 </summary>
        public CardInfo(int _cardIndex)
        {
            cardShape = (CardShape)(_cardIndex / CardRankCount.ElementsCount);   // 카드 모양
            cardOrder = _cardIndex % CardRankCount.ElementsCount;                // 카드 숫자
        }

        /// <summary>
        /// Uses the same index encoding as the int constructor without creating a CardInfo.
        /// </summary>
        public bool EqualCard(int _cardIndex)
        {
            return ((int)cardShape == _cardIndex / CardRankCount.ElementsCount) && (cardOrder == _cardIndex % CardRankCount.ElementsCount);
        }
    }


    /// <summary>
    /// 텍스트 이모티콘 번호
    /// </summary>
    public struct constTexticonData
    {
        public static readonly string kTexticon0ID = "LL_001";
        public static readonly string kTexticon1ID = "LL_002";
        public static readonly string kTexticon2ID = "LL_003";
        public static readonly string kTexticon3ID = "LL_004";
    }
    /// <summary>
    /// 게임 진행 상 필요한 시간
    /// </summary>
    public struct GameTimeCount
    {
        public static readonly float Ready = 5f;
        public static readonly float Deal = 2f;
        public static readonly float StartPlaying = 60f;
        public static readonly float LastFiveSec = 5f;
        public static readonly float GameEnd = 2f;
        public static readonly float DisplayingResult = 16f;
        public static readonly float DisplayingResultSpecial = 10f;
        public static readonly float GameCorrection = 3f;

        public static readonly float NetWaitTime = 2f;
    }
    public struct JOKBO_NAME_STR
    {
        /// <summary>
        /// Both tables have 11 entries indexed by hand value and differ only at indices 0 and 1.
        /// </summary>
        public static readonly string[] Mission_ = new [] { "None", "Win", "Pair", "Two Pairs", "Three of a Kind", "Straight", "Flush", "Full House", "Four of a Kind", "Straight Flush", "Royal Flush" };
        public static readonly string[] Jokbo_ = new[] { "Salah Susun", "High Card", "Pair", "Two Pairs", "Three of a Kind", "Straight", "Flush", "Full House", "Four of a Kind", "Straight Flush", "Royal Flush" };
    }

    /// <summary>
    /// 인게임에서 결과창을 보여 너무 복잡하기 때문에 기본 정보만 담고 
    /// </summary>
    public class InGameResultData
    {
        // 랭킹정보
        public int ServerIndex_ = -1;

        // 결과 데이터를 뿌리는 데 필요한 카드 정보들 
        public Dictionary<int, List<CardInfo>> resultCardData = null;   // <슬롯넘버, 보여줄 카드테이블>
        // 결과 데이터를 뿌리는 데 필요한 핸드 정보들
        public HandsName[] resultHandName = new HandsName[3];           // <슬롯넘버, 보존된 핸드정보>
        // 정산 변경된 골드
        public long[] ResultGolds_ = new long[3];                       // <슬롯넘버, 정산 골드>
        // 짬쑹가능 여부
        public bool IsAllKill_ = false;
        // 참가비, 특수로 인해 파산시(-1), 짬쑹(MissionGold), 기본(-1 or Gold)
        public long ResultMoney_;
        // 모든 유저의 총 획득 금액
        public long TotalAddGold_;
        // 유저의 자리
        public int UserSlot_ = -1;
        // 본인 기준 보너스 또는 게오메 || 본인 기준 보너스 또는 게오메
        public bool isBadArrange = true;

        // 본인 기준 트리플, 포카인 경우(1~12) 아니면 255
        public int BankruptHand_ = 255;
        public int Level_;


        /// <summary>
        /// ServerIndex_ and UserSlot_ stay -1 and BankruptHand_ stays 255 until set.
        /// </summary>
        public InGameResultData() {
            resultCardData = null;
            resultHandName = new HandsName[3];
            ResultGolds_ = new long[3];                       // <슬롯넘버, 정산 골드>
            IsAllKill_ = false;
        }
        /// <summary>
        /// The arrays and dictionary are stored by reference, so later changes by the caller show
        /// here; unset fields keep their initial values.
        /// </summary>
        public InGameResultData(Dictionary<int, List<CardInfo>> _resultCardData, HandsName[] _resultHandName, long[] _ResultGolds)
        {

            resultCardData = _resultCardData;
            resultHandName = _resultHandName;
            ResultGolds_ = _ResultGolds;
            IsAllKill_ = false;
        }
    }

    public class Util
    {
        /// <summary>
        /// Value is Gold_value × 10^Gold_expression, so 15 with expression 6 gives 15,000,000. An
        /// expression of zero or less leaves the value unchanged, and a product past the long range
        /// wraps under C#'s default unchecked arithmetic.
        /// </summary>
        public static long RestoreGoldPacket(ShortGold _ShortGold)
        {
            long _value = _ShortGold.Gold_value;

            if (_ShortGold.Gold_expression > 0)
                _value *= (long)System.Math.Pow(10, _ShortGold.Gold_expression);

            return _value;
        }
    }
}
