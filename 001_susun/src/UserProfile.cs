using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One seat's profile on the board: nickname, gold, level, emblem, state marks and avatar. Avatar
/// replies arrive later and are matched against the player currently requested.
/// </summary>
public class UserProfile : MonoBehaviour
{
    #region Label..
    [SerializeField]
    private Text userNickName;              //닉네임
    [SerializeField]
    private Text moneyText;                 //돈
    [SerializeField]
    private Text userLevel;                 //레벨
    #endregion

    [SerializeField]
    private Image userProfileImage;         //유저 프로필 이미지
    #region Icon..
    [SerializeField]
    private Image img_emblem;               //직급(엠블럼)
    [SerializeField]
    private GameObject Obj_EffRankerIn;     //이펙트(랭커진입)
    [SerializeField]
    private GameObject Obj_ProfCoverFr;     //이미지(프로필 커버) 프로필 커버 상단편 (친구등록일때)
    #endregion
    private Image PannelProfileImage_;      //전광판 프로필 이미지.

    #region Obj List..
    [SerializeField]
    private GameObject userStateParents;     //전체 오브젝트 부모
    [SerializeField]
    private GameObject doneObject;
    [SerializeField]
    private GameObject playingObject;
    [SerializeField]
    private GameObject waitingObject;
    [SerializeField]
    private GameObject seatObject;
    [SerializeField]
    private GameObject stateNonObj;
    [SerializeField]
    private GameObject cardObject;
    #endregion

    #region Slot Open & Closed State
    [SerializeField]
    private GameObject InviteBtnObj_;       //친구 초대 버튼 (방장 이고 슬롯상태가 Closed 라면)..
    [SerializeField]
    private GameObject[] SlotClosedOnOffList_;
    #endregion

    #region Server info Save..
    /// <summary>
    /// Identifies the player whose avatar this seat is waiting for. A reply for any other uid is
    /// dropped.
    /// </summary>
    private string RequestedUID_ = string.Empty;
    private string RequestedPicUrl_ = string.Empty;
    #endregion

    #region 유저 상태 보여기.
    /// <summary>
    /// 유저 상태 보여주기..
    /// </summary>
    public void SetUserState(GameDefines.UserState _userState)
    {
        //상태..
        if (null != stateNonObj)
            stateNonObj.SetActive(_userState.Equals(GameDefines.UserState.UserState_None));

        //없거나 대기중이면 카드 비활성화..
        if (_userState.Equals(GameDefines.UserState.UserState_None) || _userState.Equals(GameDefines.UserState.UserState_Waiting) ||
            InGameMgr.Instance.Client_GameState == GameDefines.GameState.Ready)
            cardObject.SetActive(false);
        else
            cardObject.SetActive(true);

        //유저 없을때 셋팅 해제..
        if (_userState.Equals(GameDefines.UserState.UserState_None))
        {
            // Emptying the uid makes any avatar reply still in flight for the departed player be
            // ignored.
            RequestedUID_ = string.Empty;
            RequestedPicUrl_ = string.Empty;
            PannelProfileImage_ = null;

            // The "Default" key must exist in UserAvatarDic, or this lookup throws.
            userProfileImage.sprite = ServerConnectMgr.Instance.UserAvatarDic["Default"];
            img_emblem.gameObject.SetActive(false);

            //옵젝이 없어도 해제..
            if (null != Obj_ProfCoverFr)
                Obj_ProfCoverFr.SetActive(false);
        }

        //착석
        if (null != seatObject)
            seatObject.SetActive(!_userState.Equals(GameDefines.UserState.UserState_None));
        // At most one of these three marks is shown. UserState_None shows none of them.
        doneObject.SetActive(_userState.Equals(GameDefines.UserState.UserState_Done));
        playingObject.SetActive(_userState.Equals(GameDefines.UserState.UserState_Playing));
        waitingObject.SetActive(_userState.Equals(GameDefines.UserState.UserState_Waiting));
    }

    /// <summary>
    /// 배팅관련 메시지 활성화 여부.
    /// </summary>
    /// <param name="_value"></param>
    public void SetStateMessageActive(bool _value)
    {
        if (userStateParents.activeSelf == _value)
            return;

        userStateParents.SetActive(_value);
    }
    #endregion

    #region Check Is friend..

    /// <summary>
    /// 전광판에 친구 커버 체크 업데이트 & 설정된 친구인지 아닌지 체크.
    /// </summary>
    /// <param name="Player"></param>
    public void UpdateFriendCover(PlayerData Player)
    {
        if (null != Obj_ProfCoverFr)
        {
            if (ServerConnectMgr.Instance.CheckMyFriend(Player.GSN_.ToString()))
                Obj_ProfCoverFr.SetActive(true);
            else
                Obj_ProfCoverFr.SetActive(false);
        }
    }
    #endregion

