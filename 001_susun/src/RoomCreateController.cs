/*
 * Builds the create-room panel from player-count toggles, a public/friends-only toggle, a second
 * option toggle and a bet spinner. The spinner lists only the channels whose chip range contains
 * the user's chips. InitViewCheck resets everything on the first start and on each later enable,
 * and subscribes ChangedBetMoney, which OnDisable removes. The spinner selection stores the
 * channel seq, the toggles store the player count, and the create button sends both to the server.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RoomCreateController : RootPanUi
{
    [SerializeField] List<Toggle> toggle_playerList;
    [SerializeField] List<Image> img_toggleBgList;

    [SerializeField] ScrollSpinnerUtil spinnerUtil;
    [SerializeField] GameObject Prefab_BetSpinnerItem;

    [SerializeField] Toggle toggle_secreat;
    [SerializeField] Toggle toggle_misi;

    /// <summary>
    /// Unity calls OnEnable before Start on the first activation, so this flag stops the view from
    /// being set up, and ChangedBetMoney subscribed, twice.
    /// </summary>
    bool isStart = false;
    int selectedPlayerCount = 4;
    /// <summary>
    /// -1 means no channel is picked, and the create button does nothing until the spinner reports
    /// a selection.
    /// </summary>
    int selectedChannelSeq = -1;

    void Start()
    {
        isStart = true;
        InitViewCheck();
    }

    void OnEnable()
    {
        if (!isStart)
            return;

        InitViewCheck();
    }

    void OnDisable()
    {
        spinnerUtil.OnSelectChanged -= ChangedBetMoney;
    }

    void InitViewCheck()
    {
        toggle_secreat.isOn = true;

        spinnerUtil.OnSelectChanged += ChangedBetMoney;
        selectedChannelSeq = -1;

        // All toggles are turned off with their background shown, then the last one is marked
        // chosen. The fixed 4 agrees with the i + 2 mapping in ToggleClicked when the list holds
        // three toggles.
        for (int i = toggle_playerList.Count - 1; i >= 0; i--)
        {
            toggle_playerList[i].isOn = false;
            img_toggleBgList[i].enabled = true;
        }

        toggle_playerList[toggle_playerList.Count - 1].isOn = true;
        img_toggleBgList[toggle_playerList.Count - 1].enabled = false;
        selectedPlayerCount = 4;

        // Spinner
        spinnerUtil.ClearSpinnerItem();

        int index = 0;

        // A channel is offered only when minMoney <= chips <= maxMoney, with both ends inclusive.
        // For example, 5000 chips with a 1000–10000 range is listed. index counts the items
        // actually added, so it is the spinner position, not i.
        for (int i = 0; i < TableDataMgr.Instance.TableData_ChannelInfo.Count; i++)
        {
            //최소 머니가 유저 칩보다 작거나 같고
            if (TableDataMgr.Instance.TableData_ChannelInfo[i].minMoney <= ServerConnectMgr.Instance.UserGameInfo.chips)
            {
                //최대 머니가 유저 칩보다 크거나 같고
                if (ServerConnectMgr.Instance.UserGameInfo.chips <= TableDataMgr.Instance.TableData_ChannelInfo[i].maxMoney)
                {
                    GameObject tempItem = GameObject.Instantiate(Prefab_BetSpinnerItem);
                    tempItem.GetComponent<SpinnerItem_BetMoney>().SetItemInfo(index, TableDataMgr.Instance.TableData_ChannelInfo[i].seq, AppUtilities.GetDisplayChip(TableDataMgr.Instance.TableData_ChannelInfo[i].tableMoney), spinnerUtil);

                    spinnerUtil.AddSpinnerItem(tempItem);

                    index++;
                }
            }
        }

        // One item selects position 0 and more select position 1, the second. With none listed,
        // nothing is selected.
        if (index == 1)
            spinnerUtil.SetItemSelected(0);
        else if (index > 1)
            spinnerUtil.SetItemSelected(1);
    }

    void ChangedBetMoney(GameObject _selectObj)
    {
        selectedChannelSeq = _selectObj.GetComponent<SpinnerItem_BetMoney>().nowSeq;
    }

    public void ToggleClicked(Toggle _tog)
    {
        if (_tog.isOn)
            return;

        SoundPlayer.instance.PlayEFS("sound_common_button");

        for (int i = toggle_playerList.Count - 1; i >= 0; i--)
        {
            if (_tog.Equals(toggle_playerList[i]))
            {
                // Toggle i means i + 2 players, so index 0 is two players and index 2 is four.
                selectedPlayerCount = i + 2;
                toggle_playerList[i].isOn = true;
                img_toggleBgList[i].enabled = false;
            }
            else
            {
                toggle_playerList[i].isOn = false;
                img_toggleBgList[i].enabled = true;
            }
        }
    }

    public void BtnClikced(Button _btn)
    {
        SoundPlayer.instance.PlayEFS("sound_common_button");

        if (_btn.name.Equals("btn_Close"))
        {
            UiRootMgr.Instance.SetActiveRootPan("Root_CreateRoom", false);
        }
        else if (_btn.name.Equals("btn_Create"))
        {
            if (selectedChannelSeq > -1)
            {
                UiRootMgr.Instance.SetVisibleLoading(true);

                if(toggle_secreat.isOn)
                    ServerConnectMgr.Instance.SendTrackingEvent("Create a Room", "Type", "Friends Only");
                else
                    ServerConnectMgr.Instance.SendTrackingEvent("Create a Room", "Type", "General");

                ServerConnectMgr.Instance.SendKLPCreateJoinRoom(selectedChannelSeq, toggle_secreat.isOn, toggle_misi.isOn, selectedPlayerCount, CreateJoinRoomResult);
            }
        }
    }

    void CreateJoinRoomResult(bool _result)
    {
        // On success the loading overlay stays up, and only a failed create hides it here.
        if (_result)
            return;

        UiRootMgr.Instance.SetVisibleLoading(false);
    }
}
