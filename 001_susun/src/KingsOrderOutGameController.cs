/*
 * Slides a menu countdown widget in and out horizontally with DOTween and shows the minutes and
 * seconds left until the shared order's endDate. EnableFunction activates the widget, moves it
 * right by its own width and ticks UpdateTimer every second. Once endDate has passed, UpdateTimer
 * calls DisableFunction, which stops the ticks, slides the widget back to DEFAULT_POS and then
 * deactivates it.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class KingsOrderOutGameController : MonoBehaviour
{
    private const float DEFAULT_POS = -460f;
    [SerializeField]
    private RectTransform rectTransform;
    [SerializeField]
    private Text lbl_KingsOrdertimer;

    public void DisableFunction()
    {
        CancelInvoke("UpdateTimer");
        
        Tweener disableTween = rectTransform.DOAnchorPosX(DEFAULT_POS, 0.2f).SetEase(Ease.OutQuad).OnComplete(()=>
        {
            gameObject.SetActive(false);
        });
    }

    public void EnableFunction()
    {
        gameObject.SetActive(true);
        Tweener enableTween = rectTransform.DOAnchorPosX(DEFAULT_POS + rectTransform.rect.width, 0.4f).SetEase(Ease.OutQuad);
        UpdateTimer();
        InvokeRepeating("UpdateTimer", 1, 1);
    }

    public void UpdateTimer()
    {
        System.TimeSpan timeSpan = ServerConnectMgr.Instance.UserKingsOrderInfo.endDate - ServerConnectMgr.Instance.NowServerTime;
        // Minutes are not capped here, so 125 min 7 s shows as "125:07".
        lbl_KingsOrdertimer.text = string.Format("{0:00}:{1:00}", (int)timeSpan.TotalMinutes, timeSpan.Seconds);
        // Uses a strict comparison, so at exactly endDate the widget stays up until the next tick.
        if (ServerConnectMgr.Instance.UserKingsOrderInfo.endDate < ServerConnectMgr.Instance.NowServerTime)
        {
            DisableFunction();
        }
    }

    public void OnClickEnablePopup()
    {
        UiRootMgr.Instance.SetActiveRootPan("Pan_King_Mission", true);
    }
}
