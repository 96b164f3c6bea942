/*
 * Holds one player's three-line evaluation: each line's hand name and cards, a numeric point per
 * line, and whether each line keeps the required order. GenerateHandsPoint turns each line's hand
 * name and ranking cards into a fixed-width decimal number. It then clears the arrangement flags
 * of any line pair where an earlier line outscores a later one. Special hands take a separate
 * path: SetSpecialHandResult records cards and the special name, and CalculateSpecialHandPoints
 * scores them from the highest relevant card. Flags only move from true to false, and
 * SetSpecialHandResult appends, so ResetHandsResult must run before each new evaluation.
 */
using System.Collections.Generic;
using UnityEngine;

public class HandsJudgeResult
{
    public GameDefines.HandsName FrontJokbo_ = GameDefines.HandsName.HighCard;
    public GameDefines.HandsName MiddleJokbo_ = GameDefines.HandsName.HighCard;
    public GameDefines.HandsName BackJokbo_ = GameDefines.HandsName.HighCard;
    /// <summary>
    /// Holds the enum's default value until ResetHandsResult sets it to BadArrange.
    /// </summary>
    public GameDefines.HandsName SpecialJokbo_;

    public List<GameDefines.CardInfo> frontHandInfo_ = new List<GameDefines.CardInfo>();
    public List<GameDefines.CardInfo> middleHandInfo_ = new List<GameDefines.CardInfo>();
    public List<GameDefines.CardInfo> backHandInfo_ = new List<GameDefines.CardInfo>();

    /// <summary>
    /// Cleared only by GenerateHandsPoint and set back to true only by ResetHandsResult.
    /// </summary>
    public bool isGoodArrangeFront = true;
    public bool isGoodArrangeMiddle = true;
    public bool isGoodArrangeBack = true;

    int pointFront_;
    int pointMiddle_;
    int pointBack_;

    int PointSpecial_;

    /// <summary>
    /// Multipliers that place the hand value, the first card field and the second card field in
    /// separate decimal positions of the special-hand point.
    /// </summary>
    readonly int FIRST_CHECK_DIVISION = 100000;
    readonly int SECOND_CHECK_DIVISION = 1000;
    readonly int THIRD_CHECK_DIVISION = 10;

    public int GetFrontPoint()
    {
        return pointFront_;
    }

    public int GetMiddlePoint()
    {
        return pointMiddle_;
    }

    public int GetBackPoint()
    {
        return pointBack_;
    }

    /// <summary>
    /// Clears hand names, cards, flags and line points, so one instance can be reused for the next
    /// deal.
    /// </summary>
    public void ResetHandsResult()
    {
        FrontJokbo_ = GameDefines.HandsName.HighCard;
        MiddleJokbo_ = GameDefines.HandsName.HighCard;
        BackJokbo_ = GameDefines.HandsName.HighCard;
        SpecialJokbo_ = GameDefines.HandsName.BadArrange;

        frontHandInfo_.Clear();
        middleHandInfo_.Clear();
        backHandInfo_.Clear();

        isGoodArrangeFront = true;
        isGoodArrangeMiddle = true;
        isGoodArrangeBack = true;

        pointFront_ = 0;
        pointMiddle_ = 0;
        pointBack_ = 0;
    }

    public GameDefines.HandsName GetHandResult(int _lineType)
    {
        switch (_lineType)
        {
            case 0: return FrontJokbo_;
            case 1: return MiddleJokbo_;
            case 2: return BackJokbo_;
            case 3: return SpecialJokbo_;
        }
        Debug.LogError("Undefined hand line were asked the enumerator values");
        return GameDefines.HandsName.BadArrange;
    }

    public void SetHandResultName(int _targetHand, GameDefines.HandsName _setHandName)
    {
        // Targets other than 0, 1 or 2 are ignored.
        if (_targetHand == 0)
        {
            FrontJokbo_ = _setHandName;
        }
        else if (_targetHand == 1)
        {
            MiddleJokbo_ = _setHandName;
        }
        else if (_targetHand == 2)
        {
            BackJokbo_ = _setHandName;
        }
    }

