/*
 * Shows one bonus tier's top reward and heart cost, toggles its draw button, and runs an endless
 * glow tween on an optional effect image.
 */
using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;

public class LuckyBonusItem : MonoBehaviour {

	[SerializeField] private Text maxExpectedValue;
	[SerializeField] private Text requirementHeartCount;
	[SerializeField] private GameObject heartButton;

	[SerializeField] private Image img_blingEff;


	// Use this for initialization
	void Start () {
		// The 2.4 s scale runs alongside a 1.6 s fade-in and a 0.8 s fade-out delayed by 1.6 s, so
		// the glow peaks at 1.6 s and is clear when scaling ends; -1 loops forever, restarting
		// from the start values.
		if(img_blingEff != null) {
			Sequence mySequence = DOTween.Sequence ();
			 
			mySequence
			.Append (img_blingEff.rectTransform.DOScale (1.2f, 2.4f).SetEase(Ease.OutSine))
			.Join (img_blingEff.DOFade (1.0f, 1.6f))
			.Join (img_blingEff.DOFade (0.0f, 0.8f).SetDelay (1.6f))
			.SetLoops (-1, LoopType.Restart);
		}
	}

	public void SetInformation (string _maxExpectedValue, string _requirementHeart) {
		maxExpectedValue.text = _maxExpectedValue;
		requirementHeartCount.text = _requirementHeart;
	}

	public void SetButtonActive (bool _value) {
		heartButton.SetActive (_value);
	}
}
