/*
 * Shows up to three other players' profiles with their picture, friend cover, emblem and waiting,
 * playing or done state, plus short emoticon and text pop-ups. viewList maps each panel position
 * to a player slot, and every per-slot call goes through FindIndex to find the panel.
 * SetPlayerProfile rebuilds everything from PlayerGameDataMgr on enable and on exit, while
 * JoinUser appends a single player without a rebuild.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

public class PlayerPanelProfile : MonoBehaviour 
{
    [SerializeField]
    List<GameObject> profileObjList = null;
    [SerializeField]
    List<Image> emblemList = null;
    [SerializeField]
    List<Sprite> emblemSpriteList = null;
    [SerializeField]
    List<GameObject> Obj_effRankerInList = null;
    [SerializeField]
    List<GameObject> stateObjList = null;
    [SerializeField]
    List<GameObject> ObjList_ProfCoverFr = null;
    [SerializeField]
    List<Image> profilePictureList = null;

    [SerializeField]
    List<Image> doneObj = null;
    [SerializeField]
    List<Image> playingObj = null;
    [SerializeField]
    List<Image> waitingObj = null;

    [SerializeField]
    List<Text> texticonText = null;
    [SerializeField]
    List<DOTweenAnimation> textAnimation = null;

    [SerializeField]
    List<DOTweenAnimation> emoticonAni = null;
    [SerializeField]
    List<Image> emoticonImage = null;

    
    UserProfileController _profileController = null;
    /// <summary>
    /// Looked up lazily from the board on first use and cached after that.
    /// </summary>
    UserProfileController profileController
    {
        get
        {
            if (_profileController == null)
                _profileController = InGameMgr.Instance.UiCTR_Board.userProfileController;
            return _profileController;
        }
    }
    /// <summary>
    /// Panel position i shows player slot viewList[i]; filled in slot order by SetPlayerProfile,
    /// appended to by JoinUser.
    /// </summary>
    List<int> viewList;

    void Awake()
    {
        viewList = new List<int>();
    }

    void OnEnable()
    {
        SetPlayerProfile();
    }

    void SetPlayerProfile()
    {
        PlayerGameDataMgr playerDataManager = PlayerGameDataMgr.Instance;

        viewList.Clear();
        PlayerData tempData = null;
        for (int i = 0; i < 3; i++)
        {
            tempData = playerDataManager.GetPlayerDataBySlot(i);
            if (tempData != null)
            {
                viewList.Add(i);
            }
        }
        // All panels are hidden first, so panels beyond the current player count stay hidden.
        for (int i = 0; i < profileObjList.Count; i++)
        {
            profileObjList[i].SetActive(false);
            stateObjList[i].SetActive(false);
            emblemList[i].gameObject.SetActive(false);
        }       
        
        for (int i = 0; i < profileObjList.Count; i++)
        {
            if (i < viewList.Count)
            {
                profileObjList[i].SetActive(true);
                stateObjList[i].SetActive(true);
                profileController.userProfiles[viewList[i]].SetCombinePannelProfileImage(profilePictureList[i]);

                tempData = playerDataManager.GetPlayerDataBySlot(viewList[i]);
                if (tempData == null)
                {
                    ObjList_ProfCoverFr[i].SetActive(false);
                }
                else
                {
                    if (ServerConnectMgr.Instance.CheckMyFriend(tempData.GSN_.ToString()))
                    {
                        ObjList_ProfCoverFr[i].SetActive(true);
                    }
                    else
                    {
                        ObjList_ProfCoverFr[i].SetActive(false);
                    }
                    if (tempData.Emblem_ > 0)
                    {
                        // Emblem 99 reuses sprite 0; other positive values index the sprite list
                        // directly.
                        if (tempData.Emblem_ == 99)
                        {
                            emblemList[i].sprite = emblemSpriteList[0];
                        }
                        else
                        {
                            emblemList[i].sprite = emblemSpriteList[tempData.Emblem_];
                        }
                        emblemList[i].gameObject.SetActive(true);
                    }
                    ActiveStateObj(i, tempData.State_);
                }
            }
        }
    }

    public void ChangeUserState(int _UserSlot, GameDefines.UserState _state)
    {
        // The local player's own slot has no panel here, so its state changes are ignored.
        if (_UserSlot.Equals(GameDefines.CONSTANTS.MY_USER_SLOT))
            return;

        int index = FindIndex(_UserSlot);
        if (0 <= index)
        {
            ActiveStateObj(index, _state);
        }

    }
    public void JoinUser(int _UserSlot)
    {
        int i = 0;
        // A slot already in viewList is not added twice.
        while (viewList.Count > i)
        {
            if (viewList[i] == _UserSlot)
                return;
            ++i;
        }

        viewList.Add(_UserSlot);
        int objIndex = viewList.Count - 1;

        profileObjList[objIndex].SetActive(true);
        PlayerData JuP_Data = PlayerGameDataMgr.Instance.GetPlayerDataBySlot(_UserSlot);
        if (JuP_Data == null)
        {
            ObjList_ProfCoverFr[objIndex].SetActive(false);

            emblemList[objIndex].gameObject.SetActive(false);
        }
        else
        {
            if (ServerConnectMgr.Instance.CheckMyFriend(JuP_Data.GSN_.ToString()))
            {
                ObjList_ProfCoverFr[objIndex].SetActive(true);
            }
            else
            {
                ObjList_ProfCoverFr[objIndex].SetActive(false);
            }
            if (JuP_Data.Emblem_ > 0)
            {
                if (JuP_Data.Emblem_ == 99)
                {
                    emblemList[objIndex].sprite = emblemSpriteList[0];
                }
                else
                {
                    emblemList[objIndex].sprite = emblemSpriteList[JuP_Data.Emblem_];
                }
                emblemList[objIndex].gameObject.SetActive(true);
                // The ranker effect is turned on only here, for players who join while the panel
                // is up.
                Obj_effRankerInList[objIndex].SetActive(true);
            }
            else
            {
                emblemList[objIndex].gameObject.SetActive(false);
            }
        }
        profileController.userProfiles[_UserSlot].SetCombinePannelProfileImage(profilePictureList[objIndex]);

        ActiveStateObj(objIndex, GameDefines.UserState.UserState_Waiting);
    }

    /// <summary>
    /// Rebuilds every panel from current player data, so the remaining players move up one
    /// position.
    /// </summary>
    public void ExitUser(int _UserSlot)
    {
        SetPlayerProfile();
    }

    void ActiveStateObj(int _objIndex, GameDefines.UserState _state)
    {
        stateObjList[_objIndex].SetActive(true);

        doneObj[_objIndex].gameObject.SetActive(_state.Equals(GameDefines.UserState.UserState_Done));
        playingObj[_objIndex].gameObject.SetActive(_state.Equals(GameDefines.UserState.UserState_Playing));
        waitingObj[_objIndex].gameObject.SetActive(_state.Equals(GameDefines.UserState.UserState_Waiting));
    }

    /// <summary>
    /// Slots without a panel (index −1) are ignored; the animation restarts if it is already
    /// playing.
    /// </summary>
    public void SetEmoticon(int _UserSlot, Sprite _value)
    {
        int objIndex = FindIndex(_UserSlot);
        if (objIndex > -1)
        {
            emoticonImage[objIndex].sprite = _value;
            emoticonAni[objIndex].gameObject.SetActive(true);
            emoticonAni[objIndex].DORestart();
        }
    }

    public void SetTexticon(int _UserSlot, string _textValue)
    {
        int objIndex = FindIndex(_UserSlot);
        if (objIndex > -1)
        {
            texticonText[objIndex].text = _textValue;
            textAnimation[objIndex].gameObject.SetActive(true);
            textAnimation[objIndex].DORestart();
        }
    }

    int FindIndex(int _UserSlot)
    {
        int objIndex = -1;
        for (int i = 0; i < viewList.Count; i++)
        {
            if (viewList[i].Equals(_UserSlot))
            {
                objIndex = i;
                break;
            }
        }
        return objIndex;
    }
}
