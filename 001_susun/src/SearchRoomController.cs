/*
 * Five-slot number keypad for finding a private room. A digit fills the first empty slot and
 * delete clears the last filled one. After each change, every slot shows either its digit or its
 * cursor object. Enter turns the slots into roomNumber and sends the search, and only the failure
 * callback brings the keypad back, with the error text.
 */
using UnityEngine;

public class SearchRoomController : RootPanUi
{

    [SerializeField] GameObject InputNumberSet;
    [SerializeField] UnityEngine.UI.Text[] inputNumberTextArray;
    [SerializeField] DG.Tweening.DOTweenAnimation[] inputCursorTextArray;

    [SerializeField] GameObject connectMsgSet;
    [SerializeField] UnityEngine.UI.Text connectMsgText;

    /// <summary>
    /// "_" marks an empty slot. The two UI arrays need at least as many entries as there are slots.
    /// </summary>
    string[] inputNumbers = new string[5] { "_", "_", "_", "_", "_" };
    int roomNumber;

    /// <summary>
    /// Unity calls OnEnable before Start on the first activation, so this flag skips that call and
    /// lets Start do the first reset. Every later enable resets the view.
    /// </summary>
    bool isStart = false;

    void Start() {
        isStart = true;
        InitView();
    }
    void OnEnable() {
        if (false == isStart)
            return;
        InitView();
    }

    void InitView() {
        connectMsgText.text = string.Empty;
        for (int i = 0; i < inputNumbers.Length; ++i) { inputNumbers[i] = "_"; }

        UpdateInputNumberText();
        OnEventInputBegan();

    }

    // EventTrigger Event
    public void OnEventInputBegan() {
        InputNumberSet.SetActive(true);
        connectMsgSet.SetActive(false);
    }

    public void OnEventNumber(string _number) {
        SoundPlayer.instance.PlayEFS("sound_common_button");

        for (int i = 0, iMax = inputNumbers.Length; i < iMax; ++i) {
            if (false == inputNumbers[i].Equals("_")) continue;
            inputNumbers[i] = _number;
            break;
        }
        UpdateInputNumberText();
    }

    public void OnEventDelete() {
        SoundPlayer.instance.PlayEFS("sound_common_button");

        for (int i = inputNumbers.Length - 1, iMin = 0; i >= iMin; --i) {
            if (true == inputNumbers[i].Equals("_")) continue;
            inputNumbers[i] = "_";
            break;
        }
        UpdateInputNumberText();
    }

    public void OnEventReset() {
        SoundPlayer.instance.PlayEFS("sound_common_button");

        for (int i = 0, iMax = inputNumbers.Length; i < iMax; ++i) { inputNumbers[i] = "_"; }

        UpdateInputNumberText();
    }

    void UpdateInputNumberText() {
        for (int i = 0, iMax = inputNumbers.Length; i < iMax; ++i) {
            if (true == inputNumbers[i].Equals("_")) {
                inputNumberTextArray[i].gameObject.SetActive(false);
                inputCursorTextArray[i].gameObject.SetActive(true);
                continue;
            }
            inputNumberTextArray[i].gameObject.SetActive(true);
            inputCursorTextArray[i].gameObject.SetActive(false);
            inputNumberTextArray[i].text = inputNumbers[i];
        }
    }
    /// <summary>
    /// A non-digit first slot gives -1. Otherwise the digits of the filled slots are joined in
    /// order and empty slots are skipped: 1,2,_,_,_ gives 12 and 0,0,7,_,_ gives 7.
    /// </summary>
    void ConvertInputTextToRoomNumber() {
        roomNumber = 0;
        int parseInt = 0;
        for (int i = 0, iMax = inputNumbers.Length; i < iMax; ++i) {
            if (0 == i) {
                if (false == int.TryParse(inputNumbers[i], out parseInt)) {
                    roomNumber = -1;
                    break;
                }
            }
            if (false == int.TryParse(inputNumbers[i], out parseInt)) continue;

            roomNumber = roomNumber * 10 + parseInt;
        }
    }

    // Btn Event : Enter
    public void OnEventEnter() {
        SoundPlayer.instance.PlayEFS("sound_common_button");

        ConvertInputTextToRoomNumber();

        InputNumberSet.SetActive(false);
        connectMsgSet.SetActive(true);

        // A result of zero or -1, such as an all-zero or empty entry, shows the localized error
        // and sends nothing.
        if (0 >= roomNumber) {
            connectMsgText.text = TableDataMgr.Instance.GetLocalizedTextFromKey("LC_012");
            return;
        }

        connectMsgText.text = "Connecting...";
        UiRootMgr.Instance.SetVisibleLoading(true);
        ServerConnectMgr.Instance.SendTrackingEvent("Room Search");
        ServerConnectMgr.Instance.SendKLPSearchRoomPrivate(roomNumber, ResponseSearchRoomFailed);
    }

    void ResponseSearchRoomFailed(bool _success, string _failedStr) {
        // On success nothing happens here. On failure, InitView clears the digits and the text and
        // hides the message set. The set is then shown again and the error text is written after
        // it.
        if (_success) return;
        InitView();
        connectMsgSet.SetActive(true);
        UiRootMgr.Instance.SetVisibleLoading(false);
        connectMsgText.text = _failedStr;
    }

    // Close
    public void OnEventClose() {
        SoundPlayer.instance.PlayEFS("sound_common_button");

        UiRootMgr.Instance.SetActiveRootPan("Root_SearchRoom", false);
    }

}
