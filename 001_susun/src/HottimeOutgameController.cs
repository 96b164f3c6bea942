/*
 * Shows a slide-in banner for the current hot time, with a live countdown and a tooltip listing
 * its hours and rewards. EnableFunction stores the hot time, slides the banner out by its own
 * width and starts UpdateTimer once per second. DisableFunction stops that timer and slides the
 * banner back before deactivating it. nowHottime is the state read by both the timer and the
 * tooltip, and it can be replaced without restarting the timer.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class HottimeOutgameController : MonoBehaviour
{
    const float DEFAULT_POS = -460;
    [SerializeField] RectTransform rectTransform;
    [SerializeField] RectTransform tooltipRectTransform;
    [SerializeField] GameObject tooltipObj;
    [SerializeField] Text lbl_Hottimer;
    [SerializeField] Text lbl_tooltip01, lbl_tooltip02;

    AppStructs.HotTimeData nowHottime;
    

    public void DisableFunction()
    {
        CancelInvoke("UpdateTimer");

        rectTransform.DOAnchorPosX(DEFAULT_POS, 0.2f).SetEase(Ease.OutQuad).OnComplete(() =>
        {
            gameObject.SetActive(false);
        });
    }

    public void EnableFunction(AppStructs.HotTimeData _nowHottime)
    {
        nowHottime = _nowHottime;
        gameObject.SetActive(true);

        // Slides from DEFAULT_POS by exactly the banner width, so DisableFunction's return to
        // DEFAULT_POS undoes it.
        Tweener t = rectTransform.DOAnchorPosX(DEFAULT_POS + rectTransform.rect.width, 0.4f).SetEase(Ease.OutQuad);

        UpdateTimer();
        // The direct call fills the label at once, and the repeats start one second later.
        InvokeRepeating("UpdateTimer", 1, 1);
    }

    public void OnClickTooltip()
    {
        // While the tooltip is visible further clicks are ignored, and the tooltip hides itself
        // three seconds after opening.
        if (tooltipObj.activeSelf)
            return;

        tooltipObj.gameObject.SetActive(true);
        Tweener t = tooltipRectTransform.DOAnchorPosX(-50, 0.5f).SetEase(Ease.OutQuad);

        string startTimeStr = string.Format("{0:00}:{1:00}",
            nowHottime.startDate.Hour,
            nowHottime.startDate.Minute);
        string endTimeStr = string.Format("{0:00}:{1:00}",
            nowHottime.EndDate.Hour,
            nowHottime.EndDate.Minute);
        lbl_tooltip01.text = string.Format(TableDataMgr.Instance.GetLocalizedTextFromKey("LC_035"),
            startTimeStr,
            endTimeStr);

        string timesStr = string.Format(TableDataMgr.Instance.GetLocalizedTextFromKey("LC_037"), nowHottime.rewardPlay);
        lbl_tooltip02.text =
            TableDataMgr.Instance.GetLocalizedTextFromKey("LC_036") + "\n" +
            timesStr + " " + TableDataMgr.Instance.GetLocalizedTextFromKey("LC_038") + "\n" +
            TableDataMgr.Instance.GetLocalizedTextFromKey("LC_039");
        Invoke("DisableTooltip", 3f);
    }

    void DisableTooltip()
    {
        tooltipRectTransform.DOAnchorPosX(-400, 0.5f).SetEase(Ease.OutQuad).OnComplete(() =>
        {
            tooltipObj.gameObject.SetActive(false);
        });
    }

    public void UpdateHottimeInformation(AppStructs.HotTimeData _hottime)
    {
        nowHottime = _hottime;
    }

    public AppStructs.HotTimeData GetNowHottime()
    {
        return nowHottime;
    }

    public void UpdateTimer()
    {
        if (nowHottime == null)
            return;

        // Shows only the Hours and Minutes parts of the remaining time, so 1 h 5 min 30 s reads
        // 01:05 and whole days are dropped.
        System.TimeSpan timeInterval = nowHottime.EndDate - ServerConnectMgr.Instance.NowServerTime;
        lbl_Hottimer.text = string.Format("{0:00}:{1:00}", timeInterval.Hours, timeInterval.Minutes);
    }
}
