/*
 * Shows a text notice that slides down into view, stays for a set time, then slides back up and
 * deactivates its own object. ShowNotice sets the text and time and activates the object. Enabling
 * the object runs NoticeViewRoutine, which tweens the panel to y=0, counts leftNoticeTime down
 * each frame, then tweens it to y=92 and calls NoticeClose. isStart keeps the first enable from
 * starting the routine twice, and isClosing marks the slide-out.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class NoticeController : MonoBehaviour {

    [SerializeField]
    private Text lbl_Notice;

    private RectTransform myRectTrans;

    private float leftNoticeTime;

    private bool isStart;
    private bool isClosing;

	// Use this for initialization
	private void Awake ()
    {
        myRectTrans = (RectTransform)gameObject.transform;
	}

    private void Start()
    {
        // Start runs after the first OnEnable, so it starts the first routine; later enables start
        // it in OnEnable once isStart is set.
        isStart = true;
        StartCoroutine(NoticeViewRoutine());
    }

    private void OnEnable()
    {
        if (isStart)
            StartCoroutine(NoticeViewRoutine());
    }

    public void ShowNotice(string _msg, float _showTime = 10f)
    {
        lbl_Notice.text = _msg;
        leftNoticeTime = _showTime;

        // A call during the slide-out stops the tween, so its completion callback won't run later.
        // It deactivates the object and puts it back at the hidden y, so the reactivation below
        // replays the slide-in.
        if(isClosing)
        {
            myRectTrans.DOKill();
            NoticeClose();

            myRectTrans.anchoredPosition = new Vector2(myRectTrans.anchoredPosition.x, 92);
        }

        // If the notice is already showing, only the text and the countdown change, and the
        // running routine keeps going with the new time.
        if(!gameObject.activeSelf)
        {
            if (isStart)
                myRectTrans.anchoredPosition = new Vector2(myRectTrans.anchoredPosition.x, 92);

            gameObject.SetActive(true);
        }
    }

	IEnumerator NoticeViewRoutine ()
    {
        myRectTrans.DOAnchorPosY(0f, 0.6f).SetEase(Ease.OutQuad);

        // Example: with the default 10, the notice stays about 10 seconds after the 0.6-second
        // slide-in begins, then takes 0.6 seconds to slide out.
        while(leftNoticeTime > 0)
        {
            leftNoticeTime -= Time.deltaTime;
            yield return null;
        }

        if (!isClosing)
        {
            isClosing = true;
            myRectTrans.DOAnchorPosY(92f, 0.6f).SetEase(Ease.InQuad).OnComplete(NoticeClose);
        }
    }

    public void NoticeClose()
    {
        isClosing = false;
        gameObject.SetActive(false);
    }
}
