/*
 * Shows the level-up effect with the new level number and hides it again once its first clip has
 * played through.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelupAnimation : MonoBehaviour {
	[SerializeField] Animator LevelupEffectAni_ = null;
	[SerializeField] Text lblLevel = null;

	static int kLEVEL_MAX = 99;

	public void OnLevelup(int _Level) 
	{
		// Only levels 1 to 99 are shown; any other value is logged and nothing changes.
		if (kLEVEL_MAX < _Level || 1 > _Level) {
			GOSLog.LogError("Level Value Error! Lv:" + _Level);
			return;
		}

		lblLevel.text = _Level.ToString();
		LevelupEffectAni_.gameObject.SetActive (true);
		// A zero-second update lets the animator evaluate its state right after activation, so the
		// clip query below sees the current clip.
		LevelupEffectAni_.Update (0f);

		AnimatorClipInfo[] aniClip = LevelupEffectAni_.GetCurrentAnimatorClipInfo (0);
		// The effect is hidden only if a clip is found; otherwise it stays on.
		if (0 < aniClip.Length)
			Invoke ("LevelupAnimationStop", aniClip[0].clip.length);
	}

	void LevelupAnimationStop()
	{
		LevelupEffectAni_.gameObject.SetActive (false);
	}
}
