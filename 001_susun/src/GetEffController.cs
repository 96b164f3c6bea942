/*
 * Plays a gold or heart reward effect by moving a preset effect transform to a world position,
 * activating it and playing the matching sound. Each effect has one overload that takes a
 * Transform and one that takes a Vector3.
 */
using UnityEngine;

public class GetEffController : MonoBehaviour {
	[SerializeField] Transform Trans_GetGold;
	[SerializeField] Transform Trans_GetHeart;

	public void ShowGetGoldEff(Transform _targetTrans){
		Trans_GetGold.position = _targetTrans.position;
		// If the effect is already active, SetActive(true) does not re-trigger OnEnable; the
		// effect is only moved.
		Trans_GetGold.gameObject.SetActive (true);
		SoundPlayer.instance.PlayEFS ("sound_common_lockybonus_reward");
	}

	public void ShowGetGoldEff(Vector3 _targetVec3){
		Trans_GetGold.position = _targetVec3;
		Trans_GetGold.gameObject.SetActive (true);
		SoundPlayer.instance.PlayEFS ("sound_common_lockybonus_reward");
	}

	public void ShowGetHeartEff(Transform _targetTrans){
		Trans_GetHeart.position = _targetTrans.position;
		Trans_GetHeart.gameObject.SetActive (true);
		SoundPlayer.instance.PlayEFS ("Sound_common_lockybonus_reward_heart");
	}

	public void ShowGetHeartEff(Vector3 _targetVec3){
		Trans_GetHeart.position = _targetVec3;
		Trans_GetHeart.gameObject.SetActive (true);
		SoundPlayer.instance.PlayEFS ("Sound_common_lockybonus_reward_heart");
	}
}
