/*
 * Drives one day slot of the attendance reward strip. SetState shows exactly one of three child
 * groups: the disabled look for days still ahead, the enabled look for today's claimable reward,
 * and the completed look for days already taken. The completed group is optional and is
 * null-checked everywhere. SetGold writes the same base amount into every number image. The bonus
 * label is written only when the extra amount is above zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class AttendanceBonusItem : MonoBehaviour
{
	public enum State
	{
		Idle = 0,
		GetReward = 1,
		CheckAni = 2,
		Complete = 3,
	}

	[SerializeField] GameObject disableSet;
	[SerializeField] GameObject enableSet;
	[SerializeField] GameObject completeSet;

	#region AttendanceBonusItemImage Fonts
	[SerializeField] ImgNumFont_Mgr imgDefaultMoney;
	[SerializeField] ImgNumFont_Mgr imgTodayMoney;
	[SerializeField] ImgNumFont_Mgr imgCheckMoney;
	[SerializeField] Text bonusMoney;

	private State currentState = State.Idle;

	/// <summary>
	/// CheckAni and Complete share one branch, so both show only the completed group. The state is
	/// stored after the switch, even for values that match no case.
	/// </summary>
	public void SetState(State _value)
	{
		switch(_value)
		{
		case State.Idle:
			disableSet.SetActive(true);
			enableSet.SetActive(false);
			if(null != this.completeSet)
				this.completeSet.SetActive(false);
			break;
		
		case State.GetReward:
			disableSet.SetActive(false);
			enableSet.SetActive(true);
			if(null != this.completeSet)
				completeSet.SetActive(false);
			break;
		
		case State.CheckAni:
		case State.Complete:
			disableSet.SetActive(false);
			enableSet.SetActive(false);
			if(null != this.completeSet)
				completeSet.SetActive(true);
			break;
		}
		
		currentState = _value;
	}

	/// <summary>
	/// The check image and the bonus label are optional, so a prefab without them still works. A
	/// zero or negative bonus leaves the label at whatever text it already had.
	/// </summary>
	public void SetGold(long _value, long _addValue = 0L)
	{
		// default
		imgDefaultMoney.SetStringImage(AppUtilities.GetDisplayChip(_value));
		// today
		imgTodayMoney.SetStringImage(AppUtilities.GetDisplayChip(_value));
		// check
		if(null != imgCheckMoney)
		{
			imgCheckMoney.SetStringImage(AppUtilities.GetDisplayChip(_value));
		}
		// bonus text
		if(0L < _addValue)
		{
			if(null != bonusMoney)
			{
				bonusMoney.text = AppUtilities.GetDisplayChip(_addValue);
			}
		}
	}
	#endregion
}
