/*
 * Shows one randomly chosen localized tooltip line on enable, sized to its text and left-aligned
 * in a 420-wide strip. Text wider than the strip scrolls left one unit every 0.1 seconds until its
 * right end shows, pauses two seconds, then jumps back to the start.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class BoardTooltipController : MonoBehaviour {

    [SerializeField]
    private RectTransform textRectTrans;
    [SerializeField]
    private Text tooltipMsg;

    private float DefaultTextPos;
    private float DealyTime;
    private bool PosResetFlag;
    private float VisibleArea = 420f;

	private void ResetRandomTooltip() {

        // select 45 ~ 52 randomly
        string key = "LK_0" + UnityEngine.Random.Range(45, 53).ToString();

        tooltipMsg.text = TableDataMgr.Instance.GetLocalizedTextFromKey(key);
        textRectTrans.sizeDelta = new Vector2(tooltipMsg.preferredWidth + 5f, textRectTrans.sizeDelta.y);
        // Puts the left edge at -210, half the visible width; a 600-wide text gets its center at
        // 90.
        textRectTrans.anchoredPosition = new Vector2(-210f + textRectTrans.sizeDelta.x * .5f, textRectTrans.anchoredPosition.y);
        PosResetFlag = false;
        
        // A nonzero start position marks text that overflows, and OnEnable scrolls only then.
        if (textRectTrans.sizeDelta.x > VisibleArea) {
            DefaultTextPos = textRectTrans.anchoredPosition.x;
        }
        else {
            DefaultTextPos = 0;
        }
    }

    private void InvokeStringUpdate() {
        if (Time.time - DealyTime < 2f) {
            return;
        }

        if (PosResetFlag) {
            textRectTrans.anchoredPosition = new Vector2(DefaultTextPos, textRectTrans.anchoredPosition.y);
            PosResetFlag = false;
        }

        Vector2 moveAmount = textRectTrans.anchoredPosition;
        moveAmount.x--;
        textRectTrans.anchoredPosition = moveAmount;

        // The end is the start mirrored across zero: width 600 stops at -90 after 180 steps, right
        // edge at 210.
        if (textRectTrans.anchoredPosition.x <= -DefaultTextPos) {
            DealyTime = Time.time;
            PosResetFlag = true;
        }
    }

    void OnEnable() {
        ResetRandomTooltip();
        if (DefaultTextPos != 0) {
            InvokeRepeating("InvokeStringUpdate", .1f, .1f);
        }
            
    }

    void OnDisable() {
        // Stops the ticks so a later enable does not start a second repeating call.
        CancelInvoke("InvokeStringUpdate");
    }
}
