/*
 * Displays one channel entry in a list, using two alternate child sets, one enabled and one
 * disabled, and keeps them in step. Each setter writes the same tier sprite, count, fee or bet
 * amount into both sets. The State setter chooses which set is visible. A tier name string picks
 * an index into parallel sprite and colour arrays. Taps are passed to the owner through two int
 * listeners that carry channelID. The initial Disable value does not toggle any set by itself, so
 * State has to be assigned for the sets to match it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChannelItem : MonoBehaviour
{
	public enum StateValue
	{
		Enable,
		Disable,
	}

	[SerializeField] RectTransform channelItemRectTransform;

	// 엘리트존
	[SerializeField] Sprite[]	tierNameSprites;
	[SerializeField] Sprite[]	dividendsPerPointNumberSprites;
	[SerializeField] Sprite[]	dividendsPerPointUnitSprites;

	// 활성상태
	[SerializeField] GameObject	enableSet;
	[SerializeField] Text		enableTierCount;
	[SerializeField] Image		enableTierName;
	/// <summary>
	/// Indexed in parallel with tierNameSprites, by tier 0 to 3, so ChannelName needs at least four
	/// entries in each array.
	/// </summary>
	[SerializeField] Color[]	enableTierColor;
	[SerializeField] Image		enableCharacter;
	/// <summary>
	/// Indexed by the raw ChannelCount value, not by the displayed one-based count.
	/// </summary>
	[SerializeField] Sprite[]	enableCharacterSprites;
	[SerializeField] Text		enableAdmissionFee;
	[SerializeField] ImgNumFont_Mgr 	imgNum_BetMoneyEnable;
	[SerializeField] Text		enableParticipant;

	// 비활성상태
	[SerializeField] GameObject	disableSet;
	[SerializeField] Text		disableTierCount;
	[SerializeField] Image		disableTierName;
	[SerializeField] Text		disableAdmissionFee;
	[SerializeField] ImgNumFont_Mgr 	imgNum_BetMoneyDisable;


	public AppDefines.DelegateUIEventListener_int	channelItemEventListener;
	public AppDefines.DelegateUIEventListener_int	channelItemInactiveStateEventListener;

	StateValue state_					= StateValue.Disable;
	/// <summary>
	/// Stays int.MinValue until the owner assigns it, and is passed unchanged to both listeners.
	/// </summary>
	public int channelID				= int.MinValue;		// 서버에서 보내준 채널 고유 ID

	public RectTransform rectTransform
	{
		get {
			return channelItemRectTransform;
		}
	}


	public StateValue State
	{
		get {
			return state_;
		}
		// Any other enum value leaves both sets untouched but is still stored in state_.
		set {
			switch (value)
			{
			case StateValue.Enable:
				enableSet.SetActive(true);
				disableSet.SetActive(false);
				break;
			case StateValue.Disable:
				enableSet.SetActive(false);
				disableSet.SetActive(true);
				break;
			}
			state_	= value;
		}
	}

	public bool ActiveInList
	{
		// Reads only the stored state_, not the sets' actual active flags.
		get {
			switch (state_)
			{
			case StateValue.Enable:
				return true;
			}
			return false;
		}
	}


	public string ChannelName
	{
		// Write-only. The four known names map to indexes 0 to 3, while null or any other string
		// falls back to 0. For example, "Major" gives sprite and colour 2, and "major" gives 0
		// because the match is case-sensitive. The disabled set receives only the sprite, not the
		// colour.
		set {
			if (value != null)
			{
				// 채널 명 종류="0:Beginner"/"1:Miner"/"2:Major"/"3:Master";
				switch (value)
				{
				case "Beginner":
					enableTierName.sprite 		= tierNameSprites[0];
					enableTierName.color 		= enableTierColor[0];
					enableTierCount.color 		= enableTierColor[0];
					disableTierName.sprite 		= tierNameSprites[0];
					break;
				case "Miner":
					enableTierName.sprite 		= tierNameSprites[1];
					enableTierName.color 		= enableTierColor[1];
					enableTierCount.color 		= enableTierColor[1];
					disableTierName.sprite 		= tierNameSprites[1];
					break;
				case "Major":
					enableTierName.sprite 		= tierNameSprites[2];
					enableTierName.color 		= enableTierColor[2];
					enableTierCount.color 		= enableTierColor[2];
					disableTierName.sprite 		= tierNameSprites[2];
					break;
				case "Master":
					enableTierName.sprite 		= tierNameSprites[3];
					enableTierName.color 		= enableTierColor[3];
					enableTierCount.color 		= enableTierColor[3];
					disableTierName.sprite 		= tierNameSprites[3];
					break;
				default :		// 에러 상황 방어 처리(기본 조건 적용)
					enableTierName.sprite 		= tierNameSprites[0];
					enableTierName.color 		= enableTierColor[0];
					enableTierCount.color 		= enableTierColor[0];
					disableTierName.sprite 		= tierNameSprites[0];
					break;
				}
			}
			else
			{
				enableTierName.sprite 		= tierNameSprites[0];
				enableTierName.color 		= enableTierColor[0];
				enableTierCount.color 		= enableTierColor[0];
				disableTierName.sprite 		= tierNameSprites[0];
			}
		}
	}

	public int ChannelCount
	{
		set {
			// The displayed count is one-based: a value of 0 shows "1" and a value of 2 shows "3".
			// The character sprite uses the zero-based value.
			int count = value + 1;
			enableTierCount.text	= count.ToString();
			disableTierCount.text 	= enableTierCount.text;

			enableCharacter.sprite = enableCharacterSprites[value];
		}
	}

	public string AdmissionFee
	{
		get {
			return enableAdmissionFee.text;
		}
		set {
			// For example, "500" becomes "MIN 500". The getter returns this formatted text, not
			// the value that was passed in.
			enableAdmissionFee.text 	= string.Format("MIN {0}", value);

			disableAdmissionFee.text 	= enableAdmissionFee.text;
		}
	}

	public string BetMoney
	{
		set {
			imgNum_BetMoneyDisable.SetStringImage(value);
			imgNum_BetMoneyEnable.SetStringImage(value);
		}
	}

	public string Participant
	{
		get {
			return enableParticipant.text;
		}
		set {
			enableParticipant.text	= value;
		}
	}

	public void OnEventTouch()
	{
		// A tap with no listener assigned is ignored.
		if (channelItemEventListener != null)
			channelItemEventListener(channelID);
	}

	public void OnEventTouchInactiveState()
	{
		if (channelItemInactiveStateEventListener != null)
			channelItemInactiveStateEventListener(channelID);
	}
}
