/*
 * Shows the scratch-card result for one draw. The controller sets the frame, cost and reward
 * number, then activates the object, and OnEnable resets the card to its unscratched state.
 * OnEventGetBonus plays the scratch animation, and the callbacks wired in Start hide the hints
 * when it begins. When it ends, they start the bling loop and reveal the result and close button
 * 0.1 s later.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;

public class LuckyBonusPopup : MonoBehaviour {
	public enum FrameStyle {
		Lucky,
		Super,
		Mega,
	}

	[SerializeField] private Sprite[] bonusPopupFrameSprites;

	[SerializeField] private Image bonusPopupFrame;

	[SerializeField] private ImgNumFont_Mgr imgNum_bonusNumber;
	[SerializeField] private Text HeartRequirement;

	[SerializeField] private GameObject scratchLabel;
	[SerializeField] private GameObject scratchHandIcon;
	[SerializeField] private Animation scratchAnimation;
	[SerializeField] private AnimationCallback scratchAnimationCallback;

	[SerializeField] private List<Image> img_blingLIst;
	[SerializeField] private GameObject Obj_blingBG;

	[SerializeField] private GameObject Obj_btn_close;

	[SerializeField] private GameObject Obj_img_noneScratchText;
	[SerializeField] private GameObject Obj_img_ScratchedText;

	[SerializeField] private Image img_scratchPan;
	[SerializeField] private Image img_flashEff;

	private Sequence blingSeq;

	private bool isStart;
	// Use this for initialization
	void Start () {
		isStart = true;

		scratchAnimationCallback.animationBegan = OnEventStartScratchAnimation;
		scratchAnimationCallback.animationEnd = OnEventEndScratchAnimation;

		// The per-image sequences are joined in parallel, so the stagger comes only from delays:
		// image i fades in over 0.2 s after i*0.1 s, holds 0.2 s, then fades out over 0.2 s. Image
		// 2 is lit from 0.2 to 0.4 s and fades from 0.6 to 0.8 s. The loop stays paused and the
		// images hidden until the scratch ends.
		blingSeq = DOTween.Sequence();
		for(int i=0;i<img_blingLIst.Count;i++)
		{
			Sequence seq = DOTween.Sequence();
			if(i == 0){
				seq.Append (img_blingLIst[0].DOFade (1.0f, 0.2f));
			} else {
				seq.Append (img_blingLIst[i].DOFade (1.0f, 0.2f).SetDelay (i * 0.1f));
			}
			seq.Append (img_blingLIst[i].DOFade (0.0f, 0.2f).SetDelay (0.2f));

			blingSeq.Join (seq);
		}

		blingSeq.SetLoops (-1);

		blingSeq.Pause ();

		for(int i=0;i<img_blingLIst.Count;i++) {
			img_blingLIst[i].gameObject.SetActive (false);
		}
	}

	void OnEnable () {
		// The close button is hidden on every enable, so the popup can be closed only after
		// ShowLuckyResult; the remaining reset runs only once Start has run, so the first enable
		// uses the scene's initial state.
		Obj_btn_close.SetActive (false);

		if (isStart == true) {
			Obj_img_noneScratchText.SetActive (true);
			Obj_img_ScratchedText.SetActive (false);

			img_scratchPan.color = new Color32 (255, 255, 255, 255);
			img_scratchPan.gameObject.SetActive (true);

			scratchLabel.SetActive (true);
			scratchHandIcon.SetActive (true);

			scratchAnimation.Rewind ();

			Obj_blingBG.SetActive (false);
			for(int i=0;i<img_blingLIst.Count;i++) {
				img_blingLIst[i].gameObject.SetActive (false);
			}
		}
	}

	/// <summary>
	/// Uses indexes 0, 1 and 2 of bonusPopupFrameSprites, so that array needs at least three
	/// sprites in enum order.
	/// </summary>
	public void SetPopupFrame (FrameStyle _flag) {
		switch(_flag) {
			case FrameStyle.Lucky:
				bonusPopupFrame.sprite = bonusPopupFrameSprites [0];
				break;

			case FrameStyle.Super:
				bonusPopupFrame.sprite = bonusPopupFrameSprites [1];
				break;

			case FrameStyle.Mega:
				bonusPopupFrame.sprite = bonusPopupFrameSprites [2];
				break;
		}
	}

	public void SetHeartRequirement (string _value) {
		HeartRequirement.text = _value;
	}

	public void SetBounus (int _bonus) {
		imgNum_bonusNumber.SetStringImage (AppUtilities.GetCommaNumber (_bonus));
	}

	public void OnEventStartScratchAnimation () {
		SoundPlayer.instance.PlayEFS ("sound_common_lockybonus_scratch_reward");
		scratchLabel.SetActive (false);
		scratchHandIcon.SetActive (false);
	}

	public void OnEventEndScratchAnimation () {
		img_flashEff.gameObject.SetActive (true);

		Obj_blingBG.SetActive (true);

		for (int i = 0; i < img_blingLIst.Count; i++) {
			img_blingLIst [i].gameObject.SetActive (true);
		}
		blingSeq.Play ();

		// Invoke looks the method up by name, so renaming ShowLuckyResult also requires changing
		// this string.
		Invoke ("ShowLuckyResult", 0.1f);
	}

	private void ShowLuckyResult(){
		Obj_img_noneScratchText.SetActive (false);
		Obj_img_ScratchedText.SetActive (true);

		Obj_btn_close.SetActive (true);

		imgNum_bonusNumber.ChangeColor (new Color32 (255, 255, 255, 255));
	}

	public void OnEventGetBonus () {
		SoundPlayer.instance.PlayEFS ("sound_common_button");
		bool aa = scratchAnimation.Play ();
	}
}
