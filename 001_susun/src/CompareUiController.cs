/*
 * Presents round results: HandResult shows the normal result animation from the board's table
 * cards, while SpecialResult either shows the all-bad-arrangement animation or the winner's
 * special-hand cutscene. For all-bad, a 0.1-second poll waits about 5.5 seconds, then hides it and
 * calls InGameMgr.OnResult. Disabling cancels the poll, hides or stops all three presentations and
 * re-shows the emoticon panel.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using GameDefines;

public class CompareUiController : MonoBehaviour
{
    [SerializeField] private ResultAnimator resultAnimator;

    [SerializeField] private Animator AllBadArrangeAni_;
    [SerializeField] private SpecialHandResultCutscene SpecialHandResult_;

    private void Awake() {
        resultAnimator.gameObject.SetActive(false);
    }

    private void OnDisable() {
        if (resultAnimator.gameObject.activeSelf) {
            resultAnimator.ResetResultAni();
            resultAnimator.gameObject.SetActive(false);
        }
        
        CancelInvoke(nameof(AllBadTimeCheck));
        AllBadArrangeAni_.gameObject.SetActive(false);
        SpecialHandResult_.Stop();
        // Restores the panel that SpecialResult hides for special hands.
        InGameMgr.Instance.Obj_emoticonPanel.SetActive(true);
    }

    public void HandResult()
    {
        // In the waiting room, only observers see the result animation.
        if (InGameMgr.Instance.IsPlayWaitingRoom && !InGameMgr.Instance.IsPlayObserver)
            return;

        resultAnimator.gameObject.SetActive(true);
        resultAnimator.PlayResultEvent(InGameMgr.Instance.UiCTR_Board.tableCards);
    }
    public void SpecialResult(int _WinnerUserSlot_, HandsName _SpecialName, List<InGameResultData> _ResultList)
    {
        if (_SpecialName == HandsName.allbadArrangement) {
            // Start time that AllBadTimeCheck measures elapsed time against.
            currentTime = Time.time;
            InvokeRepeating(nameof(AllBadTimeCheck), 0.1f, 0.1f);

            AllBadArrangeAni_.gameObject.SetActive(true);
            SoundPlayer.instance.PlayEFS("sound_common_badarrange_all");
        } else {
            InGameMgr.Instance.Obj_emoticonPanel.SetActive(false);
            for (int i = 0; i < _ResultList.Count; i++) {
                // Only the winner's entry is shown; each matching entry calls SetResultShow.
                if (_ResultList[i].UserSlot_ == _WinnerUserSlot_){
                    SpecialHandResult_.SetResultShow(_WinnerUserSlot_, _ResultList[i].resultCardData, _SpecialName); 
                }
            }
            SoundPlayer.instance.PlayEFS("sound_common_specialhand");
        }
    }
    float currentTime;
    void AllBadTimeCheck() {
        // Example: started at 10.0, the first tick after 15.5 ends the wait and hands off to
        // OnResult.
        if (Time.time - currentTime > 5.5f)
        {
            CancelInvoke(nameof(AllBadTimeCheck));
            AllBadArrangeAnimationInvoke();
        }
    }
    void AllBadArrangeAnimationInvoke() {
        if (AllBadArrangeAni_.gameObject.activeSelf)
            AllBadArrangeAni_.gameObject.SetActive(false);
        InGameMgr.Instance.OnResult();
    }
}
