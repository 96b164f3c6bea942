using System.Collections.Generic;

public static class HandsJudge
{
    /// <summary>
    /// Scratch reference to the card being compared; each check assigns it before reading it.
    /// </summary>
    static GameDefines.CardInfo cashedCardInfo_;
    /// <summary>
    /// Number of other cards that must share a card's order, with a different shape, to make a
    /// three of a kind; the full house and four-triple checks reuse it as the same threshold.
    /// </summary>
    static int THREE_OF_KIND_COUNT = 2;

    /// <summary>
    /// Fixed positions used by the special-hand checks to pick cards from lines that
    /// SortGroupsFirst has reordered.
    /// </summary>
    static int CARD_IDX_0 = 0;
    static int CARD_IDX_1 = 1;
    static int CARD_IDX_2 = 2;
    static int CARD_IDX_3 = 3;
    static int CARD_IDX_4 = 4;

    public static Dictionary<int, List<GameDefines.CardInfo>> SortEntireHandList(Dictionary<int, List<GameDefines.CardInfo>> _targetHands)
    {
        // The cached list is reused between calls, so it is emptied before pooling.
        cashedSortedEntireCardList_.Clear();
        for (int i = 0; i < 3; ++i)
        {
            // Only the first cardCount cards of each line are pooled; any beyond that are dropped
            // when the lines are cleared below.
            var cardCount = AppUtilities.GetHandLineCardCount(i);
            List<GameDefines.CardInfo> targetLine = _targetHands[i];

            for (int n = 0; n < cardCount; ++n)
            {
                cashedSortedEntireCardList_.Add(targetLine[n]);
            }
        }

        cashedSortedEntireCardList_ = HandsJudge.SortHandList(cashedSortedEntireCardList_);

        // Clearing happens only after every card has been copied into the pooled list, which still
        // holds the card objects.
        _targetHands[0].Clear();
        _targetHands[1].Clear();
        _targetHands[2].Clear();

        for (int i = 0; i < cashedSortedEntireCardList_.Count; ++i)
        {
            int lineIdx = 2;

            if (i < 3)
            {
                lineIdx = 0;
            }
            else if (i < 8)
            {
                lineIdx = 1;
            }

            _targetHands[lineIdx].Add(cashedSortedEntireCardList_[i]);
        }

        return _targetHands;
    }

    /// <summary>
    /// Sorts the list itself and returns the same list, ascending by cardOrder. DoJudge,
    /// SortGroupsFirst, CheckDragons and the three-straight check depend on this ascending order.
    /// </summary>
    public static List<GameDefines.CardInfo> SortHandList(List<GameDefines.CardInfo> _targetHand)
    {
        // 낮은 카드가 앞으로 정렬
        _targetHand.Sort((GameDefines.CardInfo x, GameDefines.CardInfo y) =>
        {
            if (x.cardOrder < y.cardOrder)
            {
                return -1;
            }
            else if (x.cardOrder > y.cardOrder)
            {
                return 1;
            }
            else
            {
                // Equal orders are broken by shape, lower first: two cards of order 5 with shapes
                // 3 and 1 end up as shape 1, then shape 3.
                if (x.cardShape < y.cardShape)
                {
                    return -1;
                }
                else
                {
                    return 1;
                }
            }
        });

        return _targetHand;
    }

    /// <summary>
    /// Same ordering by cardOrder as SortHandList, but with the higher cardShape first among equal
    /// orders; it sorts in place and returns the same list.
    /// </summary>
    public static List<GameDefines.CardInfo> SortHandListShapeHigh(List<GameDefines.CardInfo> _targetHand)
    {
        _targetHand.Sort(delegate (GameDefines.CardInfo x, GameDefines.CardInfo y)
        {
            if (x.cardOrder < y.cardOrder)
            {
                return -1;
            }
            else if (x.cardOrder > y.cardOrder)
            {
                return 1;
            }
            else
            {
                // 같은 숫자이면 모양의 인덱스 역순
                if ((int)x.cardShape > (int)y.cardShape)
                {
                    return -1;
                }
                else
                {
                    return 1;
                }
            }
        });

        return _targetHand;
    }

