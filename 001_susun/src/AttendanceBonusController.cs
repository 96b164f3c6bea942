/*
 * Shows the attendance bonus popup when the server reports attendance. Activation sends a request,
 * and the panel becomes visible only in the reply handler, which stamps the server time; on a true
 * attendChk it shows the panel, locks remote close and passes the reply to a lazily created
 * AttendanceBonusMgr clone, while a false attendChk closes the root pan.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Attendance bonus controller.
/// </summary>
public class AttendanceBonusController : RootPanUi
{
    [SerializeField]
    AttendanceBonusMgr attendanceBonusMgr;

    AttendanceBonusMgr attendaceBonusInstant;

    DateTime startDate = DateTime.MinValue;
    #region Method

    public override void SetActiveRootPan(bool isActive)
    {
        if (isActive)
        {
            // TimeSpan.Days counts whole days, so a new request needs 24 hours since the last
            // reply: 23 hours gives 0 and closes the pan, 25 hours gives 1 and requests again.
            if (startDate == DateTime.MinValue)
            {
                ServerConnectMgr.Instance.RequestApiKLP("new_bonus_attendance", null, CheckAttendanceItemData);
            }
            else if ((ServerConnectMgr.Instance.NowServerTime - startDate).Days > 0)
            {
                ServerConnectMgr.Instance.RequestApiKLP("new_bonus_attendance", null, CheckAttendanceItemData);
            }
            else
            {
                UiRootMgr.Instance.SetActiveRootPan("Root_AttendanceBonus", false);
            }
        }
        else
        {
            LockReomteClose = false;
            base.SetActiveRootPan(isActive);
        }
    }

    void CheckAttendanceItemData(Dictionary<string, object> _reponseData)
    {
        // Stamped on every reply, including a false attendChk, so a negative reply also starts the
        // one-day wait.
        startDate = ServerConnectMgr.Instance.NowServerTime;

        // The reply must hold a data dictionary with an attendChk entry; a missing key throws.
        Dictionary<string, object> attandsnceData = _reponseData["data"] as Dictionary<string, object>;

        bool attandsnceChk = AppUtilities.ConvertStringToBool(attandsnceData["attendChk"].ToString());

        if (attandsnceChk)
        {
            LockReomteClose = true;
            this.gameObject.SetActive(true);
            ServerConnectMgr.Instance.attendanceBounsData.isAttendNowAccess = true;

            if (TableDataMgr.Instance.TableData_TopRankingInformation.gsn != "-1")
                ServerConnectMgr.Instance.isRankingPopup = true;


            if (null == attendaceBonusInstant)
            {
                attendaceBonusInstant = Instantiate(attendanceBonusMgr);
            }
            attendaceBonusInstant.InitializeAttendanceBonus(transform, attandsnceData);
        }
        else
        {
            UiRootMgr.Instance.SetActiveRootPan("Root_AttendanceBonus", false);
        }
    }

    #endregion
}
