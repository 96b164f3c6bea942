/*
 * Represents a play-with-friends list entry: it exposes its RectTransform for layout, toggles two
 * child objects, and passes taps to two parameterless listeners, ignoring each tap whose listener
 * is unset.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChannelPlayWithFriendItem : MonoBehaviour
{
	[SerializeField] RectTransform	ItemRectTransform;
	[SerializeField] GameObject		eventObj;
	[SerializeField] GameObject		imgDisableFriend;

	public AppDefines.DelegateUIEventListener_void	channelItemEventListener;
	public AppDefines.DelegateUIEventListener_void	rankingItemEventListener;

	public RectTransform rectTransform
	{
		get {
			return ItemRectTransform;
		}
	}


	public void EventObjectActive(bool _active)
	{
		// Calls SetActive only when the state actually changes.
		if (eventObj.activeSelf != _active)
			eventObj.SetActive(_active);
	}


	public void ActiveFriendCard(bool _active)
	{
		imgDisableFriend.SetActive(_active);
	}

	public void OnEventTouch()
	{
		if (channelItemEventListener != null)
			channelItemEventListener();
	}

	public void OnEventRankingTouch()
	{
		if (rankingItemEventListener != null)
			rankingItemEventListener();
	}
}