    /// <summary>
    /// Builds a new list in which the cards of the named hand come first. The line is bucketed by
    /// order; the buckets keep the shape-high order, and that call also re-sorts _targetHand
    /// itself. Whole buckets are then appended while i counts the cards placed so far. Each branch
    /// empties the bucket it takes, so no bucket is placed twice.
    /// </summary>
    public static List<GameDefines.CardInfo> SortHandListSameCards(List<GameDefines.CardInfo> _targetHand, GameDefines.HandsName _checkJokbo)
    {
        List<GameDefines.CardInfo> sortedList = new List<GameDefines.CardInfo>();

        List<List<GameDefines.CardInfo>> list = GetSameNumberCardList(SortHandListShapeHigh(_targetHand));

        for (int i = 0; i < _targetHand.Count; )
        {
            // Four of a kind: the first bucket of four, scanning from the lowest order.
            if (i == 0 && _checkJokbo.Equals(GameDefines.HandsName.FourOfaKind))
            {
                for (int j = 0; j < list.Count; ++j)
                {
                    if (list[j].Count == 4)
                    {
                        sortedList.Add(list[j][0]);
                        sortedList.Add(list[j][1]);
                        sortedList.Add(list[j][2]);
                        sortedList.Add(list[j][3]);

                        list[j].Clear();

                        i += 4;

                        break;
                    }
                }
            }
            else if (i == 0 && (_checkJokbo.Equals(GameDefines.HandsName.ThreeOfaKind) || _checkJokbo.Equals(GameDefines.HandsName.FullHouse)))
            {
                // Three of a kind or full house: the lowest bucket of three goes first, and for a
                // full house the pair follows through the last branch. Example: 9,9,4,4,4 gives
                // 4,4,4,9,9.
                for (int j = 0; j < list.Count; ++j)
                {
                    if (list[j].Count == 3)
                    {
                        sortedList.Add(list[j][0]);
                        sortedList.Add(list[j][1]);
                        sortedList.Add(list[j][2]);

                        list[j].Clear();

                        i += 3;

                        break;
                    }
                }
            }
            else if (i == 0)
            {
                // Any other hand at the start: the scan runs from the highest order down, so the
                // highest pair leads.
                for (int j = list.Count - 1; j >= 0; --j)
                {
                    if (list[j].Count == 2)
                    {
                        sortedList.Add(list[j][0]);
                        sortedList.Add(list[j][1]);

                        list[j].Clear();

                        i += 2;

                        break;
                    }
                }
            }
            else if (i == 2 && _checkJokbo.Equals(GameDefines.HandsName.TwoPairs))
            {
                // Second pair of two pairs: scanned from the lowest order, so it is the lower
                // pair. Example: 4,4,9,9,K gives 9,9 first, then 4,4, then K through the last
                // branch.
                for (int j = 0; j < list.Count; ++j)
                {
                    if (list[j].Count == 2)
                    {
                        sortedList.Add(list[j][0]);
                        sortedList.Add(list[j][1]);

                        list[j].Clear();

                        i += 2;

                        break;
                    }
                }
            }
            else
            {
                // Remaining cards: the next non-empty bucket in ascending order, taken whole.
                for (int j = 0; j < list.Count; ++j)
                {
                    if (list[j].Count > 0)
                    {
                        for (int k = 0; k < list[j].Count; ++k)
                        {
                            sortedList.Add(list[j][k]);
                        }

                        // The count is read before Clear, which would make it zero.
                        i += list[j].Count;

                        list[j].Clear();

                        break;
                    }
                }
            }
        }

        return sortedList;
    }

    /// <summary>
    /// Returns one bucket per rank index, CardRankCount.ElementsCount of them, each holding the
    /// input's cards of that cardOrder in input order. cardOrder is used directly as the index, so
    /// it must lie in 0 to ElementsCount - 1.
    /// </summary>
    static List<List<GameDefines.CardInfo>> GetSameNumberCardList(List<GameDefines.CardInfo> _cardList)
    {
        List<List<GameDefines.CardInfo>> cardList = new List<List<GameDefines.CardInfo>>();

        for (int i = 0; i < GameDefines.CardRankCount.ElementsCount; ++i)
        {
            cardList.Add(new List<GameDefines.CardInfo>());
        }

        for (int i = 0; i < _cardList.Count; ++i)
        {
            cardList[_cardList[i].cardOrder].Add(_cardList[i]);
        }

        return cardList;
    }

    /// <summary>
    /// Per-line card objects that DoJudge fills with copies of the caller's shapes and orders;
    /// AllocateCashedTotalHands creates them once.
    /// </summary>
    static Dictionary<int, List<GameDefines.CardInfo>> cashedTotalHands_ = null;
    /// <summary>
    /// The single result object that every DoJudge call resets, fills and returns.
    /// </summary>
    static HandsJudgeResult cashedHandJudgeResult_ = new HandsJudgeResult();
    /// <summary>
    /// Work list for SortEntireHandList.
    /// </summary>
    static List<GameDefines.CardInfo> cashedSortedEntireCardList_ = new List<GameDefines.CardInfo>();

