/*
 * Moves one pooled coin from a start transform to a target with a 0.4 s DOTween move after an
 * optional delay, showing the rotating coin in flight and the light on arrival. It then returns
 * itself to the pool 0.3 s later through ResetShiftGold, which can also be called directly to cut
 * a flight short.
 */
using UnityEngine;
using DG.Tweening;

public class ShiftGoldController : MonoBehaviour
{
    [SerializeField] GameObject Obj_GoldRotate;
    [SerializeField] GameObject Obj_GoldLight;

    [SerializeField] Transform Trans_PanResult;
    [SerializeField] Transform Trans_Pool;

    public void ShiftGold(Transform _startTrans, Transform _targetTrans, float _delay)
    {
        Obj_GoldRotate.SetActive(false);
        Obj_GoldLight.SetActive(false);

        // Reparenting keeps local values, so the world position is set afterwards to place the
        // coin on the start transform.
        transform.SetParent(Trans_PanResult, false);
        transform.position = _startTrans.position;

        // 딜레이 없이 실행되는 경우
        if (0 == _delay)
            Obj_GoldRotate.SetActive(true);
        else
            Invoke("ActiveRotateGold", _delay);

        // DO이동 Tweening 실행
        transform.DOMove(_targetTrans.position, 0.4f, false).SetDelay(_delay).OnComplete(() =>
        {
            Obj_GoldRotate.SetActive(false);
            Obj_GoldLight.SetActive(true);
            Invoke("ResetShiftGold", 0.3f);
        });
    }

    void ActiveRotateGold()
    {
        Obj_GoldRotate.SetActive(true);
    }

    public void ResetShiftGold()
    { 
        Obj_GoldRotate.SetActive(false);
        Obj_GoldLight.SetActive(false);
        transform.SetParent(Trans_Pool, false);

        // Killing tweens and cancelling invokes stops a pending ActiveRotateGold or ResetShiftGold
        // from an earlier flight from acting on a reused coin.
        transform.DOKill();
        CancelInvoke();
    }
}