    /// <summary>
    /// Null input is ignored. The old list is cleared before being replaced, so a list obtained
    /// earlier from GetHandInfo becomes empty. The new list is a copy of the caller's, taken
    /// before the clear, so passing back that same list keeps its cards.
    /// </summary>
    public void SetHandInfo(int _lineType, List<GameDefines.CardInfo> _targetInfo)
    {
        if (null == _targetInfo)
            return;

        List<GameDefines.CardInfo> copiedInfo = new List<GameDefines.CardInfo>(_targetInfo);

        switch (_lineType)
        {
            case 0:
                frontHandInfo_.Clear();
                frontHandInfo_ = copiedInfo;
                break;
            case 1:
                middleHandInfo_.Clear();
                middleHandInfo_ = copiedInfo;
                break;
            case 2:
                backHandInfo_.Clear();
                backHandInfo_ = copiedInfo;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// AddRange appends to the existing lists, so without an earlier reset the cards would double
    /// up. Hands must contain keys 0, 1 and 2.
    /// </summary>
    public void SetSpecialHandResult(GameDefines.HandsName Result,  Dictionary<int, List<GameDefines.CardInfo>> Hands)
    {
        frontHandInfo_.AddRange(Hands[0]);
        middleHandInfo_.AddRange(Hands[1]);
        backHandInfo_.AddRange(Hands[2]);

        SpecialJokbo_ = Result;
    }

    public void CalculateSpecialHandPoints()
    {
        int targetPoint = 0;
        int cardShape = 0;
        int order = 0;
        // The first field takes the card's shape for RoyalDragon, Dragon and ThreeFlushes, and its
        // order for ThreeStraights, SixPairs and FourThrice. The second field takes the other
        // value, except for the two Dragon cases, which leave it at 0. Other names leave both
        // fields at 0.
        switch (SpecialJokbo_)
        {
            case GameDefines.HandsName.RoyalDragon:
                {
                    var firstCard = get_first_card_for_special_hand();
                    cardShape = (int)firstCard.cardShape;
                }
                break;
            case GameDefines.HandsName.Dragon:
                {
                    var highCheckCard = get_highest_card_for_special_hand();
                    cardShape = (int)highCheckCard.cardShape;
                }
                break;
            case GameDefines.HandsName.ThreeStraights:
                {
                    var highCard = get_highest_3_straight_card();
                    cardShape = highCard.cardOrder;
                    order = (int)highCard.cardShape;
                }
                break;
            case GameDefines.HandsName.SixPairs:
                {
                    var highCard = get_highest_6_pair_card();
                    cardShape = highCard.cardOrder;
                    order = (int)highCard.cardShape;
                }
                break;
            case GameDefines.HandsName.FourThrice:
                {
                    var highCard = get_highest_4_three_card();
                    cardShape = highCard.cardOrder;
                    order = (int)highCard.cardShape;
                }
                break;
            case GameDefines.HandsName.ThreeFlushes:
                {
                    var highCard = get_highest_3_flush_card();
                    cardShape = (int)highCard.cardShape;
                    order = highCard.cardOrder;
                }
                break;
        }

        // Example: a front hand value of 1, first field 3 and second field 12 give 100000 + 3000 +
        // 120 = 103120.
        targetPoint = FIRST_CHECK_DIVISION * (int)FrontJokbo_;
        targetPoint += (SECOND_CHECK_DIVISION) * cardShape;
        targetPoint += (THIRD_CHECK_DIVISION) * order;

        PointSpecial_ = targetPoint;
    }

    public List<GameDefines.CardInfo> GetHandInfo(int _lineType)
    {
        switch (_lineType)
        {
            case 0: return frontHandInfo_;
            case 1: return middleHandInfo_;
            case 2: return backHandInfo_;
            default: return null;
        }
    }

    /// <summary>
    /// Returns the new card's position in its line. It also returns 0 when the card is null or the
    /// line is unknown, without adding anything.
    /// </summary>
    public int AddHandInfo(int _lineType, GameDefines.CardInfo _targetInfo)
    {
        if(null == _targetInfo)
        {
            return 0;
        }
        switch (_lineType)
        {
            default:
                return 0;
            case 0:
                frontHandInfo_.Add(_targetInfo);
                return frontHandInfo_.Count - 1;
            case 1:
                middleHandInfo_.Add(_targetInfo);
                return middleHandInfo_.Count - 1;
            case 2:
                backHandInfo_.Add(_targetInfo);
                return backHandInfo_.Count - 1;
        }
    }

    public void RemoveHandInfo(int _lineType, int _index)
    {
        switch (_lineType)
        {
            case 0:
                // RemoveAt throws ArgumentOutOfRangeException for a position outside the line.
                // Unknown lines are ignored.
                frontHandInfo_.RemoveAt(_index);
                break;
            case 1:
                middleHandInfo_.RemoveAt(_index);
                break;
            case 2:
                backHandInfo_.RemoveAt(_index);
                break;
        }
    }

    public void ClearHandInfo(int _lineType)
    {
        switch (_lineType)
        {
            case 0:
                frontHandInfo_.Clear();
                break;
            case 1:
                middleHandInfo_.Clear();
                break;
            case 2:
                backHandInfo_.Clear();
                break;
        }
    }

    public int GetHandsPoint(int _targetHand)
    {
        // Any value other than 0 or 1 returns the back line's point.
        if (_targetHand == 0)
        {
            return pointFront_;
        }
        else if (_targetHand == 1)
        {
            return pointMiddle_;
        }
        else
        {
            return pointBack_;
        }
    }

    public void GenerateHandsPoint()
    {
        for (int i = 0; i < 3; i++)
        {
            // Every line must hold at least one card, because the last card is read
            // unconditionally.
            List<GameDefines.CardInfo> temp = GetHandInfo(i);
            int Point = 0;
            int tempResult = (int)GetHandResult(i);
            // Despite the names, tempOrder holds the last card's shape and tempShape holds its
            // order.
            int tempOrder = (int)temp[temp.Count - 1].cardShape;
            int tempShape = temp[temp.Count - 1].cardOrder;
            int tempSide = 0;

            if (tempResult == (int)GameDefines.HandsName.Flush)
            {
                // Flushes rank by shape first: only here does the shape field come before the
                // order field.
                Point = int.Parse(string.Format("{0}{1:00}{2:00}{3}", tempResult, tempOrder, tempShape, tempSide));
            }
            else
            {
                // A straight ranks by its first card's order instead of its last.
                if (tempResult == (int)GameDefines.HandsName.Straight)
                {
                    tempShape = temp[0].cardOrder;
                }
                else if (tempResult == (int)GameDefines.HandsName.StraightFlush)
                {
                    // A straight flush running from order 0 to order 12 is ace-low: it gets order
                    // field 3 and the first card's shape.
                    if (temp[0].cardOrder == GameDefines.CardRankCount.TwoIsMin && temp[temp.Count - 1].cardOrder == GameDefines.CardRankCount.AceIsMax)
                    {
                        tempShape = 3;
                        tempOrder = (int)temp[0].cardShape;
                    }
                }
                else if (tempResult == (int)GameDefines.HandsName.FullHouse)
                {
                    // A full house ranks by its triple, the first cards recorded, not by its pair.
                    tempShape = temp[0].cardOrder;
                    tempOrder = (int)temp[0].cardShape;
                }
                else if (tempResult == (int)GameDefines.HandsName.OnePair)
                {
                    // For one pair, the order field becomes the first card's order, and the last
                    // card's shape moves to the trailing side digit.
                    tempSide = tempOrder;
                    tempOrder = temp[0].cardOrder;
                }

                // Fields have fixed widths, so comparing the numbers compares hand value first,
                // then the card fields. For example, hand value 2, order 11, shape 3 and side 0
                // give "2"+"11"+"03"+"0" = 211030.
                Point = int.Parse(string.Format("{0}{1:00}{2:00}{3}", tempResult, tempShape, tempOrder, tempSide));
            }

            if (0 == i)
            {
                pointFront_ = Point;
            }
            else if (1 == i)
            {
                pointMiddle_ = Point;
            }
            else
            {
                pointBack_ = Point;
            }
        }

        // Points must not decrease from front to middle to back. Equal points pass. Each violated
        // pair clears the flags of both lines it compares.
        if (pointFront_ > pointMiddle_)
        {
            isGoodArrangeFront = false;
            isGoodArrangeMiddle = false;
        }

        if (pointFront_ > pointBack_)
        {
            isGoodArrangeFront = false;
            isGoodArrangeBack = false;
        }

        if (pointMiddle_ > pointBack_)
        {
            isGoodArrangeMiddle = false;
            isGoodArrangeBack = false;
        }
    }

    public bool isBadArrange()
    {
        // One cleared flag is enough to make the arrangement bad.
        if(isGoodArrangeFront && isGoodArrangeMiddle && isGoodArrangeBack)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    public bool GetGoodHandArrange(int _type)
    {
        // Any type other than 0 or 1 returns the back line's flag.
        if (_type == 0)
        {
            return isGoodArrangeFront;
        }
        else if(_type == 1)
        {
            return isGoodArrangeMiddle;
        }

        return isGoodArrangeBack;
    }

    GameDefines.CardInfo get_first_card_for_special_hand()
    {
        // Throws ArgumentOutOfRangeException when the front line is empty.
        return this.frontHandInfo_[0];
    }

    GameDefines.CardInfo get_highest_card_for_special_hand()
    {
        // Scans all three lines. The result stays null only when every line is empty.
        GameDefines.CardInfo highCard = null;

        for (int check = 0; this.frontHandInfo_.Count > check; ++check)
        {
            this.get_higher_card(frontHandInfo_[check], ref highCard);
        }
        for (int check = 0; this.middleHandInfo_.Count > check; ++check)
        {
            this.get_higher_card(middleHandInfo_[check], ref highCard);
        }
        for (int check = 0; this.backHandInfo_.Count > check; ++check)
        {
            this.get_higher_card(backHandInfo_[check], ref highCard);
        }
        return highCard;
    }

    GameDefines.CardInfo get_highest_3_straight_card()
    {
        return this.get_highest_card_for_special_hand();
    }

    /// <summary>
    /// Reads fixed positions: front 0–1, middle 0–4 and back 0–4. The third front card is never
    /// considered, and the middle and back lines need at least five cards each.
    /// </summary>
    GameDefines.CardInfo get_highest_6_pair_card()
    {
        GameDefines.CardInfo highCard = null;

        this.get_higher_card(frontHandInfo_[0], ref highCard);
        this.get_higher_card(frontHandInfo_[1], ref highCard);

        this.get_higher_card(middleHandInfo_[0], ref highCard);
        this.get_higher_card(middleHandInfo_[1], ref highCard);
        this.get_higher_card(middleHandInfo_[2], ref highCard);
        this.get_higher_card(middleHandInfo_[3], ref highCard);

        this.get_higher_card(backHandInfo_[0], ref highCard);
        this.get_higher_card(backHandInfo_[1], ref highCard);
        this.get_higher_card(backHandInfo_[2], ref highCard);
        this.get_higher_card(backHandInfo_[3], ref highCard);

        this.get_higher_card(middleHandInfo_[4], ref highCard);
        this.get_higher_card(backHandInfo_[4], ref highCard);

        return highCard;
    }

    GameDefines.CardInfo get_highest_4_three_card()
    {
        GameDefines.CardInfo highCard = null;

        this.get_higher_card(frontHandInfo_[0], ref highCard);
        this.get_higher_card(frontHandInfo_[1], ref highCard);
        this.get_higher_card(frontHandInfo_[2], ref highCard);

        this.get_higher_card(middleHandInfo_[0], ref highCard);
        this.get_higher_card(middleHandInfo_[1], ref highCard);
        this.get_higher_card(middleHandInfo_[2], ref highCard);

        this.get_higher_card(backHandInfo_[0], ref highCard);
        this.get_higher_card(backHandInfo_[1], ref highCard);
        this.get_higher_card(backHandInfo_[2], ref highCard);

        this.get_higher_card(middleHandInfo_[3], ref highCard);
        this.get_higher_card(middleHandInfo_[4], ref highCard);

        // The fourth and fifth back cards count only when their order matches the fifth middle
        // card's order.
        if(middleHandInfo_[4].cardOrder == backHandInfo_[3].cardOrder)
        {
            this.get_higher_card(backHandInfo_[3], ref highCard);
        }

        if (middleHandInfo_[4].cardOrder == backHandInfo_[4].cardOrder)
        {
            this.get_higher_card(backHandInfo_[4], ref highCard);
        }

        return highCard;
    }

    GameDefines.CardInfo get_highest_3_flush_card()
    {
        return this.get_highest_card_for_special_hand();
    }


    void get_higher_card(GameDefines.CardInfo Check,ref GameDefines.CardInfo retTarget)
    {
        // The higher order wins. On equal order, the higher shape value wins. An exact tie keeps
        // the card found first.
        if (retTarget == null)
        {
            retTarget = Check;
        }
        else if (Check.cardOrder > retTarget.cardOrder)
        {
            retTarget = Check;
        }
        else if (Check.cardOrder == retTarget.cardOrder)
        {
            if (Check.cardShape > retTarget.cardShape)
            {
                retTarget = Check;
            }
        }
    }
}
