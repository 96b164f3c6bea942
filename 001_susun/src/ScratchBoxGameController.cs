/*
 * Runs the time-bonus scratch card. Each enable resets the labels, parks the scratch animation at
 * speed zero and asks the server for the bonus. The reply sets rewardChips, the remaining bonus
 * count and the last time, and draws the amount as digit images, while ScratchBoxGameItem drives
 * the animation speed as the user drags. When the animation ends, the card is marked done, the
 * close button appears and the reward is added to the local chips.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ScratchBoxGameController : RootPanUi
{
    [SerializeField] ScratchBoxGameItem scratchBoxItem;
    [SerializeField] AnimationCallback animationCallback;
    [SerializeField] GameObject scratchDescriptionLabel;
    [SerializeField] GameObject scratchDoneLabel;
    [SerializeField] GameObject closeButton;
    [SerializeField] Animation scratchAnimation;

    [SerializeField] Image[] imageNumberArray;
    [SerializeField] Image[] imageCommaArray;
    [SerializeField] Sprite[] numberSprites;

    [SerializeField] LocalizeText upperSideDescriptionText;

    int rewardChips;

    void Start()
    {
        animationCallback.animationBegan = OnEventAnimationBegan;
        animationCallback.animationEnd = OnEventAnimationEnd;
    }

    void OnEnable()
    {
        scratchBoxItem.isDone = false;
        scratchDescriptionLabel.SetActive(true);
        scratchDoneLabel.SetActive(false);
        closeButton.SetActive(false);

        scratchAnimation.Play();
        // Playing and then zeroing the speed holds the clip at its start. ScratchBoxGameItem
        // raises the speed only while the pointer scratches inside the card.
        scratchAnimation["ScratchAnimation"].speed = 0;

        ServerConnectMgr.Instance.RequestApiKLP("new_bonus_recv", null, SetTimeBounusData);
    }

    void SetTimeBounusData(Dictionary<string, object> _reponseData)
    {
        Dictionary<string, object> inData = _reponseData["data"] as Dictionary<string, object>;

        rewardChips = int.Parse(inData["rewardChips"].ToString());

        // The server's accumulated total must equal local chips plus the reward. On a mismatch an
        // alert quits the app when it is closed, but the code below still runs.
        if (ServerConnectMgr.Instance.UserGameInfo.chips + rewardChips != long.Parse(inData["accChips"].ToString()))
        {
            UiRootMgr.Instance.Dialog.ShowAlert(TableDataMgr.Instance.GetLocalizedTextFromKey("LA_008"), TableDataMgr.Instance.GetLocalizedTextFromKey("LA_007"), (_result) =>
            {
                Application.Quit();
            });
        }

        ServerConnectMgr.Instance.UserTimeBonus.leftBonusCount = int.Parse(inData["leftCount"].ToString());
        ServerConnectMgr.Instance.UserTimeBonus.lastTime = System.DateTime.Parse(inData["lastTime"].ToString());

        AppUtilities.SetMoneyImageText(imageNumberArray, numberSprites, rewardChips);

        int checkValue = 0;

        // Digit slot i shows when rewardChips reaches 10^i, and slot 0 always shows for a
        // non-negative amount. For example, 2500 shows slots 0–3 and hides slot 4, whose threshold
        // is 10000.
        for (int i = 0, length = imageNumberArray.Length; i < length; i++)
        {
            imageNumberArray[i].gameObject.SetActive(checkValue <= rewardChips);
            if (i == 0)
                checkValue = 10;
            else
                checkValue *= 10;
        }

        // Comma slots use the thresholds 1000, 1000000 and so on, so 2500 shows only the first
        // comma.
        checkValue = 1000;

        for (int i = 0, length = imageCommaArray.Length; i < length; i++)
        {
            imageCommaArray[i].gameObject.SetActive(checkValue <= rewardChips);
            checkValue *= 1000;
        }

        upperSideDescriptionText.SetLocalizedTextArguments(new object[] { 23, 1 });
    }

    void OnEventAnimationBegan()
    {
    }

    void OnEventAnimationEnd()
    {
        scratchBoxItem.isDone = true;
        scratchDescriptionLabel.SetActive(false);
        scratchDoneLabel.SetActive(true);
        closeButton.SetActive(true);

        // Chips are credited locally only once the scratch animation finishes, although the server
        // total already includes them.
        ServerConnectMgr.Instance.UserGameInfo.chips += rewardChips;
    }

    public void OnEventClose()
    {
        UiRootMgr.Instance.SetActiveRootPan("Root_TimeBonus", false);
    }
}
