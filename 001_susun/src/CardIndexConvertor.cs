/*
 * Splits a flat card sequence into front, middle and back lines, and packs the lines back into a
 * flat byte list. It also maps a card's shape and order to one index, which serves as the sprite
 * position in the loaded card images and as the byte written by DicToArrayList. A single lazily
 * created instance is shared through Instance. LoadCardImage must run before GetCardImage, because
 * the sprite array is only filled there.
 */
using System.Collections.Generic;
using UnityEngine;

public class CardIndexConvertor
{
    private Sprite[] cardImages;

    private static CardIndexConvertor instance = null;

    public static CardIndexConvertor Instance
    {
        get
        {
            // The instance is created on the first read of Instance, and that same object is
            // returned on every later read.
            if (null == instance)
                instance = new CardIndexConvertor();
            return instance;
        }
    }

    public void LoadCardImage()
    {
        cardImages = Resources.LoadAll<Sprite>("card_img");
    }

    /// <summary>
    /// 패인포에서 받아오는 패를 변환합니다.
    /// </summary>
    public Dictionary<int, List<GameDefines.CardInfo>> GetCardDic(List<GameDefines.CardInfo> _cardArrayList)
    {
        Dictionary<int, List<GameDefines.CardInfo>> cardArrayList = new Dictionary<int, List<GameDefines.CardInfo>>();
        cardArrayList.Clear();

        List<GameDefines.CardInfo> frontHand = new List<GameDefines.CardInfo>();
        List<GameDefines.CardInfo> middleHand = new List<GameDefines.CardInfo>();
        List<GameDefines.CardInfo> backHand = new List<GameDefines.CardInfo>();

        // Cards go to lines by their position in the input. Through IndexToHandType, positions 0–2
        // go to front, 3–7 to middle and 8–12 to back, so a 13-card list splits 3/5/5.
        for (int i = 0; i < _cardArrayList.Count; i++)
        {
            int cardType = IndexToHandType(i);

            switch (cardType)
            {
                case 0:     // front
                    frontHand.Add(_cardArrayList[i]);
                    break;
                case 1:
                    middleHand.Add(_cardArrayList[i]); // middle
                    break;
                case 2:
                    backHand.Add(_cardArrayList[i]);   // back
                    break;
            }
        }

        cardArrayList.Add(0, frontHand);
        cardArrayList.Add(1, middleHand);
        cardArrayList.Add(2, backHand);

        // Front can hold more than three only when the input has more than 13 cards, because
        // positions past 12 map to type 0. The split result is still returned after logging.
        if (3 < cardArrayList[0].Count)
        {
            GOSLog.LogError("Error Front Card Count! : " + cardArrayList[0].Count + " Middle : " + cardArrayList[1].Count + " Back : " + cardArrayList[2].Count);
        }

        return cardArrayList;
    }

    /// <summary>
    /// 소켓에서 받아온 배열 정보를 변환합니다.
    /// </summary>
    public Dictionary<int, List<GameDefines.CardInfo>> GetCardDic(List<byte> _cardArrayList)
    {
        Dictionary<int, List<GameDefines.CardInfo>> cardArrayList = new Dictionary<int, List<GameDefines.CardInfo>>();
        cardArrayList.Clear();

        List<GameDefines.CardInfo> topHand = new List<GameDefines.CardInfo>();
        List<GameDefines.CardInfo> middleHand = new List<GameDefines.CardInfo>();
        List<GameDefines.CardInfo> bottomHand = new List<GameDefines.CardInfo>();

        for (int i = 0; i < _cardArrayList.Count; i++)
        {
            // Each byte goes through the CardInfo constructor, then uses the same position split
            // as the overload above, but without the front-size check.
            GameDefines.CardInfo cardInfo = new GameDefines.CardInfo(_cardArrayList[i]);

            int cardType = IndexToHandType(i);

            switch (cardType)
            {
                case 0: // Top
                    topHand.Add(cardInfo);
                    break;
                case 1: //Middle
                    middleHand.Add(cardInfo);
                    break;
                case 2:
                    bottomHand.Add(cardInfo);   //Bottom
                    break;
            }
        }

        cardArrayList.Add(0, topHand); 
        cardArrayList.Add(1, middleHand);
        cardArrayList.Add(2, bottomHand);

        return cardArrayList;
    }

    /// <summary>
    /// 카드정보를 이미지의 인덱스로 변환포맷으로 바꾼다.
    /// </summary>
    public int CardinfoToIndex(GameDefines.CardShape _targetShape, int _targetOrder)
    {
        // Each shape owns a block of ElementsCount consecutive indexes. For example, shape value 2
        // with order 5 gives 2 × ElementsCount + 5.
        return ((int)_targetShape * GameDefines.CardRankCount.ElementsCount) + _targetOrder;
    }

    /// <summary>
    /// Dictionary컨테이너를 List&lt;Byte&gt;로 변환한다.
    /// </summary>
    public List<byte> DicToArrayList(Dictionary<int, List<GameDefines.CardInfo>> _inputDic)
    {
        List<byte> retList = new List<byte>();

        // Lines are written front, then middle, then back, so reading the bytes back with
        // GetCardDic(List<byte>) lands each card on its original line. Keys 0, 1 and 2 must all
        // exist, or the indexer throws KeyNotFoundException.
        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < _inputDic[i].Count; j++)
            {
                GameDefines.CardShape shape = _inputDic[i][j].cardShape;
                int number = _inputDic[i][j].cardOrder;

                byte address = (byte)CardinfoToIndex(shape, number);

                retList.Add(address);
            }
        }

        return retList;
    }

    /// <summary>
    /// 카드의 문양과 숫자를 이용해서 카드이미지를 가져온다.
    /// </summary>
    public Sprite GetCardImage(GameDefines.CardShape _targetShape, int _targetOrder)
    {
        int cardIndex = CardinfoToIndex(_targetShape, _targetOrder);

        // If LoadCardImage has not run yet, cardImages is null here. An index at or past the
        // loaded sprite count throws IndexOutOfRangeException.
        return cardImages[cardIndex];
    }

    /// <summary>
    /// 카드인덱스를 말이 있는 곳의 인덱스로 갖고옴
    /// </summary>
    public int GetHandIndex(int _handType, int _index)
    {
        // Turns a flat position into a position within its own line by subtracting the card counts
        // of the lines before it. _handType should be IndexToHandType of the same index. Unknown
        // types return the index unchanged.
        int retIndex = _index;

        switch (_handType)
        {
            case 0:
                break;
            case 1:
                retIndex = _index - GameDefines.HandLineCardCount.Front;
                break;
            case 2:
                retIndex = _index - (GameDefines.HandLineCardCount.Front + GameDefines.HandLineCardCount.MiddleBack);
                break;
        }

        return retIndex;
    }

    public int IndexToHandType(int _index)
    {
        // Positions below 3, including negatives, and positions above 12 all fall through to 0,
        // the front line.
        int retHandType = 0;
        if (3 <= _index && 8 > _index)
        {
            retHandType = 1;
        }
        if (8 <= _index && 12 >= _index)
        {
            retHandType = 2;
        }

        return retHandType;
    }
}
