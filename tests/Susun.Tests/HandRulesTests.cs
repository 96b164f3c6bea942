/*
 * Builds hands from short card text and judges them with HandsJudge.DoJudge as three lines keyed
 * 0, 1 and 2, holding three, five and five cards. The tests check the hand name of each line, the
 * order rule between lines, special hands over all thirteen cards and back-line points. They also
 * check that RecommendAi's arrangement is legal and that card indices convert both ways. No state
 * is shared, so these tests need no reset and no collection.
 */
using System.Collections.Generic;
using System.Linq;
using GameDefines;
using Xunit;

// G9: HandsJudge / HandsJudgeResult, RecommendAi and CardIndexConvertor.
public class HandRulesTests
{
    // "Qh" = queen of hearts; shapes d c h s are 0..3, orders 2..A are 0..12.
    static List<CardInfo> Cards(string cards)
    {
        // The rank character comes first and the shape second, so "Qh" gives shape index 2 and
        // order 10. A character found in neither string gives -1.
        return cards.Split(' ').Select(c => new CardInfo((CardShape)"dchs".IndexOf(c[1]), "23456789TJQKA".IndexOf(c[0]))).ToList();
    }

    static Dictionary<int, List<CardInfo>> Hand(string front, string middle, string back)
    {
        // Key 0 is the front line of three cards, 1 the middle and 2 the back, which is how the
        // other tests read them back.
        return new Dictionary<int, List<CardInfo>> { { 0, Cards(front) }, { 1, Cards(middle) }, { 2, Cards(back) } };
    }

    [Theory]
    [InlineData("2d 2c 5h", "7d 8c 9h Td Jc", "3s 5s 8s Ts Ks", HandsName.OnePair, HandsName.Straight, HandsName.Flush)]
    [InlineData("4d 4c 4h", "9d Kc 9c 9h Kd", "Qd Qc 2h Qh Qs", HandsName.ThreeOfaKind, HandsName.FullHouse, HandsName.FourOfaKind)]
    [InlineData("2d 7c Kh", "5d 8h 5c 8d Jc", "Ks 9s Js Qs Ts", HandsName.HighCard, HandsName.TwoPairs, HandsName.StraightFlush)]
    [InlineData("2d 7c Kh", "Ad 2c 3h 4d 5c", "Th Jh Qh Kh Ah", HandsName.HighCard, HandsName.Straight, HandsName.RoyalFlush)]
    public void EachLineIsNamedByItsHand(string front, string middle, string back, HandsName f, HandsName m, HandsName b)
    {
        HandsJudgeResult result = HandsJudge.DoJudge(Hand(front, middle, back));

        Assert.Equal(new[] { f, m, b }, new[] { result.GetHandResult(0), result.GetHandResult(1), result.GetHandResult(2) });
    }

    [Theory]
    [InlineData("2d 5c 7h", "3d 3c 8h 9d Jc", "Ks Kd 4h 6c Tc", false)]
    [InlineData("Kd Kc 7h", "3d 3c 8h 9d Jc", "As Ad 4h 6c Tc", true)]      // front pair over middle pair
    [InlineData("2d 5c 7h", "3d 3c 3h Kd Kc", "9s 9d 9h 2c 2h", false)]     // full houses rank by the triple
    [InlineData("2d 5c 7h", "3h 6h 9h Jh Ah", "2s 4s 6s 8s 9s", false)]     // flushes rank by shape
    [InlineData("2d 5c 7h", "Ah 2h 3h 4h 5h", "9s Ts Js Qs Ks", false)]     // the ace-low straight flush is 5-high
    public void AnArrangementIsBadWhenALineOutranksALaterOne(string front, string middle, string back, bool bad)
    {
        // In the second row the front pair of kings outranks the middle pair of threes, so that
        // arrangement is bad. The other rows stay in order once full houses, flushes and the
        // ace-low straight flush are ranked as their notes say.
        Assert.Equal(bad, HandsJudge.DoJudge(Hand(front, middle, back)).isBadArrange());
    }