    /// <summary>
    /// Creates the cached lines once, with GetHandLineCardCount(i) new card objects under key i.
    /// Later calls return at once, so the line sizes are fixed by the first call.
    /// </summary>
    static void AllocateCashedTotalHands()
    {
        if (cashedTotalHands_ != null)
        {
            return;
        }

        cashedTotalHands_ = new Dictionary<int, List<GameDefines.CardInfo>>();

        for (int i = 0; i < 3; ++i)
        {
            var cardsInALine = AppUtilities.GetHandLineCardCount(i);

            List<GameDefines.CardInfo> targetLine = new List<GameDefines.CardInfo>();

            for (int n = 0; n < cardsInALine; ++n)
            {
                targetLine.Add(new GameDefines.CardInfo());
            }

            cashedTotalHands_.Add(i, targetLine);
        }

    }
    /// <summary>
    /// Judges the three lines of _totalHand and returns the shared result. Each line is copied
    /// field by field into the cached card objects, so sorting and hand recording never reorder the
    /// caller's lists or change its card objects. Every call returns the same object, so a result
    /// kept from an earlier call is reset and overwritten. A null dictionary is logged and returns
    /// the freshly reset result.
    /// </summary>
    public static HandsJudgeResult DoJudge(Dictionary<int, List<GameDefines.CardInfo>> _totalHand, bool _checkSpecial = false)
    {
        cashedHandJudgeResult_.ResetHandsResult();

        if (_totalHand == null)
        {
            GOSLog.LogError("The deck is uninitialized reference.");
            return cashedHandJudgeResult_;
        }

        if (cashedTotalHands_ == null)
        {
            AllocateCashedTotalHands();
        }

        for (int i = 0; i < 3; ++i)
        {
            List<GameDefines.CardInfo> targetHand = _totalHand[i];
            List<GameDefines.CardInfo> cardsInALine = cashedTotalHands_[i];
            var numCardPerLine = AppUtilities.GetHandLineCardCount(i);

            for (int n = 0; n < numCardPerLine; ++n)
            {
                // Only shape and order are copied; the cached objects keep their own identity, and
                // that identity is what the reference comparisons in the checks see.
                cardsInALine[n].cardShape = targetHand[n].cardShape;
                cardsInALine[n].cardOrder = targetHand[n].cardOrder;
            }
        }

        for (int i = 0; i < 3; ++i)
        {
            // SortHandList sorts the cached list in place, so the reassignment stores the same
            // list.
            List<GameDefines.CardInfo> sortedHand = SortHandList(cashedTotalHands_[i]);
            cashedTotalHands_[i] = sortedHand;

            List<GameDefines.CardInfo> targetHand = sortedHand;

            if (i > 0 && IsRoyalStraightFlush(i, targetHand))
            {
                cashedHandJudgeResult_.SetHandResultName(i, GameDefines.HandsName.RoyalFlush);
                continue;
            }
            else if (i > 0 && IsStraightFlush(i, targetHand))
            {
                cashedHandJudgeResult_.SetHandResultName(i, GameDefines.HandsName.StraightFlush);
                continue;
            }
            else if (i > 0 && IsFourOfaKind(i, targetHand))
            {
                cashedHandJudgeResult_.SetHandResultName(i, GameDefines.HandsName.FourOfaKind);
                continue;
            }
            else if (i > 0 && IsFullHouse(i, targetHand))
            {
                cashedHandJudgeResult_.SetHandResultName(i, GameDefines.HandsName.FullHouse);
                continue;
            }
            else if (i > 0 && IsFlush(i, targetHand, cashedHandJudgeResult_))
            {
                cashedHandJudgeResult_.SetHandResultName(i, GameDefines.HandsName.Flush);
                continue;
            }
            else if (i > 0 && IsStraight(i, targetHand, cashedHandJudgeResult_))
            {
                cashedHandJudgeResult_.SetHandResultName(i, GameDefines.HandsName.Straight);
                continue;
            }
            else if (IsThreeOfaKind(i, targetHand, cashedHandJudgeResult_))
            {
                cashedHandJudgeResult_.SetHandResultName(i, GameDefines.HandsName.ThreeOfaKind);
            }
            else if (is_two_pairs(i, targetHand, cashedHandJudgeResult_))
            {
                cashedHandJudgeResult_.SetHandResultName(i, GameDefines.HandsName.TwoPairs);
            }
            else if (IsOnePair(i, targetHand, cashedHandJudgeResult_))
            {
                cashedHandJudgeResult_.SetHandResultName(i, GameDefines.HandsName.OnePair);
            }
            else
            {
                // High card: only the last card of the ascending sort, the highest, is recorded.
                cashedHandJudgeResult_.AddHandInfo(i, cashedTotalHands_[i][cashedTotalHands_[i].Count - 1]);
            }
        }

        // Points are generated only after all three lines have a name and cards.
        cashedHandJudgeResult_.GenerateHandsPoint();

        if (_checkSpecial)
        {
            // Special hands are judged from the caller's lists in their own order, not from the
            // sorted copies. The four-triple and six-pair checks sort their own copies of the lines.
            DoJudgeSpecialHand(_totalHand);
        }

        return cashedHandJudgeResult_;
    }