    #region 유저 정보 세팅.
    /// <summary>
    /// 유저 정보 세팅.
    /// </summary>
    /// <param name="Player"></param>
    public void SetUserInfo(PlayerData Player)
    {
        //닉네임
        string nickName = string.Empty;

        // A name longer than 13 characters keeps its first 11 and gets "..". A 20-character name
        // is shown as 13 characters.
        if (string.IsNullOrEmpty(Player.NickName_))
            nickName = "anonymous";
        else
            //글자수가 많을 때는 .. 으로 표시..
            nickName = Player.NickName_.Length > 13 ? string.Format("{0}{1}", Player.NickName_.Substring(0, 11), "..") : Player.NickName_;

        userNickName.text = nickName;

        //내 자리인가?
        bool myPos = (GameDefines.CONSTANTS.MY_USER_SLOT == Player.UserSlot_);

        //돈
        moneyText.text = AppUtilities.GetDisplayChip(Player.Gold_);

        //Gsn 저장.
        RequestedUID_ = Player.GSN_.ToString();
        RequestedPicUrl_ = Player.picUrl_;

        //프로필 이미지..
        //Profile Image.
        if (null != Obj_ProfCoverFr)
        {
            if (ServerConnectMgr.Instance.CheckMyFriend(Player.GSN_.ToString()))
                Obj_ProfCoverFr.SetActive(true);
            else
                Obj_ProfCoverFr.SetActive(false);
        }

        #region Emblem..
        //엠블럼
        if (0 < Player.Emblem_)
        {
            //전당 버튼과 연관...Test 용으로 들어온 99 번..
            if (99 == Player.Emblem_)
            {
                // Emblem 99 uses the first sprite in the list.
                img_emblem.sprite = (myPos) ? InGameMgr.Instance.UiCTR_Board.userProfileController.PlayerEmblemSpriteList[0]
                    : InGameMgr.Instance.UiCTR_Board.userProfileController.UserEmblemSpriteList[0];
            }
            else
            {
                // Any other positive emblem is a direct index, so each sprite list must hold more
                // entries than the largest emblem value.
                img_emblem.sprite = (myPos) ? InGameMgr.Instance.UiCTR_Board.userProfileController.PlayerEmblemSpriteList[Player.Emblem_]
                    : InGameMgr.Instance.UiCTR_Board.userProfileController.UserEmblemSpriteList[Player.Emblem_];
            }

            img_emblem.gameObject.SetActive(true);
            Obj_EffRankerIn.SetActive(true);
        }
        else
            img_emblem.gameObject.SetActive(false);
        #endregion

        // Cleared so that a board image set for the previous occupant is not filled by this
        // player's avatar reply.
        PannelProfileImage_ = null;

        //내 자리인가?
        if (myPos)
        {
            //레벨
            userLevel.text = Player.Level_.ToString();
            // The local seat uses the sprite already held. It passes the current uid so the reply
            // passes the staleness check.
            CallBackOnAvatarImage(RequestedUID_, ServerConnectMgr.Instance.UserGameInfo.profileSprite);
        }
        else
        {
            //레벨
            userLevel.text = string.Format("Lv.{0}", Player.Level_.ToString());

            //로컬 디폴트 이미지가 들어왔을 경우에 체크. 1글자짜리 이미지는 서버에서 이미지를 알려준 경우에만 셋팅된다..
            if (1 == Player.picUrl_.Length)
            {
                //서버에서 없는 이미지이거나 이미지를 못받아온 경우는 로컬 디폴트 이미지를 서렛..
                CallBackOnAvatarImage(RequestedUID_, ServerConnectMgr.Instance.GetDefaultAvatar(Player.picUrl_));
                // A one-character picUrl selects a local default avatar, so no server request is
                // made.
                return;
            }

            // The reply can arrive after the seat has changed hands. CallBackOnAvatarImage
            // compares uids for that case.
            ServerConnectMgr.Instance.RequestUserPic(RequestedUID_, Player.picUrl_, CallBackOnAvatarImage);
        }

       
    }
    #endregion

    /// <summary>
    /// 보드 자리 비었는가?
    /// </summary>
    /// <param name="bClosed"></param>
    public void SetClosedSlot(bool bClosed)
    {
        // The invite Button sits on the parent of InviteBtnObj_.
        Button _InviteBtn = InviteBtnObj_.transform.parent.GetComponent<Button>();
        if (null != _InviteBtn.targetGraphic)
        {
            if (bClosed == _InviteBtn.targetGraphic.gameObject.activeSelf)
            {
                _InviteBtn.targetGraphic.gameObject.SetActive(!bClosed);
                _InviteBtn.enabled = !bClosed;
            }
        }

        if (null != SlotClosedOnOffList_)
        {
            // The list needs at least two entries: index 0 is shown while open, and index 1 while
            // closed.
            SlotClosedOnOffList_[0].SetActive(!bClosed);
            SlotClosedOnOffList_[1].SetActive(bClosed);
        }

        //의자가 비어 있을때
        RequestedUID_ = string.Empty;
        // With the uid emptied above, an avatar reply for the previous occupant is dropped.
        RequestedPicUrl_ = string.Empty;
        PannelProfileImage_ = null;
    }

