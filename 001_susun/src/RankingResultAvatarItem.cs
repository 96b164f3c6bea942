/*
 * Shows one avatar in a ranking result, set either directly from a sprite or from a user id and
 * picture URL. requestID remembers the latest id, so a slower callback for an older request cannot
 * overwrite a newer image.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankingResultAvatarItem : MonoBehaviour
{
    [SerializeField] Image imgAvatar;
    
    string requestID = string.Empty;
    
    public void SetAvatarImage(Sprite _sprite)
    {
        imgAvatar.sprite = _sprite;
    }

    public void SetAvatarImage(string _gsn, string _picUrl)
    {
        // For "-1" or "none", both the image and requestID stay unchanged.
        if (_gsn.Equals("-1") || _gsn.Equals("none"))
            return;

        requestID = _gsn;
        // A one-character picUrl is resolved at once through GetDefaultAvatar, and the same
        // callback is called directly.
        if(_picUrl.Length == 1)
            CallBackOnAvatarImage(_gsn, ServerConnectMgr.Instance.GetDefaultAvatar(_picUrl));
        else
            ServerConnectMgr.Instance.RequestUserPic(_gsn, _picUrl, CallBackOnAvatarImage);
    }

    /// <summary>
    /// 경유지용 콜백 (리스트가 닫혔는데도 이미지를 갱신시도하느라 강제종료됨)
    /// </summary>
    void CallBackOnAvatarImage(string _uid, Sprite _image)
    {
        try
        {
            if (null == this.gameObject)
                return;

            // Drops callbacks whose id no longer matches the latest request.
            if (requestID != _uid)
            {
                GOSLog.Log(string.Format("Too Old Requst BBM Profile FromCallBack:{0} CurReq:{1}", _uid, TableDataMgr.Instance.TableData_TopRankingInformation.gsn));
                return;
            }

            imgAvatar.sprite = _image;
        }
        catch (MissingReferenceException)
        {
            GOSLog.Log("UserProfile CallBackOnAvatarImage - GameObject is Missing!!");
        }
    }
}
