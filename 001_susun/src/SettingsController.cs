/*
 * A settings panel that applies sound, room-invitation, language and frame-rate choices and
 * mirrors each one in paired on/off GameObjects. Most choices are stored in PlayerPrefs; BGM and
 * effect volumes go only to SoundPlayer. OnEnable re-reads every setting each time the panel is
 * shown, while Start fills the version label, login/logout buttons and member icon once. A
 * language change saves the choice, reloads the localization table, then re-applies keys on
 * LocalizeText components under Canvas. Logout confirms first and, on mobile, waits for Google
 * sign-out before restarting; ID copy writes to the clipboard, then reads it back after 0.1 s to
 * show a toast.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsController : RootPanUi {

    #region SoundControl

    [SerializeField]
    GameObject[] bgmIconGroup;
    [SerializeField]
    GameObject[] bgmToggleGroup;

    /// <summary>
    /// Write-only: the value goes straight to SoundPlayer and is not saved here. OnEnable later
    /// reads it back from SoundPlayer.volumeBGM.
    /// </summary>
    float BGMVolume {
        set {
            SoundPlayer.instance.volumeBGM = value;
        }
    }

    [SerializeField]
    GameObject[] efsIconGroup;
    [SerializeField]
    GameObject[] efsToggleGroup;

    float EFSVolume {
        set {
            SoundPlayer.instance.volumeEFS = value;
        }
    }

    /// <summary>
    /// Each group array needs at least two elements. Index 0 is shown when off and index 1 when on.
    /// This setter changes visuals only, not sound.
    /// </summary>
    bool BGMOnOff {
        set {
            bgmIconGroup[0].SetActive(!value);
            bgmIconGroup[1].SetActive(value);

            bgmToggleGroup[0].SetActive(!value);
            bgmToggleGroup[1].SetActive(value);
        }
    }

    bool EFSOnOff {
        set {
            efsIconGroup[0].SetActive(!value);
            efsIconGroup[1].SetActive(value);

            efsToggleGroup[0].SetActive(!value);
            efsToggleGroup[1].SetActive(value);
        }
    }

    public void OnEventBGMOn() {
        SoundPlayer.instance.PlayEFS("sound_common_button");
        BGMVolume = 1f;
        // The BGM is replayed only when it is not already playing, so pressing On while music runs
        // leaves the track alone.
        if (!SoundPlayer.instance.IsPlayingBGM()) {
            SoundPlayer.instance.ReplayBGM(true);
        }
        BGMOnOff = true;
    }

    public void OnEventBGMOff() {
        SoundPlayer.instance.PlayEFS("sound_common_button");
        // Volume is zeroed as well as stopped, so OnEnable's 0f < volumeBGM test shows the toggle
        // as off next time.
        BGMVolume = 0f;
        SoundPlayer.instance.StopBGM();
        BGMOnOff = false;
    }

    public void OnEventEFSOn() {
        SoundPlayer.instance.PlayEFS("sound_common_button");
        EFSVolume = 1f;
        EFSOnOff = true;
    }

    public void OnEventEFSOff() {
        SoundPlayer.instance.PlayEFS("sound_common_button");
        EFSVolume = 0f;
        EFSOnOff = false;
    }
    #endregion

    [SerializeField]
    GameObject[] blockRoomInvitationIconGroup;
    [SerializeField]
    GameObject[] blockRoomInvitationToggleGroup;

    bool BlockRoomInvitationOnOff {
        set {
            blockRoomInvitationIconGroup[0].SetActive(!value);
            blockRoomInvitationIconGroup[1].SetActive(value);

            blockRoomInvitationToggleGroup[0].SetActive(!value);
            blockRoomInvitationToggleGroup[1].SetActive(value);
        }
    }

    public void OnEventBlockRoomInvitationOn() {
        SoundPlayer.instance.PlayEFS("sound_common_button");
        // bool.ToString() stores "True" or "False". OnEnable reads this key with a "false" default
        // through AppUtilities.ConvertStringToBool.
        PlayerPrefs.SetString("RefuseRoomInvitationSetting", true.ToString());
        BlockRoomInvitationOnOff = true;
    }

    public void OnEventBlockRoomInvitationOff() {
        SoundPlayer.instance.PlayEFS("sound_common_button");
        PlayerPrefs.SetString("RefuseRoomInvitationSetting", false.ToString());
        BlockRoomInvitationOnOff = false;
    }

    /// <summary>
    /// The getter returns the raw pref. The setter accepts only "Indonesian" or "English"; any
    /// other value returns before saving, so nothing changes.
    /// </summary>
    string LanguageSetting {
        get {
            return PlayerPrefs.GetString("localizationClassification");
        }
        set {
            switch (value) {
                case "Indonesian": // index : 0
                    languageSelectionText.text = "Bahasa Indonesia";
                    break;
                case "English": // index : 1
                    languageSelectionText.text = "English";
                    break;
                default:
                    return;
            }

            PlayerPrefs.SetString("localizationClassification", value);
            // The table must be reloaded before the loop below, so that re-applying each
            // LocalizationKey picks up strings in the new language.
            TableDataMgr.Instance.LocalizationClassification = PlayerPrefs.GetString("localizationClassification");
            TableDataMgr.Instance.ReloadLocalizationData();
            // GetComponentsInChildren without arguments skips inactive objects, so only active
            // LocalizeText under the object named "Canvas" is refreshed here.
            GameObject objParent = GameObject.Find("Canvas");
            LocalizeText[] arrLoc = objParent.GetComponentsInChildren<LocalizeText>();
            int nLen = arrLoc.Length;
            for (int i = 0; i < nLen; i++) {
                arrLoc[i].SetLocalizationKey(arrLoc[i].LocalizationKey);
            }
        }
    }

    [SerializeField]
    Text languageSelectionText;

    public void OnEventLanguage() {
        // In "live" config mode, only super-pass users get past this line. Others return at once,
        // without even the button sound.
        if(ServerConnectMgr.Instance.ConfigData.mode.Equals("live") && !ServerConnectMgr.Instance.isSuperPassUser) return;

        SoundPlayer.instance.PlayEFS("sound_common_button");
        // Flips between the two languages. If the stored value is neither, for example empty, no
        // case matches and nothing happens.
        switch (LanguageSetting) {
            case "Indonesian":
                LanguageSetting = "English"; // index : 1
                break;
            case "English":
                LanguageSetting = "Indonesian"; // index : 0
                break;
        }
    }

    [SerializeField]
    GameObject[] graphicQualityIconGroup;
    [SerializeField]
    GameObject[] graphicQualityButtonGroup;
    /// <summary>
    /// Sets Application.targetFrameRate, saves the value, then shows one icon/button pair. Values
    /// above 30 pick index 1, so 40 and 50 both show index 1, while 30 shows index 0. The loop runs
    /// over the button group's length, so the icon group needs at least as many elements.
    /// </summary>
    int ApplicationFrameRate {
        set {
            Application.targetFrameRate = value; ;
            PlayerPrefs.SetInt("FrameRateSetting", value);
            int nLen = graphicQualityButtonGroup.Length;
            for (var i = 0; i < nLen; ++i) {
                graphicQualityIconGroup[i].SetActive(false);
                graphicQualityButtonGroup[i].SetActive(false);
            }
            if(value > 30)
            {
                graphicQualityIconGroup[1].SetActive(true);
                graphicQualityButtonGroup[1].SetActive(true);
            }
            else
            {
                graphicQualityIconGroup[0].SetActive(true);
                graphicQualityButtonGroup[0].SetActive(true);
            }
        }
    }
    // Delegate Event
    public void OnEventGraphicQualityLow() {
        SoundPlayer.instance.PlayEFS("sound_common_button");
        ApplicationFrameRate = 30;
    }

    public void OnEventGraphicQualityMiddle() {
        SoundPlayer.instance.PlayEFS("sound_common_button");
        ApplicationFrameRate = 40;
    }

    public void OnEventGraphicQualityHigh() {
        SoundPlayer.instance.PlayEFS("sound_common_button");
        ApplicationFrameRate = 50;
    }

    [SerializeField]
    Text lbl_appVer;
    [SerializeField]
    Text lbl_uId;
    [SerializeField]
    Button btn_logout;
    [SerializeField]
    Button btn_Login;
    [SerializeField]
    Sprite[] sprite_AuthMember;
    [SerializeField]
    Image img_MemberIcon;

    /// <summary>
    /// Guests see the login button, and members see the logout button. A memberType at or beyond
    /// the sprite count falls back to sprite 0; for example, type 5 with 3 sprites shows sprite 0.
    /// </summary>
    void Start()
    {
        lbl_appVer.text = string.Format("Ver {0}", ServerConnectMgr.Instance.AppVer);
        if (ServerConnectMgr.Instance.UserGameInfo.memberGuest) {
            btn_logout.gameObject.SetActive(false);
            btn_Login.gameObject.SetActive(true);
        } else {
            btn_logout.gameObject.SetActive(true);
            btn_Login.gameObject.SetActive(false);
        }
        int nMemberType = ServerConnectMgr.Instance.UserGameInfo.memberType;
        if (nMemberType >= sprite_AuthMember.Length) {
            nMemberType = 0;
        }
        img_MemberIcon.sprite = sprite_AuthMember[nMemberType];
    }

    void OnEnable()
    {
        // Any volume above 0 counts as on, so a volume of 0.3 would show the on state.
        BGMOnOff = 0f < SoundPlayer.instance.volumeBGM;
        EFSOnOff = 0f < SoundPlayer.instance.volumeEFS;

        // Block Room Invitation
        string strBlockRoomInvitationSetting = PlayerPrefs.GetString("RefuseRoomInvitationSetting", "false");
        BlockRoomInvitationOnOff = AppUtilities.ConvertStringToBool(strBlockRoomInvitationSetting);

        // Set Language
        string localization = PlayerPrefs.GetString("localizationClassification");
        switch (localization) {
            case "Indonesian":
                languageSelectionText.text = "Bahasa Indonesia";
                break;
            case "English":
                languageSelectionText.text = "English";
                break;
        }

        // Frame Rate Setting
        ApplicationFrameRate = PlayerPrefs.GetInt("FrameRateSetting", 50);
        
        lbl_uId.text = ServerConnectMgr.Instance.UserGameInfo.uid;
    }

    public void OnEventClose() {
        SoundPlayer.instance.PlayEFS("sound_common_button");
        UiRootMgr.Instance.SetActiveRootPan("Root_Settings_New", false);
    }

    public void OnEvenTutorial()
    {
        SoundPlayer.instance.PlayEFS("sound_common_button");
        UiRootMgr.Instance.SetActiveRootPan("Root_Settings_New", false);
        // The settings panel is closed before the guide opens, so only one of the two root panels
        // is active.
        UiRootMgr.Instance.SetActiveRootPan("Root_Guide", true);
    }

    public void OnEventServiceCenter() {
        SoundPlayer.instance.PlayEFS("sound_common_button");
        UiRootMgr.Instance.Dialog.ShowCS();

    }

    public void OnEventLogInOut()
    {
        // Only BBM or Google members get the logout confirm dialog; everyone else is shown the
        // login dialog.
        if (ServerConnectMgr.Instance.UserGameInfo.memberBBM 
            || ServerConnectMgr.Instance.UserGameInfo.memberGoogle)
        {
            UiRootMgr.Instance.Dialog.ShowConfirm(
                TableDataMgr.Instance.GetLocalizedTextFromKey("LE_012"),                //Log Outs?
                  (result) => {
                      if (result) {
                          // On Android and iOS, a loading overlay stays up until
                          // GoogleLogOutResult runs. Other platforms restart right away without
                          // signing out.
                          if (Application.platform == RuntimePlatform.Android
                              || Application.platform == RuntimePlatform.IPhonePlayer) {
                              UiRootMgr.Instance.SetVisibleLoading(true);
                              NativoMgr.Instance.GoogleSignOut(GoogleLogOutResult);
                          } else {
                              UiRootMgr.Instance.RestartGame();
                          }
                      }
                  },
                      "OK",
                      "Cancel",
                      false);

        } else {
            UiRootMgr.Instance.Dialog.ShowGotoLogin(null);
        }
    }

    /// <summary>
    /// A failed sign-out hides the loading overlay so the user can try again. The restart happens
    /// only after a sign-out succeeds.
    /// </summary>
    void GoogleLogOutResult(bool _result) {
        if (_result) {
            // The "AuthMeberType" key is removed before the restart, so the restarted game finds
            // no saved value under that key.
            PlayerPrefs.DeleteKey("AuthMeberType");
            UiRootMgr.Instance.RestartGame();
        } else {
            UiRootMgr.Instance.SetVisibleLoading(false);
        }
    }

    public void OnEventIDCopy()
    {
        NativoMgr.Instance.CopyTextToClipboard(lbl_uId.text);

        // Invoke looks up CheckCopyToID by its string name, so renaming that method breaks this
        // call without a compile error.
        Invoke("CheckCopyToID", 0.1f);
    }

    void CheckCopyToID() {
        NativoMgr.Instance.PasteTextFromClipboard(CheckPasteResult);
    }

    /// <summary>
    /// The pasted text is not checked; the toast appears whenever the paste callback fires.
    /// </summary>
    void CheckPasteResult(string _getStr) {
        UiRootMgr.Instance.ToastTooltip.ShowToast(
                                        TableDataMgr.Instance.GetLocalizedTextFromKey("LE_011"),        // Copied to Clipboard.
                                        1f, true);
    }
}
