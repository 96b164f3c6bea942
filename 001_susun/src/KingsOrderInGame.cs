/*
 * Drives the in-game mission panel: it slides in when enabled, shows the current step's text, the
 * progress count and a countdown to the shared end date, then slides out after a success or
 * failure effect. It reads and writes ServerConnectMgr.Instance.UserKingsOrderInfo, so the
 * progress count stays in step with other users of that object. A result is applied in two calls:
 * SetMissionCount stores the count and state, and UpdateMissionCount later shows them.
 * KingsOrderIngameUpdateTimer and EffectOff run as one-second repeating invokes, and both are
 * cancelled only when an effect finishes and the panel hides itself.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;

public class KingsOrderInGame : MonoBehaviour {
	[SerializeField]
    RectTransform rectTransform;
	[SerializeField]
    Text	missionText;
	[SerializeField]
    Text	missionCntText;
	[SerializeField]
    Text	missionTimter;
	[SerializeField]
    Animator	successEff;
	[SerializeField]
    Animator	failedEff;

    int currentMissionCount;
    /// <summary>
    /// Result state stored by SetMissionCount: 100 selects the success effect and 255 the failure
    /// effect; any other value only updates the count.
    /// </summary>
    byte currentState;

    /// <summary>
    /// Both effects are hidden first, so a panel that is shown again never opens with the last
    /// result still showing.
    /// </summary>
    void OnEnable() {
        successEff.gameObject.SetActive(false);
        failedEff.gameObject.SetActive(false);
        rectTransform.DOAnchorPosX(0, 0.4f).SetEase(Ease.OutQuad);
        missionTimter.text = String.Format("--:--");
        missionText.text = GetMissionString(ServerConnectMgr.Instance.UserKingsOrderInfo.currentStep);
        missionCntText.text = "(" +ServerConnectMgr.Instance.UserKingsOrderInfo.progressCnt + "/" + ServerConnectMgr.Instance.UserKingsOrderInfo.completeCnt + ")";
        // Calling the timer once before scheduling it fills the countdown at once instead of
        // leaving "--:--" for the first second.
        KingsOrderIngameUpdateTimer();
        InvokeRepeating ("KingsOrderIngameUpdateTimer", 1, 1);
    }

    public void SetMissionCount(int _progressCnt, byte _state) {
        currentMissionCount = _progressCnt;
        currentState = _state;

		if (currentState == 100) {
	        ServerConnectMgr.Instance.SendTrackingEvent("KOrder Result", "Success", "true");
        }
    }

    public void UpdateMissionCount() {
        // Writing back to the shared info keeps the count right if OnEnable rebuilds the text
        // later.
        ServerConnectMgr.Instance.UserKingsOrderInfo.progressCnt = currentMissionCount;

        missionCntText.text = "(" + currentMissionCount + "/" + ServerConnectMgr.Instance.UserKingsOrderInfo.completeCnt + ")";

        if (currentState == 100) {
	        successEff.gameObject.SetActive(true);
            InvokeRepeating ("EffectOff", 1, 1);
        }

        if (currentState == 255) {
	        failedEff.gameObject.SetActive(true);
            InvokeRepeating ("EffectOff", 1, 1);
        }
    }

    /// <summary>
    /// Polled every second once an effect is on; when it passes, the panel slides to x = -100 over
    /// 0.4 s, and only then hides the effect, cancels both repeating invokes and deactivates
    /// itself.
    /// </summary>
    void EffectOff() {
        if (successEff.gameObject.activeSelf) {
            if (successEff.GetAnimatorTransitionInfo(0).normalizedTime < 1) {
                rectTransform.DOAnchorPosX(-100, 0.4f).SetEase(Ease.OutQuad).OnComplete(() => {
                    successEff.gameObject.SetActive(false);
                    CancelInvoke ("KingsOrderIngameUpdateTimer");
                    CancelInvoke ("EffectOff");
                    this.gameObject.SetActive(false);
                });
            }
        }
        if (failedEff.gameObject.activeSelf) {
            if (failedEff.GetAnimatorTransitionInfo(0).normalizedTime < 1) {
                rectTransform.DOAnchorPosX(-100, 0.4f).SetEase(Ease.OutQuad).OnComplete(() => {
                    failedEff.gameObject.SetActive(false);
                    CancelInvoke ("KingsOrderIngameUpdateTimer");
                    CancelInvoke ("EffectOff");
                    this.gameObject.SetActive(false);
                });
            }
        }
            
    }



	/// <summary>
	/// Maps step numbers 21 to 23 and 31 to 33 to localized keys; any other step gives an empty
	/// mission line.
	/// </summary>
	string GetMissionString(int _mission) {
		switch (_mission) {
		case 21:
			return TableDataMgr.Instance.GetLocalizedTextFromKey("LK_057");
		case 22:
			return TableDataMgr.Instance.GetLocalizedTextFromKey("LK_058");
		case 23:
			return TableDataMgr.Instance.GetLocalizedTextFromKey("LK_059");
		case 31:
			return TableDataMgr.Instance.GetLocalizedTextFromKey("LK_060");
		case 32:
			return TableDataMgr.Instance.GetLocalizedTextFromKey("LK_061");
		case 33:
			return TableDataMgr.Instance.GetLocalizedTextFromKey("LK_062");
		}
		return string.Empty;
	}



    void KingsOrderIngameUpdateTimer() {
        TimeSpan missionTime = ServerConnectMgr.Instance.UserKingsOrderInfo.endDate - ServerConnectMgr.Instance.NowServerTime;

        // Once the end date has passed, the failure effect starts instead of the countdown, and
        // the text keeps its last value.
        if ((ServerConnectMgr.Instance.UserKingsOrderInfo.endDate < ServerConnectMgr.Instance.NowServerTime) ) {
            	failedEff.gameObject.SetActive(true);
    		    InvokeRepeating ("EffectOff", 1, 1);
            	return;
        }
        // Whole minutes are not capped at 59, so 75 minutes 5 seconds left shows as "75:05".
        missionTimter.text = String.Format("{0:00}:{1:00}", (int)missionTime.TotalMinutes, missionTime.Seconds);
    }
}
