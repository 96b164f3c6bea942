/*
 * Keeps mailbox badge counts by joining the unconfirmed totals set from outside with notice reads
 * tracked on the device. SetAllMgsIds stores the notice ids and how many of them are already in
 * the read list. AddReadAllMsgId then records each further read both in that list and in the local
 * counter, so the derived unread counts drop at once.
 */
using System.Collections.Generic;
using System;

namespace AppStructs
{
    /// <summary>
    /// Mailbox counters. Notices ("allMsg" ids) are read locally, and the ids read are kept in
    /// TableDataMgr.Data_PostReadNoticeList; their unread ones count with the unread messages.
    /// </summary>
    public class PostCount
    {
        public int totalUnconfirmedCount;
        public int heartUnconfirmedCount;
        public int giftUnconfirmedCount;
        public int msgUnconfirmedCount;
        public int msgCount;                // read messages
        public List<string> List_allMsgId = new List<string>();
        int allMsgReadCount;

        /// <summary>
        /// With 5 notice ids and 3 read, this gives 2. allMsgReadCount rises on every
        /// AddReadAllMsgId call, even for an id already counted, so this value can fall below zero.
        /// </summary>
        int unreadNoticeCount { get { return List_allMsgId.Count - allMsgReadCount; } }
        public int msgTotalUnconfirmCount { get { return msgUnconfirmedCount + unreadNoticeCount; } }
        public int msgTotalCount { get { return List_allMsgId.Count + msgUnconfirmedCount + msgCount; } }
        public int DisplayTotalPostCount { get { return totalUnconfirmedCount + unreadNoticeCount; } }

        public int GetUnConfirmNewNoticeCount(List<object> allMsg)
        {
            // Counts the entries whose string form is not yet in the read list; a duplicate entry
            // is counted once for each time it appears.
            return allMsg.FindAll(x => !TableDataMgr.Instance.Data_PostReadNoticeList.Contains(x.ToString())).Count;
        }

        public void SetAllMgsIds(List<object> allMsg)
        {
            // The read count is the total minus the unread: 5 ids with 2 unread gives 3.
            SetAllMgsIds(allMsg.ConvertAll(x => x.ToString()), allMsg.Count - GetUnConfirmNewNoticeCount(allMsg));
        }

        public void SetAllMgsIds(List<string> ids, int readCount)
        {
            // Keeps the caller's list by reference, so later changes to that list change every
            // count derived from it.
            List_allMsgId = ids;
            allMsgReadCount = readCount;
        }

        public void AddReadAllMsgId(string postId)
        {
            TableDataMgr.Instance.AddPostReadNoticeList(postId);
            allMsgReadCount++;
        }
    }

    public class TimeBonusInfo
    {
        public int leftBonusCount;
        public DateTime lastTime = DateTime.MinValue;
    }
}
