/*
 * Shows the server's event pop-ups one after another, or a single pop-up chosen by index.
 * CheckEventPopup walks EventPopupList forward from nowShowIndex, skipping entries the user opted
 * out of and entries outside their start/end window, judged against server time. SetEventPopInfo
 * then shows the image from a locally saved copy, keyed "Ev" plus seq, when the saved URL matches;
 * otherwise it downloads the image and EventImgLoadCallback saves it. In sequence mode, closing a
 * pop-up returns to CheckEventPopup after a short delay; in single mode it hides the root pan.
 * nowShowIndex is the shared cursor every method uses to find the current entry.
 */
using UnityEngine;
using System.IO;
using System;
using UnityEngine.UI;

public class EventPopupController : RootPanUi {
	[SerializeField] GameObject Pan_EventPopup;
	[SerializeField] GameObject Pan_imgLoading;
	[SerializeField] Image img_event;
	[SerializeField] Sprite sprite_default;

	/// <summary>
	/// Set by the SetActiveRootPan overload that takes a parameter. While true, closing hides the
	/// root pan instead of advancing; it is cleared on close.
	/// </summary>
	bool isSinglePopup = false;
	/// <summary>
	/// -1 means nothing has been shown yet. In sequence mode the scan always starts after this
	/// index, so an entry already passed is not shown again.
	/// </summary>
	int nowShowIndex = -1;

	public void ToggleClicked(Toggle _toggle){
		// Reacts only when the toggle turns on; resetting isOn to false below re-enters this
		// method and returns here.
		if (_toggle.isOn == false) {
			return;
		}

		// Records the current entry's seq as opted out, so CheckEventPopup skips it from then on,
		// and then closes the pop-up.
		if (nowShowIndex > -1) {
			_toggle.isOn = false;
			TableDataMgr.Instance.AddData_EventPopupNoView (ServerConnectMgr.Instance.EventPopupList [nowShowIndex].seq);
			CloseBtnClicked ();
		}
	}

	public void CloseBtnClicked(){
		SoundPlayer.instance.PlayEFS ("sound_common_button");
		// Stays true until CheckEventPopup sets it back to false.
		LockReomteClose = true;
		img_event.sprite = sprite_default;
		img_event.gameObject.SetActive (false);
		Pan_EventPopup.SetActive (false);
		if (isSinglePopup) {
			isSinglePopup = false;
			UiRootMgr.Instance.SetActiveRootPan ("Root_EventPopup", false, true);
		} else {
			// Waits briefly before looking for the next pop-up. The string must match the method
			// name for Invoke to find it.
			Invoke ("CheckEventPopup", 0.2f);
		}
	}

