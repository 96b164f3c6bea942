using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class TableCardObject : MonoBehaviour
{
    //애니메이션에 필요한 오브젝트..
    [SerializeField]
    private List<GameObject> animationCardList;

    //카드
    [SerializeField]
    private List<Image> frontCardImage;
    [SerializeField]
    private List<Image> middleCardImage;
    [SerializeField]
    private List<Image> backCardImage;
    [HideInInspector]
    public List<Sprite> cardOriginImages;


    //딜시 시작위치
    [SerializeField]
    private GameObject startParentTrans = null;
    [SerializeField]
    private Vector3 startPos = Vector3.zero;
    [SerializeField]
    private Vector3 startRotate = Vector3.zero;
    [SerializeField]
    private Vector3 startScale = Vector3.zero;
    //딜 완료후 도착위치
    private List<Vector3> targetPos;
    private List<Vector3> endRotate;
    [SerializeField]
    private Vector3 endScale = Vector3.zero;
    //딜 완료후 도착위치 타겟 부모
    private Transform targetParentsTran;

    [SerializeField]
    private float delayTime;
    [SerializeField]
    private float aniSpeed;
    [SerializeField]
    private float startDelay;

    [SerializeField]
    private Sprite backImage;
    [SerializeField]
    private bool isPlayer;

    //현재 애니메이션 배분중인 카드 인덱스
    private int currentAniCardIndex = 0;

    private CardIndexConvertor convertor = null;
    private PlayerGameDataMgr cardDataInst = null;

    private Coroutine dealAniCoroutine = null;

    void Awake()
    {
        targetPos = new List<Vector3>();
        endRotate = new List<Vector3>();
        targetPos.Clear();
        targetParentsTran = gameObject.transform;
        cardDataInst = PlayerGameDataMgr.Instance;
        convertor = CardIndexConvertor.Instance;

        for (int i = 0; i < animationCardList.Count; i++)
        {
            targetPos.Add(animationCardList[i].transform.localPosition);
            endRotate.Add(animationCardList[i].transform.localRotation.eulerAngles);
        }
    }

    public void DisableAction()
    {
        if (null != dealAniCoroutine)
        {
            StopCoroutine(dealAniCoroutine);
            dealAniCoroutine = null;
        }

        DealEnd();
    }

    //카드 이미지 세팅
    public void SetCartImage(int _type)
    {
        List<GameDefines.CardInfo> cardlist = cardDataInst.GetHand(_type);
        for (int i = 0; i < cardlist.Count; i++)
        {
            GameDefines.CardInfo cardInfo = cardlist[i];
            switch (_type)
            {
                case 0:
                    frontCardImage[i].sprite = convertor.GetCardImage(cardInfo.cardShape, cardInfo.cardOrder);
                    break;
                case 1:
                    middleCardImage[i].sprite = convertor.GetCardImage(cardInfo.cardShape, cardInfo.cardOrder);
                    break;
                case 2:
                    backCardImage[i].sprite = convertor.GetCardImage(cardInfo.cardShape, cardInfo.cardOrder);
                    break;
            }
        }
    }
    //핸드 카드를 핸드로 분리
    public List<Image> GetHandCardList(int _type) //0:front 1:middle 2:back
    {
        if (_type.Equals(0))
            return frontCardImage;
        else if (_type.Equals(1))
            return middleCardImage;
        else
            return backCardImage;
    }

    //딜을 하기전에 카드 위치 초기화
    public void DealReady()
    {
        gameObject.SetActive(true);

        for (int i = 0; i < animationCardList.Count; i++)
        {
            animationCardList[i].transform.SetParent(startParentTrans.transform);
            animationCardList[i].transform.localPosition = startPos;
            animationCardList[i].transform.localRotation = Quaternion.Euler(startRotate);
            animationCardList[i].transform.localScale = startScale;
            switch (convertor.IndexToHandType(i))
            {
                case 0:
                    frontCardImage[convertor.GetHandIndex(0, i)].sprite = backImage;
                    break;
                case 1:
                    middleCardImage[convertor.GetHandIndex(1, i)].sprite = backImage;
                    break;
                case 2:
                    backCardImage[convertor.GetHandIndex(2, i)].sprite = backImage;
                    break;
            }
        }
    }

    //딜하기전에 카드이미지 앞 뒤면 가리기
    public void SetCardImageBack()
    {
        for (int i = 0; i < animationCardList.Count; i++)
        {

            switch (convertor.IndexToHandType(i))
            {
                case 0:
                    frontCardImage[convertor.GetHandIndex(0, i)].sprite = backImage;
                    break;
                case 1:
                    middleCardImage[convertor.GetHandIndex(1, i)].sprite = backImage;
                    break;
                case 2:
                    backCardImage[convertor.GetHandIndex(2, i)].sprite = backImage;
                    break;
            }
        }
    }

    //주어진 카드 오브젝트들을 애니메이션 시작한다
    public void DealAnimationPlay()
    {
        if (isPlayer)
        {
            for (int i = 0; i < animationCardList.Count; i++)
            {
                int index = 0;
                switch (convertor.IndexToHandType(i))
                {
                    case 0:
                        index = convertor.GetHandIndex(0, i);
                        List<GameDefines.CardInfo> cardInfos = cardDataInst.GetHand(0);
                        frontCardImage[index].sprite = convertor.GetCardImage(cardInfos[index].cardShape, cardInfos[index].cardOrder);
                        break;
                    case 1:
                        index = convertor.GetHandIndex(1, i);
                        cardInfos = cardDataInst.GetHand(1);
                        middleCardImage[index].sprite = convertor.GetCardImage(cardInfos[index].cardShape, cardInfos[index].cardOrder);
                        break;
                    case 2:
                        index = convertor.GetHandIndex(2, i);
                        cardInfos = cardDataInst.GetHand(2);
                        backCardImage[index].sprite = convertor.GetCardImage(cardInfos[index].cardShape, cardInfos[index].cardOrder);
                        break;
                }
            }
        }
#if UNITY_EDITOR
        Debug.Log("<color=#00ffffff>DealAnimationPlay</color>");
#endif

        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
            return;
        }
        dealAniCoroutine = StartCoroutine(DealAnimation());
    }

    //카드를 애니메이션한다.
    IEnumerator DealAnimation()
    {
        var soundInst = SoundPlayer.instance;

        yield return new WaitForSeconds(startDelay);

        //카드 애니메이션 시작..
        for (currentAniCardIndex = 0; currentAniCardIndex < animationCardList.Count; currentAniCardIndex++)
        {
            yield return new WaitForSeconds(delayTime);

            soundInst.PlayEFS("sound_common_cardshuff");

            animationCardList[currentAniCardIndex].transform.SetParent(targetParentsTran);

            animationCardList[currentAniCardIndex].transform.DOLocalMove(targetPos[currentAniCardIndex], aniSpeed);
            animationCardList[currentAniCardIndex].transform.DOLocalRotate(endRotate[currentAniCardIndex], aniSpeed);
            animationCardList[currentAniCardIndex].transform.DOScale(endScale, aniSpeed);
        }

        yield return null;

        if (isPlayer)
        {
            yield return new WaitForSeconds(0.5f);

            InGameMgr.Instance.UiCTR_Board.GameStart();
            InGameMgr.Instance.SetChangeCombineMode(true);
        }
    }

    //딜 완료후 위치조저이 필요함...
    public void DealEnd()
    {
        for (currentAniCardIndex = 0; currentAniCardIndex < animationCardList.Count; currentAniCardIndex++)
        {
            animationCardList[currentAniCardIndex].transform.DOKill(false);

            //카드 부모 세팅
            animationCardList[currentAniCardIndex].transform.SetParent(targetParentsTran);
            //포지션 세팅
            animationCardList[currentAniCardIndex].transform.localPosition = targetPos[currentAniCardIndex];
            //로테이션 세팅
            animationCardList[currentAniCardIndex].transform.localRotation = Quaternion.Euler(endRotate[currentAniCardIndex].x, endRotate[currentAniCardIndex].y, endRotate[currentAniCardIndex].z);
            //스케일 세팅
            animationCardList[currentAniCardIndex].transform.localScale = endScale;
        }
    }
}
