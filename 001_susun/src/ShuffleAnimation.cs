/*
 * Plays an idle shuffle on a row of cards: PlayAniShuffle ticks every few seconds and starts
 * CardAnimation, which swaps two random cards with 0.5 s tweens. MoveEnd then snaps every card
 * back to the order and local positions recorded in Awake, so each swap is only visual.
 * animationPlaying marks a swap in flight, and StopAni waits for it before stopping the loop and
 * restoring.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class ShuffleAnimation : MonoBehaviour
{
    [SerializeField] private List<GameObject> cardObejcts;
    private List<GameObject> originArrayList;
    private List<Vector3> originArrayPos;

    public bool animationPlay = false;
    private bool animationPlaying = false;

    private Coroutine aniCoroutine;

    /// <summary>
    /// The copied list and positions are the restore baseline used by StopAniEnd and MoveEnd.
    /// </summary>
    private void Awake()
    {
        originArrayList = new List<GameObject>();
        originArrayPos = new List<Vector3>();

        // 카드 셔플 연출에 사용하는 카드 리스트 
        for (int ii = 0; ii < cardObejcts.Count; ++ii)
        {
            // 카드 셔플 연출을 종료 후 원상 복귀 하는 용도로 사용하는 카드 리스트
            originArrayList.Add(cardObejcts[ii]);
            
            // 원상 복구 기능에 필요한 로컬좌표 백업
            Vector3 localPos = cardObejcts[ii].transform.localPosition;
            originArrayPos.Add(localPos);
        }
    }

    /// <summary>
    /// Clearing animationPlay ends the PlayAniShuffle loop, and the restore puts cards back even if
    /// a swap was cut off.
    /// </summary>
    private void OnDisable()
    {
        animationPlay = false;
        StopAniEnd();
    }

    public void PlayAni()
    {
        // 화면에서 안보일 때는 연출을 생략한다
        if (InGameMgr.Instance.UiCTR_Board.gameObject.activeSelf == false) return;

        animationPlay = true;
        aniCoroutine = StartCoroutine(PlayAniShuffle());
    }

    public void StopAni()
    {
        animationPlay = false;

        // With the board hidden, the cards are restored at once instead of waiting for a swap to
        // finish.
        if (InGameMgr.Instance.UiCTR_Board.gameObject.activeSelf == false)
        {
            StopAniEnd();
            return;
        }

        StartCoroutine(StopAnimation());
    }

    IEnumerator StopAnimation()
    {
        // Waiting here lets a running swap's tweens complete before positions are reset.
        while( true == animationPlaying )
        {
            yield return null;
        }

        if (aniCoroutine != null)
        {
            StopCoroutine(aniCoroutine);
            aniCoroutine = null;
        }

        StopAniEnd();
    }

    private void StopAniEnd()
    {
        for (int ii = 0; ii < originArrayList.Count; ++ii)
        {
            // 원상 복구
            originArrayList[ii].transform.localPosition = originArrayPos[ii];
            originArrayList[ii].transform.SetSiblingIndex(ii);
            cardObejcts[ii] = originArrayList[ii];
        }
    }

    /// <summary>
    /// Random.Range with integers excludes the max, so each wait is 3 or 4 seconds; a tick is
    /// skipped if a swap is still running.
    /// </summary>
    IEnumerator PlayAniShuffle()
    {
        while (animationPlay == true)
        {
            // 셔플 연출은 3~5초 사이 간격으로 실행된다
            yield return new WaitForSeconds(Random.Range(3, 5));

            // 이전 연출이 종료됬는지 체크한 후 실행한다
            if (animationPlaying == false)
            {
                 // 셔플 코루틴 실행
                Coroutine t = StartCoroutine(CardAnimation());
            }
        }
    }

    IEnumerator CardAnimation()
    {
        animationPlaying = true;
        int index1 = Random.Range(0, cardObejcts.Count);
        int index2 = Random.Range(0, cardObejcts.Count);

        while (index1 == index2)
        {
            index2 = Random.Range(0, cardObejcts.Count);
            yield return null;
        }

        Vector3 movePoint = cardObejcts[index1].transform.localPosition;
        Vector3 endPoint = cardObejcts[index2].transform.localPosition;

        // 이동 연출에서 적용될 로컬 좌표 변경
        cardObejcts[index1].transform.SetSiblingIndex(index2);
        // Swapping sibling indices swaps draw order so the cards overlap the right way while
        // crossing.
        cardObejcts[index2].transform.SetSiblingIndex(index1);

        // 카드 이동 연출 실행
        DG.Tweening.Tweener TweenPos1 =  cardObejcts[index1].transform.DOLocalMove(endPoint, 0.5f, false);
        // Both tweens last 0.5 s, so MoveEnd runs once on the second one's completion.
        DG.Tweening.Tweener TweenPos2 = cardObejcts[index2].transform.DOLocalMove(movePoint, 0.5f, false).OnComplete(() => MoveEnd(index1, index2));
    }

    private void MoveEnd(int _index1, int _index2)
    {
        animationPlaying = false;

        for (int ii = 0; ii < originArrayList.Count; ++ii)
        {
            originArrayList[ii].transform.localPosition = originArrayPos[ii];
            originArrayList[ii].transform.SetSiblingIndex(ii);
            cardObejcts[ii] = originArrayList[ii];
        }
    }
}