    [Theory]
    [InlineData("2s 3s 4s", "5s 6s 7s 8s 9s", "Ts Js Qs Ks As", HandsName.RoyalDragon)]
    [InlineData("2d 3c 4h", "5s 6d 7c 8h 9s", "Td Jc Qh Ks Ad", HandsName.Dragon)]
    [InlineData("2d 2c 2h", "6d 6c 4d 4c 4h", "9d 9c 9h 6h Kd", HandsName.FourThrice)]
    [InlineData("2d 9c 2h", "5d 7c 5c 7d Kc", "Jd Jc Ad Ac Kd", HandsName.SixPairs)]
    [InlineData("2d 3c 4h", "7s 8d 9c Th Js", "9d Tc Jh Qs Kd", HandsName.ThreeStraights)]
    [InlineData("2d 5d 9d", "3c 6c 8c Tc Qc", "4h 7h 9h Jh Kh", HandsName.ThreeFlushes)]
    [InlineData("2d 5c 7h", "3d 3c 8h 9d Jc", "Ks Kd 4h 6c Tc", HandsName.BadArrange)]
    public void SpecialHandsAreFoundWhereverTheCardsSit(string front, string middle, string back, HandsName special)
    {
        // The true argument asks for the special hand as well. The last row has no special hand
        // and expects BadArrange here, although isBadArrange is false for the same cards in the
        // test above.
        Assert.Equal(special, HandsJudge.DoJudge(Hand(front, middle, back), true).SpecialJokbo_);
    }

    [Theory]
    [InlineData("Kd Kc 2h 5c 8d", "Qd Qc Ah 5c 8d")]
    [InlineData("Td Jc Qh Ks Ad", "9s Td Jc Qh Ks")]
    [InlineData("4d 4c 4h 4s 2c", "Ad Ac Ah Kd Kc")]
    public void AWinningBackLineScoresMoreThanTheOpponents(string winner, string loser)
    {
        // Front and middle are the same in both calls, so only the back line moves the points:
        // kings over queens, ace-high straight over king-high, and four of a kind over a full
        // house.
        int winnerPoint = HandsJudge.DoJudge(Hand("2d 3c 4h", "2c 3d 5h 6c 8d", winner)).GetBackPoint();
        int loserPoint = HandsJudge.DoJudge(Hand("2d 3c 4h", "2c 3d 5h 6c 8d", loser)).GetBackPoint();

        Assert.True(winnerPoint > loserPoint, winnerPoint + " <= " + loserPoint);
    }

    [Theory]
    [InlineData("3d 3c 3h 9d 9s 9h Ks Kc 2d 2s 5h 7d Jc")]
    [InlineData("2s 4s 6s 8s 9s 3h 6h 9h Jh Ah 5d Tc Qd")]
    [InlineData("2d 5c 9h Jd Ac 4s 4h 7c 7d Ks Td 3c 8h")]
    public void TheRecommendedArrangementIsLegal(string deal)
    {
        List<CardInfo> cards = Cards(deal);
        RecommendAi ai = new RecommendAi();
        // The thirteen dealt cards are converted into the line dictionary the AI takes, and the AI
        // then rearranges them.
        ai.set_recommend_card_list(CardIndexConvertor.Instance.GetCardDic(cards));

        Dictionary<int, List<CardInfo>> arranged = ai.get_recommend_card_list();
        HandsJudgeResult result = HandsJudge.DoJudge(arranged);

        Assert.False(result.isBadArrange());
        Assert.Equal(new[] { 3, 5, 5 }, new[] { arranged[0].Count, arranged[1].Count, arranged[2].Count });
        // Each card is reduced to shape*13+order (Qh is 2*13+10 = 36) and both lists are sorted.
        // So this holds only when the recommendation uses each dealt card exactly once.
        Assert.Equal(cards.Select(c => (int)c.cardShape * 13 + c.cardOrder).OrderBy(i => i), ai.get_recommend_card_index().Select(c => (int)c.cardShape * 13 + c.cardOrder).OrderBy(i => i));
        // The hand name the AI recommends for each line must match what the judge gives that line.
        for (int line = 0; line < 3; ++line)
            Assert.Equal(ai.get_recommended_jokbo(line), result.GetHandResult(line));
    }

    [Fact]
    public void CardIndicesConvertBothWays()
    {
        // Each byte is shape*13+order. The first three bytes fill the front line and the next five
        // the middle, so hand[1][1] is byte 51 = 3*13+12, the ace of spades.
        List<byte> dealt = new List<byte> { 0, 13, 26, 39, 51, 12, 25, 5, 18, 31, 44, 7, 20 };

        Dictionary<int, List<CardInfo>> hand = CardIndexConvertor.Instance.GetCardDic(dealt);

        Assert.Equal(new[] { 3, 5, 5 }, new[] { hand[0].Count, hand[1].Count, hand[2].Count });
        Assert.Equal(CardShape.Spade, hand[1][1].cardShape);
        Assert.Equal(12, hand[1][1].cardOrder);
        // Converting back must give the same bytes in the same order.
        Assert.Equal(dealt, CardIndexConvertor.Instance.DicToArrayList(hand));
    }
}
