/*
 * Shows an invitation popup that slides in from the right edge with a title, bet text and message,
 * then slides away after HIDE_TIME seconds unless it is closed sooner. OnInvite stores a callback
 * that the OK button calls with true. OnDisable cancels pending hides and resets the position, so
 * the next invite slides in again.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class InGameInviteMgr : MonoBehaviour
{
    const float HIDE_TIME = 5f;
    const float DEFAULT_POS = 575f;

    [SerializeField] GameObject[] imgTitle;
    [SerializeField] Text lblBetText;
    [SerializeField] Text lblMsgText;
    [SerializeField] RectTransform rectTransform;

    /// <summary>
    /// Enter Invite Room
    /// </summary>
    public event System.Action<bool> EnterInviteRoom;

    public bool IsActive => gameObject.activeSelf;

    void OnDisable()
    {
        CancelInvoke();
        if(gameObject.activeSelf)
            gameObject.SetActive(false);

        rectTransform.anchoredPosition = new Vector2(DEFAULT_POS, rectTransform.anchoredPosition.y);
    }

    public void OnInvite(bool _friend, string _betMoney, string _msg, System.Action<bool> _callback = null)
    {
        gameObject.SetActive(true);
        SoundPlayer.instance.PlayEFS("sound_common_cardefx_01");

        SetTitleImg(_friend);
        lblBetText.text = _betMoney;
        lblMsgText.text = _msg;
        // A new invite cancels the previous hide timer and tween, so the five-second countdown
        // starts over.
        CancelInvoke("EnableFunction");
        rectTransform.DOKill();
        Tweener t = rectTransform.DOAnchorPosX(DEFAULT_POS - rectTransform.rect.width, 0.4f).SetEase(Ease.OutQuad);

        // This assignment replaces any earlier handler instead of adding to it.
        EnterInviteRoom = _callback;
        Invoke("EnableFunction", HIDE_TIME);
    }

    void SetTitleImg(bool _friend)
    {
        if (_friend)
        {
            imgTitle[0].SetActive(false);
            imgTitle[1].SetActive(true);
        }
        else
        {
            imgTitle[0].SetActive(true);
            imgTitle[1].SetActive(false);
        }
    }

    void EnableFunction()
    {
        // Slides the popup back to DEFAULT_POS and then deactivates it, which runs OnDisable.
        rectTransform.DOAnchorPosX(DEFAULT_POS, 0.2f).SetEase(Ease.OutQuad).OnComplete(() =>
        {
            gameObject.SetActive(false);
        });
    }
    
    public void BtnClicked(Button _btn)
    {
        SoundPlayer.instance.PlayEFS("sound_common_button");
        if (_btn.name.Equals("btn_close"))
        {
            gameObject.SetActive(false);
        }
        else if (_btn.name.Equals("btn_OK"))
        {
            // OK leaves the popup open; only the callback runs.
            if (AppUtilities.isCallbackExist(EnterInviteRoom))
            {
                EnterInviteRoom(true);
            }
        }
    }
}
