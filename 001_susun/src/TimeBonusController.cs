/*
 * Drives the time-bonus reward popup. Opening it sends the bonus request instead of showing the
 * panel, and SetTimeBounusData shows the panel only on success, after updating the remaining bonus
 * count and last claim time. Chips are added in OnEventClose rather than when the response
 * arrives; the coin animation's end callback invokes it, and it also sends tracking and closes the
 * panel. Any failure code closes the panel, either with a toast or with a network-error alert that
 * restarts the game.
 */
using UnityEngine;
using UnityEngine.UI;

using System;
using System.Collections.Generic;

public class TimeBonusController : RootPanUi
{
    [SerializeField]
    private Text rewardChipsLabel;

    [SerializeField]
    private GameObject coinSet;

    [SerializeField]
    private AnimationCallback coinSetCallback;

    private int rewardChips;

    public override void SetActiveRootPan(bool isActive)
    {
        // The callback is reassigned on every call, so the end of the coin animation routes to
        // OnEventClose.
        coinSetCallback.animationEnd = OnEventClose;

        if (isActive == true)
        {
            this.LockReomteClose = true;
            ServerConnectMgr.Instance.RequestApiKLP("new_bonus_recv", null, SetTimeBounusData);
        }
        else
        {
            base.SetActiveRootPan(isActive);
        }
    }

    private void SetTimeBounusData(Dictionary<string, object> _reponseData)
    {
        Dictionary<string, object> reward = _reponseData["data"] as Dictionary<string, object>;

        int result = int.Parse(reward["getResult"].ToString());
        if (result == 1)
        {
            rewardChips = int.Parse(reward["rewardChips"].ToString());
            // Checks that local chips plus the reward equal the server's accumulated total. For
            // example, 1,000 local chips plus a 500 reward must equal an accChips of 1,500;
            // otherwise an alert quits the app when confirmed. Processing continues below while
            // the alert is showing.
            if ( ServerConnectMgr.Instance.UserGameInfo.chips + rewardChips != long.Parse(reward["accChips"].ToString()) )
            {
                UiRootMgr.Instance.Dialog.ShowAlert(TableDataMgr.Instance.GetLocalizedTextFromKey("LA_008"), TableDataMgr.Instance.GetLocalizedTextFromKey("LA_007"),
                    ( _result ) =>
                    {
                        Application.Quit();
                    }, "OK");
                
            }
            ServerConnectMgr.Instance.UserTimeBonus.leftBonusCount = int.Parse(reward["leftCount"].ToString());
            ServerConnectMgr.Instance.UserTimeBonus.lastTime = DateTime.Parse(reward["lastTime"].ToString());

            rewardChipsLabel.text = AppUtilities.GetCommaNumber(rewardChips);

            base.SetActiveRootPan(true);
            coinSet.SetActive(true);

            SoundPlayer.instance.PlayEFS("sound_common_timebonus");
        }
        else
        {
            if (result == -6)
            {
                UiRootMgr.Instance.ToastTooltip.ShowToast(TableDataMgr.Instance.GetLocalizedTextFromKey("LC_013"), 2f);
            }
            else if (result == -5)
            {
                UiRootMgr.Instance.ToastTooltip.ShowToast(TableDataMgr.Instance.GetLocalizedTextFromKey("LC_029"), 2f);
            }
            else if (result == -4)
            {
                UiRootMgr.Instance.ToastTooltip.ShowToast(TableDataMgr.Instance.GetLocalizedTextFromKey("LB_030"), 2f);
                ServerConnectMgr.Instance.UserTimeBonus.leftBonusCount = 0;
            }
            else
            {
                UiRootMgr.Instance.Dialog.ShowNetErrAlert((_result)=> { UiRootMgr.Instance.RestartGame(); });
            }
            UiRootMgr.Instance.SetActiveRootPan("Root_TimeBonus", false);
        }
    }


    public void OnEventClose()
    {
        // The reward is applied here and not in the response handler, so the local balance changes
        // only once the coin animation finishes.
        ServerConnectMgr.Instance.UserGameInfo.chips += rewardChips;
        coinSet.SetActive(false);
        ServerConnectMgr.Instance.SendTrackingEvent("TimeBonus");
        Amplitude.Instance.addUserProperty("TimeBonus", 1);
        ServerConnectMgr.Instance.SendTrackingMoneyProperty();
        UiRootMgr.Instance.SetActiveRootPan("Root_TimeBonus", false);
    }
}
