/*
 * Drives the four seat profile widgets from PlayerGameDataMgr's player data. userProfiles is
 * indexed by seat, so each method uses the seat directly as the array index.
 */
using UnityEngine;
using System.Collections.Generic;
using GameDefines;

public class UserProfileController : MonoBehaviour
{
    [SerializeField]
    private LevelupAnimation PlayerLevelupEffector_;
    public UserProfile[] userProfiles;
    public List<Sprite> PlayerEmblemSpriteList;
    public List<Sprite> UserEmblemSpriteList;
    public List<GameObject> Obj_RankInList;

    /// <summary>
    /// Seats with no player show None; seated players show their stored State_.
    /// </summary>
    public void UpdateAllUserState()
    {
        for (int i = 0; i < 4; i++)
        {
            PlayerData _Player = PlayerGameDataMgr.Instance.GetPlayerDataBySlot(i);
            if (_Player == null)
            {
                userProfiles[i].SetUserState(UserState.UserState_None);
                continue;
            }

            userProfiles[i].SetUserState(_Player.State_);
        }
    }

    /// <summary>
    /// Empty seats are skipped, so their friend cover stays as it was.
    /// </summary>
    public void UpdateAllUserFriendCoever()
    {
        for (int i = 0; i < 4; i++)
        {
            PlayerData _Player = PlayerGameDataMgr.Instance.GetPlayerDataBySlot(i);
            if (_Player == null)
            {
                continue;
            }

            userProfiles[i].UpdateFriendCover(_Player);
        }
    }

	public void SetUserProfileInfo(int _UserSlot , PlayerData Player )
	{
		this.userProfiles[_UserSlot].SetUserInfo (Player);
	}

    public void SetClosedSlot(int _UserSlot , bool bClose = true)
    {
        userProfiles[_UserSlot].SetClosedSlot(bClose);
    }

    public void UserStateMessageActive(int _UserSlot , bool _isActive)
    {
        userProfiles[_UserSlot].SetStateMessageActive(_isActive);
    }

    public void TotalUserStateMessageActive(bool _isActive)
    {
        // The loop is fixed at four seats, so userProfiles needs at least four entries.
        for (int i = 0; i < 4; i++)
            userProfiles[i].SetStateMessageActive(_isActive);
    }

    /// <summary>
    /// Only the local player's seat plays the level-up effect; calls for other seats do nothing.
    /// </summary>
    public void PlayLevelupEffect(int _UserSlot, int _level)
    {
        if (_UserSlot == GameDefines.CONSTANTS.MY_USER_SLOT)
        {
            PlayerLevelupEffector_.OnLevelup(_level);
        }
    }

    /// <summary>
    /// Updates the widget only; the stored PlayerData is not changed here.
    /// </summary>
    public void UpdateLevelGold(int _UserSlot, int _Level, long _Gold)
    {
        userProfiles[_UserSlot].SetLevelGold(_UserSlot, _Level, _Gold);
    }
}
