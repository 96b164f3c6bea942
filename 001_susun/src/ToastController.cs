/*
 * Shows a short toast message that slides up into place, stays for a set time, then slides down to
 * y=-70 and deactivates. ShowToast sets the text, the time and whether the background is shown,
 * then activates the object. Each enable after Start runs ToastViewRoutine, which counts
 * leftToastTime down each frame before the slide-out. isClosing marks that slide-out, so a new
 * toast can cut it short and replay the slide-in.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ToastController : MonoBehaviour
{
    [SerializeField]
    private Image img_bg;
    [SerializeField]
    private Image img_Toast;
    [SerializeField]
    private Text lbl_Toast;

    private float leftToastTime;

    private bool isStart;
    private bool isClosing;

    private void Start()
    {
        isStart = true;
        StartCoroutine(ToastViewRoutine());
    }

    private void OnEnable()
    {
        if (isStart)
            StartCoroutine(ToastViewRoutine());
    }

    public void ShowToast(string _msg, float _showTime = 2f, bool _isTransparent = false)
    {
        lbl_Toast.text = _msg;
        leftToastTime = _showTime;

        // A transparent toast only turns off the background image. The toast image and the text
        // stay visible.
        if(_isTransparent)
        {
            img_bg.enabled = false;
        }
        else
        {
            img_bg.enabled = true;
        }

        // Stopping the tween keeps ToastClose from running later. Closing and resetting to the
        // hidden y makes the activation below replay the slide-in.
        if (isClosing)
        {
            img_Toast.rectTransform.DOKill();
            ToastClose();
            img_Toast.rectTransform.anchoredPosition = new Vector2(img_Toast.rectTransform.anchoredPosition.x, -70);
        }

        if (!gameObject.activeSelf)
            gameObject.SetActive(true);
    }

    IEnumerator ToastViewRoutine()
    {
        img_Toast.rectTransform.DOAnchorPosY(0f, 0.6f).SetEase(Ease.OutQuad);

        // Example: with the default 2, the toast stays about 2 seconds from the start of its
        // 0.6-second slide-in.
        while (leftToastTime > 0)
        {
            leftToastTime -= Time.deltaTime;
            yield return null;
        }

        if (!isClosing)
        {
            isClosing = true;
            img_Toast.rectTransform.DOAnchorPosY(-70f, 0.6f).SetEase(Ease.InQuad).OnComplete(ToastClose);
        }
    }

    public void ToastClose()
    {
        isClosing = false;
        gameObject.SetActive(false);
    }
}
