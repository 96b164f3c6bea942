/*
 * Rebuilds the achievement list on every enable: ten entries get a name from AchievementName, a
 * random count and a random on/off state, and are bound by index to the serialized AchievementItem
 * slots. Each slot reports its index back to OnAnswerGetAchievementReward, which switches that
 * slot to its disabled look and shows an alert.
 */
using System.Collections.Generic;
using UnityEngine;

//업적
public class AchievementController : RootPanUi
{
    /// <summary>
    /// Matched to the entries by index, so it needs at least ten elements; a null element is
    /// skipped rather than bound.
    /// </summary>
    [SerializeField]
    AchievementItem[] achievementItemArray;

    List<AchievementData> achievementDataList = new List<AchievementData>();

    void OnEnable()
    {
        OnAnswerAchievementData();
    }

    void OnDisable()
    {
    }

    #region Event C to S
    public void OnEventClose()
    {
        UiRootMgr.Instance.SetActiveRootPan("Root_Achievement", false);
    }
    #endregion

    #region Answer Method
    string[] AchievementName = new string[] { "Level", "Friends", "AllKill", "PlayCount", "WinCount", "Dragon", "FourThrice", "SixPair", "ThreeStraight", "ThreeFlush" };

    private void OnAnswerAchievementData()
    {
        
        List<AchievementData> sortAchievementDataList = new List<AchievementData>();
        AchievementData achievementData = null;
        for (int i = 0, e = 10; i < e; ++i)
        {
            achievementData = new AchievementData();
            achievementData.subject = AchievementName[i];
            achievementData.count = string.Format("{0}", AppUtilities.GetRandomNumber(10000));
            // A random number is converted through its string form to a bool, so each entry starts
            // enabled or disabled at random.
            achievementData.enable = AppUtilities.ConvertStringToBool(AppUtilities.GetRandomNumber(0, 2).ToString());
            sortAchievementDataList.Add(achievementData);
        }

        // Cleared first so that enabling the panel again replaces the ten entries instead of
        // appending ten more.
        achievementDataList.Clear();

        for (int i = 0, count = sortAchievementDataList.Count; i < count; ++i)
            achievementDataList.Add(sortAchievementDataList[i]);


        AchievementItem item = null;

        for (int i = 0, count = achievementDataList.Count; i < count; ++i)
        {
            item = achievementItemArray[i];
            achievementData = achievementDataList[i];

            if (null == item)
                continue;

            // The reward handler indexes achievementItemArray with this value, so it must be the
            // slot's own array position.
            item.SetCallback(i, OnAnswerGetAchievementReward);
            item.SetSubject(achievementDataList[i].subject);
            item.SetCount(achievementDataList[i].count);
            item.SetEnable(achievementDataList[i].enable);
        }
    }

    private void OnEventItemAcceptButton(int _ID)
    {
        OnAnswerGetAchievementReward(_ID);
    }

    private void OnAnswerGetAchievementReward(int _ID)//================================================@
    {
        // test call
        achievementItemArray[_ID].SetEnable(false);
        UiRootMgr.Instance.Dialog.ShowAlert("Achievement bonus received", null, "OK");
    }
    #endregion

    #region Privisioning
    public class AchievementData
    {
        public string subject;
        public bool enable;
        public string count;
    }
    #endregion
}
