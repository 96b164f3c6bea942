/*
 * A cell in the selected-recipients list of the message send popup, which it finds lazily through
 * the Root_Post object and then caches. ScrollCellIndex maps the cell index into the popup's
 * selected-user list and looks up the matching member by gsn to show its nickname. The delete
 * button removes that member, then refreshes the popup's list and its text field in that order.
 */
using UnityEngine;
using UnityEngine.UI;

public class scrollItem_msgNickname : MonoBehaviour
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
    [SerializeField] private Text lbl_nickName;

    MsgMemberInfo nowMemberItem;
    int nowIdx = -1;

    public void ScrollCellIndex(int _idx)
    {
        if(Root_SendPopupController != null)
        {
            nowIdx = _idx;
            // The index addresses GetMsgUserList, while the displayed record comes from
            // memberInfoList, matched by gsn.
            for(int i = 0; i < Root_SendPopupController.memberInfoList.Count; i++)
            {
                if(Root_SendPopupController.GetMsgUserList()[nowIdx].gsn == Root_SendPopupController.memberInfoList[i].gsn)
                {
                    nowMemberItem = Root_SendPopupController.memberInfoList[i];
                    break;
                }
            }

            if (nowMemberItem != null)
                lbl_nickName.text = nowMemberItem.nickname;
            else
                lbl_nickName.text = string.Empty;
        }
    }

    public void OnClickDelete()
    {
        if (Root_SendPopupController != null)
        {
            Root_SendPopupController.DeleteSelectCheckUser(nowMemberItem);
            Root_SendPopupController.OnUpdateSelectUserScrollView();
            Root_SendPopupController.UpdateMsgTextField();
        }
    }
}