    /// <summary>
    /// Reads index 0 as the lowest card, so the line must already be sorted ascending, as DoJudge
    /// leaves it. The cheap order test runs before the straight-flush test.
    /// </summary>
    static bool IsRoyalStraightFlush(int _targetLine, List<GameDefines.CardInfo> _targetHand)
    {
        if (_targetHand[0].cardOrder != 8/*10*/)
        {
            return false;
        }

        if (!IsStraightFlush(_targetLine, _targetHand))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// A straight flush is a line that passes both IsFlush and IsStraight; on success, both write
    /// the line into the shared cached result.
    /// </summary>
    static bool IsStraightFlush(int _targetLine, List<GameDefines.CardInfo> _targetHand)
    {
        if (!IsFlush(_targetLine, _targetHand, cashedHandJudgeResult_))
        {
            return false;
        }

        if (!IsStraight(_targetLine, _targetHand, cashedHandJudgeResult_))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Takes each card in turn, records it, then records every other card of the same order with a
    /// different shape. The third such partner means four matching cards, and the method returns
    /// true with those four recorded; otherwise the record is cleared before the next card.
    /// Example: in 7,7,7,7,K the first 7 skips itself at j = 0 and finds partners at j = 1, 2 and
    /// 3.
    /// </summary>
    static bool IsFourOfaKind(int _targetLine, List<GameDefines.CardInfo> _targetHand)
    {
        int numSameTypeCards = 0;

        for (int i = 0; i < _targetHand.Count; ++i)
        {
            cashedCardInfo_ = _targetHand[i];

            cashedHandJudgeResult_.AddHandInfo(_targetLine, cashedCardInfo_);

            for (int j = 0; j < _targetHand.Count; ++j)
            {
                if (cashedCardInfo_.cardOrder == _targetHand[j].cardOrder)
                {
                    if (cashedCardInfo_.cardShape != _targetHand[j].cardShape)
                    {
                        ++numSameTypeCards;

                        cashedHandJudgeResult_.AddHandInfo(_targetLine, _targetHand[j]);

                        if (3 <= numSameTypeCards)
                        {
                            return true;
                        }
                    }
                }
            }

            cashedHandJudgeResult_.ClearHandInfo(_targetLine);

            numSameTypeCards = 0;
        }

        cashedHandJudgeResult_.ClearHandInfo(_targetLine);

        return false;
    }

    /// <summary>
    /// Works in two passes. The first finds a card with THREE_OF_KIND_COUNT partners and keeps
    /// those three recorded. The second tries each card not yet recorded, adds it and looks for one
    /// partner: a hit completes the full house, and a miss removes just that card again, using the
    /// value AddHandInfo returned. Example: in 5,5,5,9,9, pass one records the three 5s from index
    /// 0, and pass two adds the 9 at index 3 and its partner at index 4.
    /// </summary>
    static bool IsFullHouse(int _targetLine, List<GameDefines.CardInfo> _targetHand)
    {
        int numSameTypeCards = 0;
        int _1stHandInfo = 0;
        bool existTriple = false;

        for (int i = 0; i < _targetHand.Count; ++i)
        {
            cashedCardInfo_ = _targetHand[i];

            _1stHandInfo = cashedHandJudgeResult_.AddHandInfo(_targetLine, cashedCardInfo_);

            for (int j = 0; j < _targetHand.Count; ++j)
            {
                if (cashedCardInfo_.cardOrder == _targetHand[j].cardOrder)
                {
                    if (cashedCardInfo_.cardShape != _targetHand[j].cardShape)
                    {
                        ++numSameTypeCards;

                        cashedHandJudgeResult_.AddHandInfo(_targetLine, _targetHand[j]);

                        if (THREE_OF_KIND_COUNT <= numSameTypeCards)
                        {
                            existTriple = true;
                            break;
                        }
                    }
                }
            }

            // Leaving here skips the clear below, so the triple stays recorded for the second
            // pass.
            if (existTriple)
            {
                break;
            }

            cashedHandJudgeResult_.ClearHandInfo(_targetLine);

            numSameTypeCards = 0;
        }

        if (existTriple == false)
        {
            cashedHandJudgeResult_.ClearHandInfo(_targetLine);
            return false;
        }

        for (int i = 0; i < _targetHand.Count; ++i)
        {
            cashedCardInfo_ = _targetHand[i];

            // 다른 족보에 포함된 카드이면 체크 건너뛰기
            if (cashedHandJudgeResult_.GetHandInfo(_targetLine).Contains(cashedCardInfo_))
            {
                continue;
            }
            else
            {
                _1stHandInfo = cashedHandJudgeResult_.AddHandInfo(_targetLine, cashedCardInfo_);
            }

            // Recorded cards are not skipped here; in DoJudge, four of a kind is tested first, so
            // a card outside the triple cannot share the triple's order.
            for (int j = 0; j < _targetHand.Count; ++j)
            {
                if (cashedCardInfo_.cardOrder == _targetHand[j].cardOrder)
                {
                    if (cashedCardInfo_.cardShape != _targetHand[j].cardShape)
                    {
                        cashedHandJudgeResult_.AddHandInfo(_targetLine, _targetHand[j]);

                        return true;
                    }
                }
            }

            cashedHandJudgeResult_.RemoveHandInfo(_targetLine, _1stHandInfo);
        }

        cashedHandJudgeResult_.ClearHandInfo(_targetLine);

        return false;
    }

    /// <summary>
    /// Compares every card's shape with the first card's, so card order does not matter. On
    /// success, if a result object is given, the whole line is stored as the hand's cards. Index 0
    /// is read, so the line must not be empty.
    /// </summary>
    static bool IsFlush(int _targetLine, List<GameDefines.CardInfo> _targetHand, HandsJudgeResult TargetResult)
    {
        cashedCardInfo_ = _targetHand[0];

        for (int i = 1; i < _targetHand.Count; ++i)
        {
            if (cashedCardInfo_.cardShape != _targetHand[i].cardShape)
            {
                return false;
            }
        }

        if (TargetResult != null)
        {
            TargetResult.SetHandInfo(_targetLine, _targetHand);
        }

        return true;
    }

    /// <summary>
    /// Expects the line sorted ascending and requires each order to be one more than the previous,
    /// so any repeated order breaks the run. When the first card is TwoIsMin and the last is
    /// AceIsMax, a gap is tolerated only before the last card. Example: orders TwoIsMin, +1, +2,
    /// +3, then AceIsMax pass, skipping the jump at the last index; TwoIsMin, +2, +3, +4, AceIsMax
    /// fails at index 1.
    /// </summary>
    static bool IsStraight(int _targetLine, List<GameDefines.CardInfo> _targetHand, HandsJudgeResult TargetResult)
    {
        bool isMaxHandFilesStraight = false;

        if (_targetHand[0].cardOrder == GameDefines.CardRankCount.TwoIsMin && _targetHand[_targetHand.Count - 1].cardOrder == GameDefines.CardRankCount.AceIsMax)
        {
            isMaxHandFilesStraight = true;
        }

        for (int i = 0; i < _targetHand.Count; ++i)
        {
            if (i == 0)
            {
                cashedCardInfo_ = _targetHand[i];
            }
            else
            {
                if (cashedCardInfo_.cardOrder + 1 != _targetHand[i].cardOrder)
                {
                    if (!isMaxHandFilesStraight || i != _targetHand.Count - 1)
                    {
                        return false;
                    }
                    else
                    {
                        continue;
                    }
                }

                cashedCardInfo_ = _targetHand[i];
            }
        }

        if (TargetResult != null)
        {
            TargetResult.SetHandInfo(_targetLine, _targetHand);
        }

        return true;
    }

    /// <summary>
    /// Same scan as IsFourOfaKind, but with THREE_OF_KIND_COUNT partners: it returns true once a
    /// card has two others of its order, leaving those three recorded when a result is given. With
    /// a null result it is a pure test, which is how the four-triple check uses it.
    /// </summary>
    static bool IsThreeOfaKind(int _targetLine, List<GameDefines.CardInfo> _targetHand, HandsJudgeResult TargetResult)
    {
        int numSameTypeCards = 0;

        for (int i = 0; i < _targetHand.Count; ++i)
        {
            cashedCardInfo_ = _targetHand[i];

            if (TargetResult != null)
            {
                TargetResult.AddHandInfo(_targetLine, cashedCardInfo_);
            }

            for (int j = 0; j < _targetHand.Count; ++j)
            {
                if (cashedCardInfo_.cardOrder == _targetHand[j].cardOrder)
                {
                    if (cashedCardInfo_.cardShape != _targetHand[j].cardShape)
                    {
                        ++numSameTypeCards;

                        if (TargetResult != null)
                        {
                            TargetResult.AddHandInfo(_targetLine, _targetHand[j]);
                        }

                        if (THREE_OF_KIND_COUNT <= numSameTypeCards)
                        {
                            return true;
                        }
                    }
                }
            }

            if (TargetResult != null)
            {
                TargetResult.ClearHandInfo(_targetLine);
            }

            numSameTypeCards = 0;
        }

        if (TargetResult != null)
        {
            cashedHandJudgeResult_.ClearHandInfo(_targetLine);
        }

        return false;
    }

    /// <summary>
    /// Finds the first card, in list order, that has a partner, and holds the two in same_cards.
    /// The second pass tries each card outside same_cards, looking for a partner also outside it.
    /// The first hit gives four cards, which are recorded only then, so failure leaves nothing to
    /// clear. Four cards of one order with different shapes also pass, as two pairs of that order.
    /// </summary>
    static bool is_two_pairs(int hand_type, List<GameDefines.CardInfo> hand_cards, HandsJudgeResult TargetResult)
    {
        List<GameDefines.CardInfo> same_cards = new List<GameDefines.CardInfo>();
        bool existPair = false;
        for (int i = 0; i < hand_cards.Count; i++)
        {
            same_cards.Add(hand_cards[i]);
            for (int j = 0; j < hand_cards.Count; j++)
            {
                if (is_pair_card(hand_cards[i], hand_cards[j]))
                {
                    existPair = true;
                    same_cards.Add(hand_cards[j]);
                    break;
                }
            }
            if (existPair)
            {
                break;
            }

            // No partner for this card: drop it and try the next.
            same_cards.Clear();
        }

        if (existPair == false)
        {
            return false;
        }

        for (int i = 0; i < hand_cards.Count; i++)
        {
            if (same_cards.Contains(hand_cards[i]))
            {
                continue;
            }

            same_cards.Add(hand_cards[i]);
            for (int j = 0; j < hand_cards.Count; j++)
            {
                if (same_cards.Contains(hand_cards[j]))
                {
                    continue;
                }

                if (is_pair_card(hand_cards[i], hand_cards[j]))
                {
                    same_cards.Add(hand_cards[j]);

                    if (TargetResult != null)
                    {
                        for (int k = 0; k < same_cards.Count; k++)
                        {
                            TargetResult.AddHandInfo(hand_type, same_cards[k]);
                        }
                    }

                    return true;
                }
            }
            // Removes the tentative card added at the top of this iteration.
            same_cards.RemoveAt(same_cards.Count - 1);
        }

        return false;
    }

    /// <summary>
    /// Records the first card in list order that has a partner, together with that partner, and
    /// returns true; on a sorted line that is the lowest pair. DoJudge reaches this only after
    /// three of a kind and two pairs have failed.
    /// </summary>
    static bool IsOnePair(int _targetLine, List<GameDefines.CardInfo> _targetHand, HandsJudgeResult TargetResult)
    {
        for (int i = 0; i < _targetHand.Count; ++i)
        {
            cashedCardInfo_ = _targetHand[i];

            if (TargetResult != null)
            {
                TargetResult.AddHandInfo(_targetLine, cashedCardInfo_);
            }

            for (int j = 0; j < _targetHand.Count; ++j)
            {
                if (cashedCardInfo_.cardOrder == _targetHand[j].cardOrder)
                {
                    if (cashedCardInfo_.cardShape != _targetHand[j].cardShape)
                    {
                        if (TargetResult != null)
                        {
                            TargetResult.AddHandInfo(_targetLine, _targetHand[j]);
                        }

                        return true;
                    }
                }
            }

            if (TargetResult != null)
            {
                TargetResult.ClearHandInfo(_targetLine);
            }
        }

        if (TargetResult != null)
        {
            TargetResult.ClearHandInfo(_targetLine);
        }

        return false;
    }

    /// <summary>
    /// Copies the caller's lines into new lists keyed 0 to Count - 1, then tests the special hands
    /// in priority order, stopping at the first hit. A hit is written into the shared result
    /// together with the copied lines and scored there; with no hit, the result is left as it was.
    /// The result is not reset here, so when this is called on its own it writes into whatever the
    /// last DoJudge left.
    /// </summary>
    public static void DoJudgeSpecialHand(Dictionary<int, List<GameDefines.CardInfo>> _totalHand)
    {
        Dictionary<int, List<GameDefines.CardInfo>> _TotalHands = new Dictionary<int, List<GameDefines.CardInfo>>();

        // 받아온 핸드족보 대입
        for (int i = 0; i < _totalHand.Count; ++i)
        {
            _TotalHands.Add(i, new List<GameDefines.CardInfo>());

            for (int j = 0; j < _totalHand[i].Count; ++j)
            {
                _TotalHands[i].Add(_totalHand[i][j]);
            }
        }

        // 우선순위가 높은 족보부터 체크
        GameDefines.HandsName handsName = CheckDragons(_TotalHands);

        if (handsName == GameDefines.HandsName.None)
        {
            if (is_special_four_trice_hand(_TotalHands))
            {
                handsName = GameDefines.HandsName.FourThrice;
            }
            else if (is_special_six_pair_hand(_TotalHands))
            {
                handsName = GameDefines.HandsName.SixPairs;
            }
            else if (is_special_three_straight_hand(_TotalHands))
            {
                handsName = GameDefines.HandsName.ThreeStraights;
            }
            else if (is_special_three_flush_hand(_TotalHands))
            {
                handsName = GameDefines.HandsName.ThreeFlushes;
            }
        }

        if (handsName != GameDefines.HandsName.None)
        {
            cashedHandJudgeResult_.SetSpecialHandResult(handsName, _TotalHands);

            cashedHandJudgeResult_.CalculateSpecialHandPoints();
        }
    }

    /// <summary>
    /// Returns RoyalDragon when all cards share one shape, Dragon when the sorted orders run
    /// without a gap, otherwise None. One shape is tested first, so it takes precedence.
    /// </summary>
    static GameDefines.HandsName CheckDragons(Dictionary<int, List<GameDefines.CardInfo>> _TotalHands)
    {
        List<GameDefines.CardInfo> totalCards = new List<GameDefines.CardInfo>();

        totalCards.AddRange(_TotalHands[0]);
        totalCards.AddRange(_TotalHands[1]);
        totalCards.AddRange(_TotalHands[2]);

        // SortHandList sorts this new combined list, so the copied lines keep their own order.
        List<GameDefines.CardInfo> sortedHand = SortHandList(totalCards);

        if (is_all_flush(sortedHand))
        {
            return GameDefines.HandsName.RoyalDragon;
        }
        else if (is_all_straight(sortedHand))
        {
            return GameDefines.HandsName.Dragon;
        }

        return GameDefines.HandsName.None;
    }

    /// <summary>
    /// Every card must share the first card's shape; an empty or one-card list passes.
    /// </summary>
    static bool is_all_flush(List<GameDefines.CardInfo> total_cards)
    {
        for (int i = 1; i < total_cards.Count; i++)
        {
            if (total_cards[i].cardShape != total_cards[0].cardShape)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// The sorted list must rise by exactly one order per card, with no repeats, e.g. orders 0, 1,
    /// 2, 3. Unlike IsStraight, there is no AceIsMax exception. Index 0 is read, so the list must
    /// not be empty.
    /// </summary>
    static bool is_all_straight(List<GameDefines.CardInfo> total_cards)
    {
        int length_ = total_cards.Count;
        GameDefines.CardInfo compare1 = total_cards[0];
        for (int i = 1; i < length_; i++)
        {
            if (compare1.cardOrder + 1 != total_cards[i].cardOrder)
            {
                return false;
            }

            compare1 = total_cards[i];
        }

        return true;
    }

    static bool is_special_four_trice_hand(Dictionary<int, List<GameDefines.CardInfo>> _TotalHands)
    {
        //전체 카드들을 받아온다.
        List<GameDefines.CardInfo> firstCards = new List<GameDefines.CardInfo>();
        List<GameDefines.CardInfo> secondCards = new List<GameDefines.CardInfo>();
        List<GameDefines.CardInfo> thirdCards = new List<GameDefines.CardInfo>();


        // Each line's triple first, so the fixed positions below hold it wherever it was placed.
        List<GameDefines.CardInfo> middleCards = SortGroupsFirst(_TotalHands[1], 3);
        List<GameDefines.CardInfo> backCards = SortGroupsFirst(_TotalHands[2], 3);

        firstCards = _TotalHands[0];
        secondCards.Add(middleCards[CARD_IDX_0]);
        secondCards.Add(middleCards[CARD_IDX_1]);
        secondCards.Add(middleCards[CARD_IDX_2]);
        secondCards.Add(middleCards[CARD_IDX_3]);

        thirdCards.Add(backCards[CARD_IDX_0]);
        thirdCards.Add(backCards[CARD_IDX_1]);
        thirdCards.Add(backCards[CARD_IDX_2]);

        if (IsThreeOfaKind(0, firstCards, null))
        {
            if (IsThreeOfaKind(1, secondCards, null))
            {
                if (IsThreeOfaKind(2, thirdCards, null))
                {
                    List<GameDefines.CardInfo> forPairCards = new List<GameDefines.CardInfo>();

                    forPairCards.Add(middleCards[CARD_IDX_3]);
                    forPairCards.Add(middleCards[CARD_IDX_4]);
                    forPairCards.Add(backCards[CARD_IDX_3]);
                    forPairCards.Add(backCards[CARD_IDX_4]);

                    int pairCnt = 0;
                    // 2, 3맨중에 페어가 2갠지 확인
                    for (int i = 0; i < forPairCards.Count; i++)
                    {
                        for (int j = 0; j < forPairCards.Count; j++)
                        {
                            if (is_pair_card(forPairCards[i], forPairCards[j]))
                            {
                                pairCnt++;
                                if (pairCnt >= THREE_OF_KIND_COUNT)
                                {
                                    //페어의 갯수가 2일때 트리플 4개로 판단한다. 
                                    return true;
                                }
                            }
                        }
                        pairCnt = 0;
                    }
                }
            }
        }

        return false;
    }

    static bool is_special_six_pair_hand(Dictionary<int, List<GameDefines.CardInfo>> _TotalHands)
    {
        //전체 카드들을 받아온다.
        List<GameDefines.CardInfo> firstCards = new List<GameDefines.CardInfo>();
        List<GameDefines.CardInfo> secondCards = new List<GameDefines.CardInfo>();
        List<GameDefines.CardInfo> thirdCards = new List<GameDefines.CardInfo>();

        // Each line's pairs first, so the fixed positions below hold them wherever they were placed.
        List<GameDefines.CardInfo> frontCards = SortGroupsFirst(_TotalHands[0], 2);
        List<GameDefines.CardInfo> middleCards = SortGroupsFirst(_TotalHands[1], 2);
        List<GameDefines.CardInfo> backCards = SortGroupsFirst(_TotalHands[2], 2);

        firstCards.Add(frontCards[CARD_IDX_0]);
        firstCards.Add(frontCards[CARD_IDX_1]);
        secondCards.Add(middleCards[CARD_IDX_0]);
        secondCards.Add(middleCards[CARD_IDX_1]);
        secondCards.Add(middleCards[CARD_IDX_2]);
        secondCards.Add(middleCards[CARD_IDX_3]);
        thirdCards.Add(backCards[CARD_IDX_0]);
        thirdCards.Add(backCards[CARD_IDX_1]);
        thirdCards.Add(backCards[CARD_IDX_2]);
        thirdCards.Add(backCards[CARD_IDX_3]);

        if (IsOnePair(0, firstCards, null))
        {
            if (is_two_pairs(1, secondCards, null))
            {
                if (is_two_pairs(2, thirdCards, null))
                {
                    // 두 몸체의 5번째 카드들이 모두 페어상태인지 확인한다.
                    GameDefines.CardInfo compareCenter1 = frontCards[CARD_IDX_2];
                    GameDefines.CardInfo compareCenter2 = middleCards[CARD_IDX_4];
                    GameDefines.CardInfo compareCenter3 = backCards[CARD_IDX_4];

                    if (is_pair_card(compareCenter1, compareCenter2) || is_pair_card(compareCenter2, compareCenter3) || is_pair_card(compareCenter1, compareCenter3))
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// A copy of the line with the cards that make whole groups of _groupSize (pairs or triples)
    /// first and the rest after, each part in ascending order.
    /// </summary>
    static List<GameDefines.CardInfo> SortGroupsFirst(List<GameDefines.CardInfo> _line, int _groupSize)
    {
        List<GameDefines.CardInfo> grouped = new List<GameDefines.CardInfo>();
        List<GameDefines.CardInfo> rest = new List<GameDefines.CardInfo>();
        // Works on a sorted copy, so the line passed in keeps its order; the buckets come out in
        // ascending order, with lower shapes first.
        List<List<GameDefines.CardInfo>> sameNumbers = GetSameNumberCardList(SortHandList(new List<GameDefines.CardInfo>(_line)));

        for (int i = 0; i < sameNumbers.Count; ++i)
        {
            // Rounds the bucket size down to a multiple of _groupSize: with size 3, four cards of
            // one order put 3 in grouped and 1 in rest; with size 2, three cards put 2 and 1.
            int groupedCount = sameNumbers[i].Count / _groupSize * _groupSize;

            for (int j = 0; j < sameNumbers[i].Count; ++j)
            {
                (j < groupedCount ? grouped : rest).Add(sameNumbers[i][j]);
            }
        }

        grouped.AddRange(rest);
        return grouped;
    }

    /// <summary>
    /// Each line must pass IsStraight after SortHandList, which sorts the copied lines in place.
    /// When this check runs, the lines later handed to SetSpecialHandResult are therefore in
    /// ascending order.
    /// </summary>
    static bool is_special_three_straight_hand(Dictionary<int, List<GameDefines.CardInfo>> _TotalHands)
    {
        //전체 카드들을 받아온다.
        List<GameDefines.CardInfo> firstCards = new List<GameDefines.CardInfo>();
        List<GameDefines.CardInfo> secondCards = new List<GameDefines.CardInfo>();
        List<GameDefines.CardInfo> thirdCards = new List<GameDefines.CardInfo>();

        firstCards = SortHandList(_TotalHands[0]);
        secondCards = SortHandList(_TotalHands[1]);
        thirdCards = SortHandList(_TotalHands[2]);

        if (IsStraight(0, firstCards, null))
        {
            if (IsStraight(1, secondCards, null))
            {
                if (IsStraight(2, thirdCards, null))
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Each line must be of one shape. IsFlush is called without a result, so nothing is recorded,
    /// and card order is irrelevant.
    /// </summary>
    static bool is_special_three_flush_hand(Dictionary<int, List<GameDefines.CardInfo>> _TotalHands)
    {
        if (IsFlush(0, _TotalHands[0], null))
        {
            if (IsFlush(1, _TotalHands[1], null))
            {
                if (IsFlush(2, _TotalHands[2], null))
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// True for two distinct card objects with the same order and different shapes. The reference
    /// test keeps a card from pairing with itself in loops that compare every card with every card.
    /// </summary>
    static bool is_pair_card(GameDefines.CardInfo compare1, GameDefines.CardInfo compare2)
    {
        if (compare1 != compare2 && compare1.cardOrder == compare2.cardOrder && compare1.cardShape != compare2.cardShape)
        {
            return true;
        }

        return false;
    }
}