    #region Only Update level and Gold..
    /// <summary>
    /// 레벨과 골드만 받을 때...
    /// </summary>
    public void SetLevelGold(int _UserSlot, int _Level, long _Gold)
    {
        bool bMine = (GameDefines.CONSTANTS.MY_USER_SLOT == _UserSlot);

        if (bMine)
            userLevel.text = _Level.ToString();
        else
            userLevel.text = string.Format("Lv.{0}", _Level.ToString());

        moneyText.text = AppUtilities.GetDisplayChip(_Gold);
    }
    #endregion

    #region 합패 유저 프로필 이미지.
    /// <summary>
    /// 전광판의 보여지는 유저 프로필이미지.
    /// 전광판 타켓 이미지를 set
    /// </summary>
    /// <param name="_TargetProfileImage"></param>
    public void SetCombinePannelProfileImage(Image _TargetProfileImage)
    {
        //이미 정보가 있으면 콜백함수를 호출하지 않은 상황..
        if (!string.IsNullOrEmpty(RequestedUID_))
        {
            //서버에 요청 전에 이미 누적된 프로필 사진체크.
            if (ServerConnectMgr.Instance.UserAvatarDic.ContainsKey(RequestedUID_))
            {
                //이미 누적된 정보 셋팅.
                _TargetProfileImage.sprite = ServerConnectMgr.Instance.UserAvatarDic[RequestedUID_];
                // Avatars already received are cached by uid, so no request or placeholder is
                // needed.
                return;
            }
        }

        //이미지 정보가 없는 상황 로컬 또는 서버에서 불러와서 셋팅할 수 있게 셋팅.
        //로컬 같은 경우는 한번 서버에서 불러오면 누적함 다음번에 동일한 정보를 가지고 있다면 바로 정보 셋팅..
        //만약 로컬이 아닌 서버에서 가져오는 경우 실패할 수도 있으니 만약을 대비해 로컬 디폴트 이미지를 설정..

        if (!string.IsNullOrEmpty(RequestedPicUrl_))
        {
            //로컬 디폴트 이미지가 들어왔을 경우에 체크. 1글자짜리 이미지는 서버에서 이미지를 알려준 경우에만 셋팅된다..
            if (1 == RequestedPicUrl_.Length)
            {
                //서버에서 없는 이미지이거나 이미지를 못받아온 경우는 로컬 디폴트 이미지를 서렛..
                _TargetProfileImage.sprite = ServerConnectMgr.Instance.GetDefaultAvatar(RequestedPicUrl_);
                // One-character picUrls never come from the server, so the local default is final
                // here.
                return;
            }
        }

        //혹시 모르니 디폴트 이미지로 세팅을 해둔다...
        PannelProfileImage_ = _TargetProfileImage;
        // Shows a placeholder and remembers the target. A matching avatar reply then replaces it
        // once and clears the reference.
        PannelProfileImage_.sprite = ServerConnectMgr.Instance.UserAvatarDic["Default"];
    }
    #endregion

    #region Callback..
    /// <summary>
    /// 유저 프로필 이미지 획득.
    /// </summary>
    /// <param name="_uid"></param>
    /// <param name="_image"></param>
    void CallBackOnAvatarImage(string _uid, Sprite _image)
    {
        // Unity throws MissingReferenceException if this object is destroyed before the reply
        // arrives. The catch keeps that from escaping the callback.
        try
        {
            //먼저 오브젝트가 존재하는지 체크
            if (null == gameObject)
                return;

            // Stale reply: the seat now belongs to a different player or is empty.
            if (RequestedUID_ != _uid)
            {
                GOSLog.Log(string.Format("Too Old Requst BBM Profile FromCallBack:{0} CurReq:{1}", _uid, RequestedUID_));
                return;
            }

            //전광판 프로필 이미지 오브젝트의 값이 있나?
            if (null != PannelProfileImage_)
            {
                PannelProfileImage_.sprite = _image;
                PannelProfileImage_ = null;
                RequestedPicUrl_ = string.Empty;
            }

            userProfileImage.sprite = _image;
        }
        catch (MissingReferenceException)
        {
            GOSLog.Log("UserProfile CallBackOnAvatarImage - GameObject is Missing!!");
        }
    }
    #endregion
}
