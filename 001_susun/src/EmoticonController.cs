/*
 * Sends chat emoticons chosen from UI buttons. Each click shows the emoticon locally through
 * InGameMgr at once. The tracking event and the server send with the emoticon's byte value happen
 * at most once every TEXT_SEND_INTERVAL seconds of real time.
 */
using UnityEngine;

public class EmoticonController : MonoBehaviour 
{
	private static float TEXT_SEND_INTERVAL = 2f;

	public void OnSendServerEmoticon(GameObject _clickObj)
	{
		// The type comes from the last character of the object's name, so only names ending in a
		// single digit 0–9 work; int.Parse throws otherwise.
		string clickName = _clickObj.name.Substring(_clickObj.name.Length -1);
		
		GameDefines.EmoticonType _type = (GameDefines.EmoticonType)int.Parse(clickName);

		InGameMgr.Instance.OnChatEmoticon((int)GameDefines.GameDistance.MySelf, _type, true);
		InGameMgr.Instance.OnClickEmoticon();

		if(CheckSendAbleTime() == false)
			return;

		ServerConnectMgr.Instance.SendTrackingEvent("Communication", "Emoji", _type.ToString());

		bool bRet = KLP.MELDARA.MELDARAMessageFactory.Send_ReqChatEmoticon((byte)_type);
	}

	public void OnSendServerTexticon(string _sendMassage)
	{
		int idx = -1;
		if( !int.TryParse(_sendMassage, out idx))
		{
			GOSLog.LogError("Texticon Object name Has No Type Value! Name:" + _sendMassage);
			return;
		}

		InGameMgr.Instance.OnChatEmoticon((int)GameDefines.GameDistance.MySelf, (GameDefines.EmoticonType)idx, true);
		InGameMgr.Instance.OnClickEmoticon();	// Texticon Btn.

		if(CheckSendAbleTime() == false)
			return;

		GameDefines.EmoticonType _type = (GameDefines.EmoticonType)idx;
		ServerConnectMgr.Instance.SendTrackingEvent("Communication", "Emoji", _type.ToString());

		bool bRet = KLP.MELDARA.MELDARAMessageFactory.Send_ReqChatEmoticon((byte)idx);
	}

	/// <summary>
	/// Shared throttle for both send paths. LastSendTime_ starts at 0, so the first send needs more
	/// than 2 s since startup, and a refused send does not move the window.
	/// </summary>
	private bool CheckSendAbleTime()
	{
		if(this.LastSendTime_ + EmoticonController.TEXT_SEND_INTERVAL < Time.realtimeSinceStartup)
		{
			this.LastSendTime_ = Time.realtimeSinceStartup;
			return true;
		}
		else
		{
			return false;
		}
	}

	private float LastSendTime_;
}
