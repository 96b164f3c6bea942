/*
 * Shows one ranking row or the winner card. InitRankingboardItem stores the entry and switches
 * between the total and per-channel layouts, then fills in name, channel and money and requests
 * the avatar. OnDisable clears all of it, so a row hidden during a tab switch comes back blank
 * until it is filled again.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankingboardItem : MonoBehaviour 
{
	[SerializeField]
	private Image avatarImg;
	[SerializeField]
	private Text[] nickname;
	[SerializeField]
	private Text channel;
	[SerializeField]
	private Text[] money;

	[SerializeField]
	private GameObject totalObj;
	[SerializeField]
	private GameObject normalObj;

	[SerializeField]
	private Sprite defaultAvatar;

	private AppStructs.RankingInfo rankingData;
	private bool isTotalChannel;

	/// <summary>
	/// Lets the board reset the winner card's picture without filling the whole item.
	/// </summary>
	public Sprite AvatarImg { get { return avatarImg.sprite; } set { avatarImg.sprite = value; } }

	private void OnDisable()
	{
		avatarImg.sprite = defaultAvatar;
		channel.text = string.Empty;
		for (int cnt = 0; cnt < nickname.Length; cnt++)
		{
			if (nickname[cnt] != null)
			{
				nickname[cnt].text = string.Empty;
			}
		}
		for (int cnt = 0; cnt < money.Length; cnt++)
		{
			if (money[cnt] != null)
			{
				money[cnt].text = string.Empty;
			}
		}
	}
	
	/// <summary>
	/// The layout switch runs only when both layout objects are assigned. A gsn of "-1" stops right
	/// after it and leaves the texts as they were.
	/// </summary>
	public void InitRankingboardItem(AppStructs.RankingInfo _rankingData, bool _isTotalCh)
	{
		rankingData = _rankingData;
		isTotalChannel = _isTotalCh;


		if (null != totalObj)
		{
			if (null != normalObj)
			{
				totalObj.SetActive(isTotalChannel);
				normalObj.SetActive(!isTotalChannel);
			}
		}

		// 아무도 없을경우 넘김
		if (_rankingData.gsn.Equals("-1"))
		{
			return;
		}

		SetRankingboardItemData();
	}

	private void SetRankingboardItemData()
	{
		try
		{
			if (rankingData == null)
			{
				GOSLog.LogError("rankingData Get Failed. rankingData Is NULL!");
				return;
			}

			string nickName = string.Empty;
			if (string.IsNullOrEmpty(rankingData.nick))
			{
				nickName = "anonymous";
			}
			else
			{
				nickName = rankingData.nick.Length > 13 ? string.Format("{0}..", rankingData.nick.Substring(0, 11)) : rankingData.nick;
			}

			if (null != totalObj && null != normalObj)
			{
				// With both layouts assigned, index 1 holds the total layout's texts and 0 the
				// per-channel ones. Otherwise slot 0 is used, and the money text gets a trailing
				// newline.
				int index = ((isTotalChannel) ? 1 : 0);
				nickname[index].text = nickName;
				channel.text = string.Format("CH.{0}", rankingData.channel);
				money[index].text = AppUtilities.GetDisplayChip(rankingData.money, true);
			}
			else
			{
				nickname[0].text = nickName;
				channel.text = string.Format("CH.{0}", rankingData.channel);
				money[0].text = AppUtilities.GetDisplayChip(rankingData.money, true) + "\n";
			}

			if (rankingData.picUrl.Length == 1)
				CallBackOnAvatarImage(rankingData.gsn, ServerConnectMgr.Instance.GetDefaultAvatar(rankingData.picUrl));
			else
				ServerConnectMgr.Instance.RequestUserPic(rankingData.gsn, rankingData.picUrl, CallBackOnAvatarImage);
		}
		catch (MissingReferenceException)
		{
			GOSLog.Log("UserProfile OnUserPfofileCallBack - GameObject is Missing!!");
		}
	}

	private void CallBackOnAvatarImage(string _uid, Sprite _image)
	{
		try
		{
			if (gameObject == null) { return; }

			// Drops replies for any gsn other than the one now shown, so a reused row keeps the
			// newest avatar.
			if (rankingData.gsn != _uid)
			{
				GOSLog.Log(string.Format("Too Old Requst BBM Profile FromCallBack:{0} CurReq:{1}", _uid, rankingData.gsn));
				return;
			}

			avatarImg.sprite = _image;
		}
		catch (MissingReferenceException)
		{
			GOSLog.Log("UserProfile CallBackOnAvatarImage - GameObject is Missing!!");
		}
	}
}
