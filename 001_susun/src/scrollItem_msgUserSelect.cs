/*
 * A cell in the popup's full member list with a checkbox for choosing message recipients; it finds
 * the send popup through Root_Post in the same lazy, cached way. ScrollCellIndex fills the
 * nickname, starts an asynchronous profile image load keyed by gsn and sets the checkbox according
 * to whether the member is already selected. Toggling the checkbox adds or removes the member and
 * refreshes the popup's select button.
 */
using UnityEngine;

using UnityEngine.UI;

public class scrollItem_msgUserSelect : MonoBehaviour
{
    PostMsgSendPopup _cashedSendPopupController;
    PostMsgSendPopup Root_SendPopupController
    {
        get
        {
            if (_cashedSendPopupController == null)
            {
                GameObject _go = UiRootMgr.Instance.GetRootGameObject("Root_Post");
                if (_go != null)
                {
                    _cashedSendPopupController = _go.GetComponent<PostController>().postMsgSendPopup;
                }
            }
            return _cashedSendPopupController;
        }
    }
    [SerializeField] private GameObject obj_checkBox;
    [SerializeField] private Text lbl_nickname;
    [SerializeField] private Image img_profile;

    bool bCheck;
    int nowIdx = -1;
    string userMsgId = string.Empty;

    void OnDisable()
    {
        // Clearing the id makes LoadProfileImage ignore any profile image that arrives after the
        // cell is disabled.
        userMsgId = string.Empty;
    }

    public void ScrollCellIndex(int _idx)
    {
        if (Root_SendPopupController != null)
        {
            nowIdx = _idx;

            lbl_nickname.text = Root_SendPopupController.memberInfoList[nowIdx].nickname;
            userMsgId = Root_SendPopupController.memberInfoList[nowIdx].gsn;

            ServerConnectMgr.Instance.RequestUserPic(userMsgId, Root_SendPopupController.memberInfoList[nowIdx].profileUrl, LoadProfileImage);

            // A member counts as checked if its gsn is in the selected list or, failing that, if
            // any selected entry has the same nickname.
            if (Root_SendPopupController.GetMsgUserList().Find(c => c.gsn == userMsgId) == null)
            {
                if (IsCheckboxUserCompare(lbl_nickname.text))
                    bCheck = true;
                else
                    bCheck = false;
            }
            else
            {
                bCheck = true;
            }

            obj_checkBox.SetActive(bCheck);

            Root_SendPopupController.UpdateCheckUserSelectBtn();
        }
    }
    void LoadProfileImage(string _gsn, Sprite _sprite)
    {
        if (userMsgId.Length == 0 || _sprite == null)
        {
            //이미 지워졌을 수도 있으니 그냥 리턴
            return;
        }

        if (_gsn == userMsgId)
        {
            img_profile.sprite = _sprite;
        }
    }

    public void OnClickCheckBox()
    {
        SoundPlayer.instance.PlayEFS("sound_common_button");

        // Selecting a new member is refused once 10 are chosen. Unchecking an already selected
        // member skips this limit check, because its nickname is found in the list.
        if (!IsCheckboxUserCompare(lbl_nickname.text))
        {
            if (Root_SendPopupController.GetMsgUserList().Count >= 10)
            {
                return;
            }
        }

        bCheck = !bCheck;
        obj_checkBox.SetActive(bCheck);

        if (bCheck)
        {
            Root_SendPopupController.AddInsertSelectCheckUser(Root_SendPopupController.memberInfoList[nowIdx]);
        }
        else
        {
            Root_SendPopupController.DeleteSelectCheckUser(Root_SendPopupController.memberInfoList[nowIdx]);
        }

        Root_SendPopupController.UpdateCheckUserSelectBtn();
    }

    bool IsCheckboxUserCompare(string _nickName)
    {
        if (Root_SendPopupController.GetMsgUserList().Find(c => c.nickname == _nickName) == null)
        {
            return false;
        }
        return true;
    }
}
