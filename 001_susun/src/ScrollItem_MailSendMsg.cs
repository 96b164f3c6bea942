/*
 * Binds one sent-mail row to an entry of ServerConnectMgr.Instance.Data_MsgSendMailList, showing
 * the receiver nickname and content and requesting the receiver's picture. The stored index is
 * handed to the post controller's receiver popup when the detail button is pressed.
 */
using UnityEngine;
using UnityEngine.UI;
  
public class ScrollItem_MailSendMsg : MonoBehaviour {

    PostController _cashedPostController = null;

    PostController Root_PostController {
        get{
            if(_cashedPostController == null)
            {
                GameObject t_Root_Post = UiRootMgr.Instance.GetRootGameObject("Root_Post");
                if(t_Root_Post != null)
                {
                    _cashedPostController = t_Root_Post.GetComponent<PostController>();
                }
            }
            return _cashedPostController;
        }
    }
    
    
    [SerializeField]
    Image    profileImage;
    [SerializeField]
    Text    lbl_ReciverNickname;
    [SerializeField]
    Text    lbl_subject;

    AppStructs.SendMailPostData sendMailData = null;
    int useIdx = (-1);

    private void OnDisable()
    {
        sendMailData = null;
    }

    public void ScrollCellIndex (int _idx)
    {
        useIdx = _idx;

        sendMailData = ServerConnectMgr.Instance.Data_MsgSendMailList[_idx];

        lbl_ReciverNickname.text = sendMailData.nickname;
        lbl_subject.text = sendMailData.content;

        if (null != sendMailData)
        {
            ServerConnectMgr.Instance.RequestUserPic(sendMailData.receiver, sendMailData.profileUrl, SetProfileImage);
        }
    }

    /// <summary>
    /// Uses the picture only if it is for the receiver still bound. OnDisable clears sendMailData,
    /// so answers that arrive after hiding are dropped.
    /// </summary>
    private void SetProfileImage(string _gsn, Sprite _sprite)
    {
        if (null == sendMailData || null == _sprite)
            return;

        if (_gsn == sendMailData.receiver)
        {
            profileImage.sprite = _sprite;
        }
    }

    public void OnClickDetailBtn()
    {
        if (Root_PostController == null)
            return;

        Root_PostController.postMsgReciverPopup.gameObject.SetActive(true);
        // The popup is activated first, then given the stored index.
        Root_PostController.postMsgReciverPopup.SetMsgReciverValue(useIdx, true);
    }
}