	public void EventBtnClicked(){
		// linkType 3 does nothing. linkType 1 reads linkUrl as a number that picks an in-app
		// panel. Any other type opens linkUrl as a web page: in a full-screen web view on iPhone
		// and tvOS, and through the system browser elsewhere.
		if (ServerConnectMgr.Instance.EventPopupList [nowShowIndex].linkType == 3) {
			return;
		}
		if (ServerConnectMgr.Instance.EventPopupList [nowShowIndex].linkType == 1) {
			//Slot-LobBy
			int _moveType = -1;
			// If linkUrl is not an integer, nothing happens and the pop-up stays open. An integer
			// outside 0 to 6 closes the pop-up without opening a panel. For example, "3" opens
			// Root_Friends_New with the extra true argument, while "2" opens it without that
			// argument.
			if (int.TryParse (ServerConnectMgr.Instance.EventPopupList [nowShowIndex].linkUrl, out _moveType)) {
				UiRootMgr.Instance.SetActiveRootPan ("Root_EventPopup", false, true);
				if (_moveType == 0) {
					UiRootMgr.Instance.SetActiveRootPan ("Root_Profile_New", true);
				} else if (_moveType == 1) {
					UiRootMgr.Instance.SetActiveRootPan ("Root_Shop_New", true);
				} else if (_moveType == 2) {
					UiRootMgr.Instance.SetActiveRootPan ("Root_Friends_New", true);
				} else if (_moveType == 3) {
					UiRootMgr.Instance.SetActiveRootPan ("Root_Friends_New", true, true);
				} else if (_moveType == 4) {
					UiRootMgr.Instance.SetActiveRootPan ("Root_Post", true);
				} else if (_moveType == 5) {
					UiRootMgr.Instance.SetActiveRootPan ("Root_Settings_New", true);
				} else if (_moveType == 6) {
					UiRootMgr.Instance.SetActiveRootPan ("Root_LuckyBonus", true);

					ServerConnectMgr.Instance.SendTrackingEvent("Lucky Bonus", "Source", "EventPopup");

					ServerConnectMgr.Instance.SendTrackingHeartProperty();
					ServerConnectMgr.Instance.SendTrackingMoneyProperty();
				}
			}
		} else if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.tvOS) {
			UiRootMgr.Instance.Dialog.ShowWebViewFullScreen (ServerConnectMgr.Instance.EventPopupList [nowShowIndex].linkUrl, "", false);
		} else {
			Application.OpenURL (ServerConnectMgr.Instance.EventPopupList [nowShowIndex].linkUrl);
		}
	}

	public override void CustomUpdateApiData(){
		CloseBtnClicked();
	}

	void CheckEventPopup(){
		int _nowIndex = nowShowIndex;
		// Stops at the first later entry that is not opted out and satisfies startDate <= now <=
		// endDate.
		for (int i = nowShowIndex + 1, max = ServerConnectMgr.Instance.EventPopupList.Count; i < max; i++) {
			if (TableDataMgr.Instance.Data_EventPopupNoViewList.Contains (ServerConnectMgr.Instance.EventPopupList [i].seq)) {
				continue;
			}

			if (DateTime.Compare (ServerConnectMgr.Instance.EventPopupList [i].startDate, ServerConnectMgr.Instance.NowServerTime) > 0) {
				continue;
			}
			if (DateTime.Compare (ServerConnectMgr.Instance.EventPopupList [i].endDate, ServerConnectMgr.Instance.NowServerTime) < 0) {
				continue;
			}

			nowShowIndex = i;
			break;
		}

		LockReomteClose = false;
		// Shows a pop-up only if the scan moved to a new index. If nothing qualified, nowShowIndex
		// is unchanged and the root pan is hidden on the next frame.
		if (nowShowIndex > -1 && _nowIndex != nowShowIndex) {
			SetEventPopInfo ();
		} else {
			UiRootMgr.Instance.DeActiveRootPanNextFrame ("Root_EventPopup");
		}
	}

	void SetEventPopInfo(){
		gameObject.SetActive (true);
		Pan_EventPopup.SetActive (true);
		Pan_imgLoading.SetActive (true);

		string _saveKey = string.Format ("Ev{0}", ServerConnectMgr.Instance.EventPopupList [nowShowIndex].seq);
		AppStructs.EventSaveInfo _eventSaveinfo = AppUtilities.LoadBinaryData(_saveKey, true) as AppStructs.EventSaveInfo;
		// The callbacks below are closures, so NetImageLoad can't see that this pop-up was destroyed.
		int _reqIndex = nowShowIndex;

		if (_eventSaveinfo == null) {
			// The callback is dropped if this component was destroyed, or if nowShowIndex moved
			// on, before the download finished.
			ServerConnectMgr.Instance.NetImageLoad (ServerConnectMgr.Instance.EventPopupList [nowShowIndex].imgUrl, null, (Texture2D _loaded) => { if (this != null && _reqIndex == nowShowIndex) EventImgLoadCallback (_loaded); });
		} else if (_eventSaveinfo.imgUrl.Equals (ServerConnectMgr.Instance.EventPopupList [nowShowIndex].imgUrl) &&
			_eventSaveinfo.saveImg != null) {
			// Rebuilds the texture without mipmaps from the saved width, height and format. These
			// values must match the saved bytes, or LoadRawTextureData rejects the data.
			Texture2D tex = new Texture2D (_eventSaveinfo.texWidth, _eventSaveinfo.texHeight, _eventSaveinfo.texFormat, false);
			tex.LoadRawTextureData (_eventSaveinfo.saveImg);
			tex.Apply ();
			img_event.sprite = Sprite.Create (tex, new Rect (0, 0, tex.width, tex.height), new Vector2 (0.5f, 0.5f));
			img_event.gameObject.SetActive (true);
			Pan_imgLoading.SetActive (false);
		} else {
			ServerConnectMgr.Instance.NetImageLoad (ServerConnectMgr.Instance.EventPopupList [nowShowIndex].imgUrl, null, (Texture2D _loaded) => { if (this != null && _reqIndex == nowShowIndex) EventImgLoadCallback (_loaded); });
		}
	}

	/// <summary>
	/// Called only while nowShowIndex is still the index the download was asked for, so the seq
	/// and URL saved are those of that pop-up.
	/// </summary>
	void EventImgLoadCallback(Texture2D _tex){
		img_event.sprite = Sprite.Create (_tex, new Rect (0, 0, _tex.width, _tex.height), new Vector2 (0.5f, 0.5f));
		img_event.gameObject.SetActive (true);

		// Stores the raw pixels together with their format and size so that SetEventPopInfo can
		// rebuild the texture without downloading it again.
		AppStructs.EventSaveInfo _saveEvent = new AppStructs.EventSaveInfo ();
		_saveEvent.seq = ServerConnectMgr.Instance.EventPopupList [nowShowIndex].seq;
		_saveEvent.imgUrl = ServerConnectMgr.Instance.EventPopupList [nowShowIndex].imgUrl;
		_saveEvent.saveImg = _tex.GetRawTextureData ();
		_saveEvent.texFormat = _tex.format;
		_saveEvent.texWidth = _tex.width;
		_saveEvent.texHeight = _tex.height;

		string _saveKey = string.Format ("Ev{0}", ServerConnectMgr.Instance.EventPopupList [nowShowIndex].seq);

		AppUtilities.SaveBinaryFile (_saveEvent, _saveKey, true);
		Pan_imgLoading.SetActive (false);
	}

	//--------------------------------------------------------------
	#region Override 
	public override void SetActiveRootPan(bool isActive){
		// Activating starts the sequence scan instead of calling the base method; CheckEventPopup
		// and SetEventPopInfo activate the objects themselves.
		if (isActive) {
			CheckEventPopup ();
		} else {
			base.SetActiveRootPan (isActive);
		}
	}

	public override void SetActiveRootPan(bool _isActive, System.Object _param){
		if (_isActive) {
			isSinglePopup = true;

			// _param must be a boxed int index into EventPopupList, or the cast throws. An index
			// at or past Count closes the root pan instead.
			int _seq = (int)_param;

			if (_seq < ServerConnectMgr.Instance.EventPopupList.Count) {
				nowShowIndex = _seq;
				SetEventPopInfo ();
			} else {
				UiRootMgr.Instance.SetActiveRootPan ("Root_EventPopup", false, true);
			}
		} else {
			base.SetActiveRootPan (_isActive, _param);
		}
	}
	#endregion
}
