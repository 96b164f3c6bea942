/*
 * Keeps one canvas-level UI manager reachable through a static instance: on start it pulls the
 * shared panels (loading, scene loading, toast, dialog, notice) and, in the lobby scene, the lobby
 * background, menu and example panels from the UI pool, parents them under its own transform and
 * records them by name. Two dictionaries hold every loaded object and, separately, those carrying
 * a RootPanUi. SetActiveRootPan loads missing panels on demand and toggles them, and in the lobby
 * it swaps the background, lobby and menu roots and chains to the next popup. After each insertion
 * the overlay panels are pushed back to the end of the sibling list so they draw above the rest. A
 * once-a-second repeating call follows the hot-time window against server time, while Update turns
 * the Escape key into closing the current dialog or panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// 즉시 생성 및 풀링되어 관리되는 UI 대상들
/// 함부로 SetActive True 하기 위험한 UI
/// </summary>
public class UiRootMgr : MonoBehaviour 
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so Instance is null before this component wakes and
    /// after it is destroyed; a second instance would overwrite the first.
    /// </summary>
    private static UiRootMgr _instance = null;
    public static UiRootMgr Instance { get { return _instance; } }

    ////////////////////////////////////////////
    /// Scene
    /// 
    // 이벤틍 팝업과 같이 각각의 씬에서 켜지고 꺼지는 고유 UI
    // 즉, 씬이 변하면서 지워지는 Canvas UI들 
    // 각 씬의 MultiUiMgr 또는 UiMgr에서 관리 됨
    Dictionary<string, GameObject> SceneRootObjDic = new Dictionary<string, GameObject>();
    /// <summary>
    /// Holds only those SceneRootObjDic entries whose object has a RootPanUi component, under the
    /// same name; SetActiveRootObject checks this dictionary first so panels go through
    /// SetActiveRootPan.
    /// </summary>
    Dictionary<string, RootPanUi> SceneRootPanUiDic = new Dictionary<string, RootPanUi>();

    /// <summary>
    /// 지금 현재 보이고 있는 씬 
    /// 한꺼풀씩 덥혀있으니 한번에 하나만 FullView 여야만 된다.
    /// </summary>
    public AppDefines.SceneType NowScene
    {
        get
        {
            // Derived from the active scene name on every read rather than cached: "SusunGame"
            // maps to MultiGameRoom, and any unlisted name, including the title scene, falls back
            // to Title.
            var _sceneName = SceneManager.GetActiveScene().name;
            
            switch (_sceneName)
            {
                case "NewOutGame":
                    return AppDefines.SceneType.Lobby;
                case "SusunGame":
                    return AppDefines.SceneType.MultiGameRoom;
                default:
                    return AppDefines.SceneType.Title;
            }
        }
    }


    /// <summary>
    /// Toast/Dialog/
    /// </summary>
    public RectTransform CanvasRectTrans;

    // 팝업 화면
    [SerializeField] GameObject LoadingObj;
    /// <summary>
    /// These serialized references are replaced in Start when LoadPanObj loads the pooled panel of
    /// the matching name.
    /// </summary>
    [SerializeField] GameObject LoadSceneObj;
    public ToastController ToastTooltip;
    public DialogController Dialog;
    public NoticeController Notice;
    public GetEffController GetEff;
    public InGameInviteMgr IngameInvite;

    /// <summary>
    /// Only blocks the Escape-key exit dialog in the Title scene; the lobby exit is unaffected.
    /// </summary>
    public bool isTitleExitLocked = false;

    //////////////////////////////////////////////////// 

    void Awake()
    {
        _instance = this;

        // 캔버스 RectTransform
        CanvasRectTrans = (RectTransform)transform;

        // 로그모니터 셋팅
        GOSLog.InitLogConsol();
    }

    // Debug----
    [SerializeField] GameObject Pan_Debug;

    [SerializeField] GameObject Scroll_Log;
    public void AddDebugLog(string _addLog)
    {
        // Once the log text reaches 3000 characters it is rebuilt from the new entry followed by
        // GOSLog's error log string, dropping the older text; otherwise the new entry is
        // prepended, so the newest line is on top.
        if (lbl_log.text.Length >= 3000)
            lbl_log.text = string.Format("{1}\n{0}", GOSLog.GetErrLogString(), _addLog);
        else
            lbl_log.text = string.Format("{1}\n{0}", lbl_log.text, _addLog);
    }

    public void BtnLogViewClicked()
    {
        Scroll_Log.SetActive(!Scroll_Log.activeSelf);
    }

    void OnDestroy()
    {
        // Stops the UpdateSecond repeating invoke started in Start before the log file is saved
        // and the static instance released.
        CancelInvoke();

        GOSLog.SaveLogFile();

        _instance = null;
    }
    [SerializeField] Text lbl_autoBuildDate;
    [SerializeField] Text lbl_fps;
    [SerializeField] Text lbl_log;

    [SerializeField] bool needInitDebugStart = false;
    /// <summary>
    /// Used when needInitDebugStart is set; it turns the console off and hides the debug panel and
    /// both labels whatever the server mode, unlike SetAppModeChange.
    /// </summary>
    public void InitDebugView()
    {
        // 최초로 빌드되었을 때의 서버 모드가 반영되어 Debug view를 비활성화 시킨 이유
        GOSLog.EnableLogConsol = false;
        Pan_Debug.SetActive(false);

        if (lbl_autoBuildDate != null) lbl_autoBuildDate.gameObject.SetActive(false);
        if (lbl_fps != null) lbl_fps.gameObject.SetActive(false);
    }

    public void SetAppModeChange()
    {
        // In live mode only super-pass users keep the log console; everyone else gets it disabled
        // and the debug view hidden. In any other mode the console is enabled and visibility
        // follows activeDebugView.
        if (ServerConnectMgr.Instance.ConfigData.mode.Equals("live") == true)
        {
            if (ServerConnectMgr.Instance.isSuperPassUser == false)
            {
                GOSLog.EnableLogConsol = false;
                SetVisibleDebug(false);
                return;
            }
        }

        GOSLog.EnableLogConsol = true;
        SetVisibleDebug(ServerConnectMgr.Instance.activeDebugView);
    }

    void SetVisibleDebug(bool _isActive)
    {
        if (_isActive)
        {
            // Moved to the end of the sibling list before showing, so the debug panel draws above
            // the other canvas children.
            Pan_Debug.transform.SetAsLastSibling();
            Pan_Debug.SetActive(true);

            if (lbl_autoBuildDate != null)
            {
                lbl_autoBuildDate.gameObject.SetActive(true);
                // Reads the build-time text asset from Resources each time the debug view is
                // shown, and the label shows its raw text.
                var textpath = Resources.Load("AutoBuild/autobuildtime") as TextAsset;
                lbl_autoBuildDate.text = textpath.text;
            }

            if (lbl_fps != null) lbl_fps.gameObject.SetActive(true);
        }
        else
        {
            Pan_Debug.SetActive(false);

            if (lbl_autoBuildDate != null) lbl_autoBuildDate.gameObject.SetActive(false);
            if (lbl_fps != null) lbl_fps.gameObject.SetActive(false);
        }
    }

    // Use this for initialization
    void Start()
    {
        // These five shared panels load in every scene with reservePool left true, so they are
        // registered for return to the pool on scene change; LoadPanObj also rebinds the matching
        // controller fields.
        LoadPanObj("Pan_LoadScene");
        LoadPanObj("Pan_Loading");
        LoadPanObj("Pan_Toast");
        LoadPanObj("Pan_Dialog");
        LoadPanObj("Pan_Notice");

        switch (NowScene)
        {
            case AppDefines.SceneType.Lobby:
                SoundPlayer.instance.PlayBGM();
                // Lobby-only panels skip the pool reservation, and Root_Menu is put first in the
                // sibling order so it draws beneath the others. SetActiveRootPan and
                // SetInteractionDeActivate index Pan_BgOutGame and Root_Menu directly, so these
                // must exist before any lobby panel is toggled.
                LoadPanObj("Pan_BgOutGame", false);
                LoadPanObj("Root_Menu", false, true);
                LoadPanObj("Pan_ExHorizontal", false);
                LoadPanObj("Pan_ExVertical", false);
                break;
        }

        // 로딩 화면이 가장 상위에 있도록 설정
        LoadingObj.transform.SetAsLastSibling();
        // Order matters: each SetAsLastSibling call moves that panel to the top, so from bottom to
        // top the result is loading, scene loading, toast, notice, dialog, leaving the dialog
        // above the other panels loaded here.
        LoadSceneObj.transform.SetAsLastSibling();
        ToastTooltip.transform.SetAsLastSibling();
        Notice.transform.SetAsLastSibling();
        Dialog.transform.SetAsLastSibling();

        // Debug visibility is settled before isStart flips; the hot-time check then starts after
        // one second and repeats every second.
        if (needInitDebugStart)
        {
            InitDebugView();
        }
        else
        {
            SetAppModeChange();
        }

        // CanvasCompareSize returns Vector2.one until this flag is set.
        isStart = true;
        InvokeRepeating("UpdateSecond", 1f, 1f);
        
        // Scene entry is reported to the server manager only after the shared panels are loaded
        // and ordered.
        ServerConnectMgr.Instance.IntoScene();
    }

    public void LoadLobbyObj()
    {
        // Root_Lobby is indexed directly by the lobby branches of SetActiveRootPan and
        // SetInteractionDeActivate, so this must run before those in the lobby; the invite panel
        // is slotted between notice and dialog in the top ordering.
        LoadPanObj("Root_Lobby", false, true);
        LoadPanObj("Pan_InGameInvite");
        LoadPanObj("Pan_GetEff");

        // 로딩 화면이 가장 상위에 있도록 설정
        LoadingObj.transform.SetAsLastSibling();
        LoadSceneObj.transform.SetAsLastSibling();
        ToastTooltip.transform.SetAsLastSibling();
        Notice.transform.SetAsLastSibling();
        IngameInvite.transform.SetAsLastSibling();
        Dialog.transform.SetAsLastSibling();
    }

    public void LoadPanObj(string _objName, bool reservePool = true, bool isFirstSibling = false)
    {
        // The pooled object is parented with worldPositionStays false, so it takes its layout from
        // the canvas.
        var _obj = UiPoolMgr.Instance.GetLoadGameObject(_objName);
        _obj.transform.SetParent(transform, false);
        if (isFirstSibling == true) _obj.transform.SetAsFirstSibling();
        else _obj.transform.SetAsLastSibling();

        // Dictionary.Add throws ArgumentException on a duplicate name, so loading the same name
        // twice fails here.
        SceneRootObjDic.Add(_objName, _obj);

        if (reservePool)
            UiPoolMgr.Instance.ReserveChangeScenePoolAdd(_obj);

        // Known shared panel names rebind their field; any other object is registered as a root
        // pan only if it has a RootPanUi, which then gets its scene-start data refresh.
        if (_objName.Equals("Pan_LoadScene")) LoadSceneObj = _obj;
        else if (_objName.Equals("Pan_Loading")) LoadingObj = _obj;
        else if (_objName.Equals("Pan_Toast")) ToastTooltip = _obj.GetComponent<ToastController>();
        else if (_objName.Equals("Pan_Dialog")) Dialog = _obj.GetComponent<DialogController>();
        else if (_objName.Equals("Pan_Notice")) Notice = _obj.GetComponent<NoticeController>();
        else if (_objName.Equals("Pan_GetEff")) GetEff = _obj.GetComponent<GetEffController>();
        else if (_objName.Equals("Pan_InGameInvite")) IngameInvite = _obj.GetComponent<InGameInviteMgr>();
        else
        {
            // 로드한 쪽이 RootPanUi류의 UiObject이면 추가 아니면 무시
            var _panUi = _obj.GetComponent<RootPanUi>();
            if (_panUi != null)
            {
                SceneRootPanUiDic.Add(_objName, _panUi);
                _panUi.SceneStartUpdateApiData();
            }
        }
    }

    /// <summary>
    /// Registers a panel loaded outside LoadPanObj under its GameObject name; as in LoadPanObj, a
    /// duplicate name throws on Add.
    /// </summary>
    public void InsertRootPan(GameObject _obj)
    {
        // 앞쪽에 붙여서 나타나도록 설정
        _obj.transform.SetAsLastSibling();

        SceneRootObjDic.Add(_obj.name, _obj);

        var _panUi = _obj.GetComponent<RootPanUi>();
        if (_panUi != null)
            SceneRootPanUiDic.Add(_obj.name, _panUi);

        // After the new panel is placed on top, the effect panel and then the overlays are moved
        // above it in a fixed order, ending with the dialog and finally the debug panel as the
        // topmost child.
        if (GetEff != null)
            GetEff.transform.SetAsLastSibling();

        // 로딩 화면이 가장 상위에 있도록 설정
        LoadingObj.transform.SetAsLastSibling();
        LoadSceneObj.transform.SetAsLastSibling();
        ToastTooltip.transform.SetAsLastSibling();
        Notice.transform.SetAsLastSibling();
        if (IngameInvite != null) IngameInvite.transform.SetAsLastSibling();

        Dialog.transform.SetAsLastSibling();
        Pan_Debug.transform.SetAsLastSibling();
    }

    [HideInInspector]
    public AppStructs.HotTimeData decisionData = null;
    /// <summary>
    /// Runs once per second from InvokeRepeating. While no window is chosen, it takes the first
    /// table entry whose start is strictly before and end strictly after server time. Once chosen,
    /// it shows the start notice once and raises isHottime; when the window has passed it shows the
    /// end notice, lowers the flag and clears the choice so a later entry can be picked.
    /// </summary>
    private void UpdateSecond()
    {
        DateTime dt = ServerConnectMgr.Instance.NowServerTime;
        // HotTime의 결정하지 않았으면
        if (decisionData == null)
        {
            // Both comparisons are strict: for an entry from 12:00 to 13:00, a tick at exactly
            // 12:00:00 or 13:00:00 does not select it.
            int i = 0, length = TableDataMgr.Instance.TableData_HottimeInformation.Count;
            for(;i<length; ++i)
            {
                var item = TableDataMgr.Instance.TableData_HottimeInformation[i];

                if (DateTime.Compare(dt, item.startDate) > 0 &&
                    DateTime.Compare(item.EndDate, dt) > 0
                    )
                {
                    decisionData = item;
                    break;
                }
            }
        }
        else
        {
            if (DateTime.Compare(dt, decisionData.startDate) > 0 &&
                DateTime.Compare(decisionData.EndDate, dt) > 0
                )
            {
                if (ServerConnectMgr.Instance.isHottime == false)
                {
                    // Selection and the in-window check sit in different branches, so the start
                    // notice appears one tick after the entry is chosen.
                    Instance.Notice.ShowNotice(TableDataMgr.Instance.GetLocalizedTextFromKey("LC_033"), 10);
                    ServerConnectMgr.Instance.isHottime = true;
                }
                // 아직 HotTime 시간이다.
            }
            else
            {
                if (ServerConnectMgr.Instance.isHottime)
                {
                    Instance.Notice.ShowNotice(TableDataMgr.Instance.GetLocalizedTextFromKey("LC_034"), 10);
                    ServerConnectMgr.Instance.isHottime = false;
                    ClearHottimeDesicionData();
                }
            }
        }
    }

    /// <summary>
    /// 듀얼 인터넷으로 넘길 때 호출되는 함수.
    /// </summary>
    public void ClearHottimeDesicionData()
    {
        decisionData = null;
    }

    public RootPanUi NowActiveRootPan;
    bool isStart = false;
    private bool isNonePopup = true;

    Vector2 _CanvasCompareSize = Vector2.zero;
    /// <summary>
    /// Lazily cached difference between the canvas size and 800 by 480; a 1280 by 720 canvas gives
    /// 480 by 240. The cache is recomputed while it still equals zero, so an 800 by 480 canvas is
    /// recalculated on every read.
    /// </summary>
    public Vector2 CanvasCompareSize
    {
        get
        {
            if (isStart == false) return Vector2.one;

            if (_CanvasCompareSize.Equals(Vector2.zero))
                _CanvasCompareSize = new Vector2(CanvasRectTrans.sizeDelta.x - 800f, CanvasRectTrans.sizeDelta.y - 480f);

            return _CanvasCompareSize;
        }
    }
    //----
    bool isExitDaialog = false;
    // Update is called once per frame
    void Update()
    {
        // Only an Escape press this frame is handled, and while an Alert dialog is showing the key
        // does nothing.
        if (Input.GetKeyDown(KeyCode.Escape) == false) return;

        if (Dialog.NowState != DialogController.DialogState.Alert)
        {
            if (Dialog.NowState == DialogController.DialogState.WebView)
            {
                Dialog.CloseWebView();
                return;
            }

            // 설정된 Confirm 이 있으면 띄우지 않고, Confirm 실행
            if (Dialog.NowState == DialogController.DialogState.Confirm)
            {
                // A Confirm dialog is answered with false unless LockConfirmCancel is set, in
                // which case Escape is ignored.
                if (Dialog.LockConfirmCancel == false) Dialog.OnConfirmBtnClick(false);
            }
            else if (Dialog.NowState == DialogController.DialogState.Exit)
            {
                Dialog.ExitBtnClicked(false);
            }
            else if (Dialog.NowState == DialogController.DialogState.Login)
            {
                if (NowScene == AppDefines.SceneType.Lobby) Dialog.AllDialogClose();
                else Dialog.ShowExit();
            }
            else if (Dialog.NowState == DialogController.DialogState.StoreLogin || Dialog.NowState == DialogController.DialogState.ChannelEnter)
            {
                Dialog.OnConfirmBtnClick(false);
                return;
            }
            else if (Dialog.NowState == DialogController.DialogState.None)
            {
                // With no dialog open, Escape is ignored while either loading screen is visible
                // and at all times in the game room scene.
                if (LoadSceneObj.activeSelf || LoadingObj.activeSelf || NowScene == AppDefines.SceneType.MultiGameRoom)
                    return;

                // 띄워진 창 끄기
                if (isNonePopup == true)
                {
                    // Canvas에서 설정한 Depth 순서 최하단에 위치해야 함.
                    // 별다른 팝업이 없는 상태.
                    if (NowScene == AppDefines.SceneType.Lobby || NowScene == AppDefines.SceneType.Title && isTitleExitLocked == false)
                    {
                        // && binds tighter than ||, so the exit dialog opens in the lobby whenever
                        // no popup is open, and in the title scene only when isTitleExitLocked is
                        // false.
                        Dialog.ShowExit();
                    }
                }
                else if (NowScene == AppDefines.SceneType.Lobby && NowActiveRootPan.LockReomteClose == false)
                {
                    // With a panel open in the lobby, Escape is skipped if that panel sets
                    // LockReomteClose; the four listed panels get CustomUpdateApiData instead of
                    // closing, and any other panel is closed through SetActiveRootPan.
                    var _curGameObj = NowActiveRootPan.gameObject;

                    if (_curGameObj.activeSelf == true)
                    {
                        var _panWork = NowActiveRootPan.name;

                        // 현재 이벤토 팝업이거나.. 
                        if (_panWork.Equals("Root_EventPopup") || _panWork.Equals("Pan_King_Mission") || _panWork.Equals("Root_Post") || _panWork.Equals("Root_Friends_New"))
                        {
                            NowActiveRootPan.CustomUpdateApiData();
                        }
                        else
                        {
                            SetActiveRootPan(NowActiveRootPan.name, false);
                        }
                    }
                }
            }
            else
            {
                Dialog.AllDialogClose();
            }
        }
    }

    // 인게임 입장 시 Exit 관련 작업을 할 함수.
    public void CheckInGameStart()
    {
        if(isExitDaialog)
        {
            Dialog.OnConfirmBtnClick(false);
        }
    }

    #region 씬 로딩 보정
    public void SetVisibleLoading(bool isActive)
    {
        if (LoadingObj != null) LoadingObj.SetActive(isActive);
    }

    public void SetVisibleSceneLoading(bool isActive)
    {
        if (LoadSceneObj != null) LoadSceneObj.SetActive(isActive);
    }
    #endregion

    /// <summary>
    /// 씬 변경 전 사용할 함수
    /// 이 함수를 통해 변경된 씬은 UiPoolMgr에 의해 현재 씬의 씬 로컬 UI 모두 삭제됨
    /// </summary>
    /// <param name="_sceneType"></param>
    public void LoadScene(AppDefines.SceneType _sceneType)
    {
        // OutScene runs before the scene name is resolved, so it is called even when the requested
        // type has no name and the load stops with an error log.
        ServerConnectMgr.Instance.OutScene();

        string _loadSceneName = string.Empty;

        switch (_sceneType)
        {
            case AppDefines.SceneType.Title: _loadSceneName = "TitleScene"; break;
            case AppDefines.SceneType.Lobby: 
                _loadSceneName = "NewOutGame"; 
                break;
            case AppDefines.SceneType.MultiGameRoom:
                // Only the game-room transition shows the scene loading overlay here.
                SetVisibleSceneLoading(true);
                _loadSceneName = "SusunGame"; 
                break;
        }

        SoundPlayer.instance.StopBGM();

        if (string.IsNullOrEmpty(_loadSceneName) == false)
        {
            // 씬로컬 화면들 풀링으로 전환
            UiPoolMgr.Instance.SceneChangeAutoPoolAdd();
            
            // Scene-local UI is handed to the pool before SceneManager.LoadScene so it is
            // converted before the current scene unloads.
            GOSLog.QAtoFileLog(string.Format("LoadScene : {0} Begin", _sceneType.ToString()));
            SceneManager.LoadScene(_loadSceneName);
        }
        else
        {
            GOSLog.LogError("LoadScene Err : SceneName is null");
        }
    }

    public void SetActiveRootObject(string _objName, bool _isActive)
    {
        // RootPanUi entries take priority and go through SetActiveRootPan with its lobby side
        // effects; plain objects are toggled directly; unknown names only log a warning and,
        // unlike SetActiveRootPan, are never loaded.
        if(SceneRootPanUiDic.ContainsKey(_objName))
        {
            SetActiveRootPan(_objName, _isActive);
        }
        else if (SceneRootObjDic.ContainsKey(_objName))
        {
            SceneRootObjDic[_objName].SetActive(_isActive);
        }
        else
        {
            GOSLog.LogWarning(string.Format("SetActiveRootObject Warning : {0} Object Not Exist", _objName));
        }
    }

    public void DeActiveRootPanNextFrame(string _objName)
    {
        StartCoroutine(DeActiveRootPanNextFrameRoutine(_objName));
    }

    IEnumerator DeActiveRootPanNextFrameRoutine(string _objName)
    {
        // Waits one frame, so the close happens after the rest of the current frame's work.
        yield return null;

        SetActiveRootPan(_objName, false);
    }

    public void SetActiveRootPan(string _objName, bool isActive, object _param = null)
    {
        StopCoroutine("SetInteractionDeActivate");

        // In the lobby, closing any panel first hides the background, shows the lobby root and
        // either shows Root_Menu or, if it is already visible, refreshes it; all three names must
        // already be registered.
        if (NowScene == AppDefines.SceneType.Lobby)
        {
            // 로비에서의 특수한 경우
            // BG UI를 Lobby 쪽으로 옮겨 주어야 한다.
            if (isActive == false)
            {
                SceneRootObjDic["Pan_BgOutGame"].SetActive(false);
                SceneRootObjDic["Root_Lobby"].SetActive(true);

                if (SceneRootObjDic["Root_Menu"].activeSelf == false) SceneRootObjDic["Root_Menu"].SetActive(true);
                else SceneRootPanUiDic["Root_Menu"].UpdateUiInfomation();
            }
        }

        // 동적으로 로드하지 않아야 할 Pan에 대해 에러
        if (SceneRootPanUiDic.ContainsKey(_objName) == false)
        {
            // 동적으로 로드 해야 하는 Pan 류에 대해 불러옴
            var _newLoad = UiPoolMgr.Instance.GetLoadGameObject(_objName);
            // Names not yet registered as RootPanUi are fetched from the pool and inserted; a null
            // result stops with a warning, after the lobby restore above has already run.
            if (_newLoad != null)
            {
                _newLoad.transform.SetParent(transform, false);
                InsertRootPan(_newLoad);
            }
            else
            {
                GOSLog.LogWarning(string.Format("SetActiveRootPan Warning : {0} RootPanUi Not Exist", _objName));
                return;
            }
        }

        var _lockRemoteDisableRootPan = false;
        if (SceneRootPanUiDic.ContainsKey(_objName))
        {
            // The optional parameter is passed on only when non-null; when Root_EventPopup closes,
            // it is also read as a bool that suppresses the follow-up popup chain.
            if (_param != null) SceneRootPanUiDic[_objName].SetActiveRootPan(isActive, _param);
            else SceneRootPanUiDic[_objName].SetActiveRootPan(isActive);

            if (isActive) NowActiveRootPan = SceneRootPanUiDic[_objName];
            else
            {
                NowActiveRootPan = null;

                if (_objName.Equals("Root_EventPopup") && _param != null) _lockRemoteDisableRootPan = (bool)_param;
            }

        }
        else SceneRootObjDic[_objName].SetActive(isActive);

        // Lobby activations start a coroutine that waits for the panel to become active, then sets
        // the background and hides the lobby and menu roots.
        if (NowScene == AppDefines.SceneType.Lobby && isActive == true)
        {
            // UI 바깥쪽 터치 방지
            StartCoroutine(SetInteractionDeActivate(_objName));
        }

        // isNonePopup reflects only the most recent open or close, not a count of open panels; the
        // Escape handler reads it.
        if (isActive) isNonePopup = false;
        else
        {
            isNonePopup = true;
            if (_lockRemoteDisableRootPan == false) // 이벤토팝 일경우 로비 초이스 화면으로 넘어가기
            {
                // Closing a lobby panel may open the next one at once, so a close can recurse into
                // SetActiveRootPan through DisableRootPanToNext.
                if (NowScene == AppDefines.SceneType.Lobby) DisableRootPanToNext(_objName);
            }
        }
    }

    /// <summary>
    /// Polls every frame until the entry is non-null and active. The event popup, time bonus and
    /// king mission only hide the background; the listed full-screen panels hide it and any other
    /// panel shows it, and in both of those cases the lobby and menu roots are hidden.
    /// </summary>
    IEnumerator SetInteractionDeActivate(string _objName)
    {
        var _rootObj = SceneRootObjDic[_objName];

        while (_rootObj == null || _rootObj.activeSelf == false)
        {
            if (_rootObj == null)
                _rootObj = SceneRootObjDic[_objName];

            yield return null;
        }

        if (_objName.Equals("Root_EventPopup") || 
            _objName.Equals("Root_TimeBonus") || 
            _objName.Equals("Pan_King_Mission"))
        {
            SceneRootObjDic["Pan_BgOutGame"].SetActive(false);
        }    
        else
        {
            if (_objName.Equals("Root_Shop_New") || 
                _objName.Equals("Root_Guide") || 
                _objName.Equals("Root_LuckyBonus") || 
                _objName.Equals("Root_Profile_New") || 
                _objName.Equals("Root_Ranking") || 
                _objName.Equals("Root_Friends_New")||
                _objName.Equals("Root_Settings_New"))
            {
                SceneRootObjDic["Pan_BgOutGame"].SetActive(false);
            }
            else
            {
                SceneRootObjDic["Pan_BgOutGame"].SetActive(true);
            }

            SceneRootObjDic["Root_Lobby"].SetActive(false);
            SceneRootObjDic["Root_Menu"].SetActive(false);
        }
    }

    // 로비에서만 사용한다.
    private void DisableRootPanToNext(string _objName)
    {
        // Acts only after returning from Title or the game room. After Title: closing the
        // attendance bonus opens the event popup while events remain; closing the event popup, or
        // the attendance bonus with no events, tries review, ranking result, king mission and
        // guide confirm in that priority; closing the ranking result skips the ranking step;
        // closing anything else only checks the king mission.
        if (ServerConnectMgr.Instance.LastScene == AppDefines.SceneType.Title)
        {
            if (_objName.Equals("Root_AttendanceBonus"))
            {
                // 출석 보상을 껐는데 이벤토가 남아 있다?
                if (ServerConnectMgr.Instance.EventPopupList.Count > 0)
                {
                    SetActiveRootPan("Root_EventPopup", true);
                    return;
                }
            }

            // 다음 창을 띄워 주어야 한다.
            if (_objName.Equals("Root_EventPopup") ||
               (_objName.Equals("Root_AttendanceBonus") && ServerConnectMgr.Instance.EventPopupList.Count == 0))
            {
                // 출석 보상을 껐는데 이벤토도 없다?

                if (ServerConnectMgr.Instance.attendanceBounsData.attendCount == 3)
                {
                    // The review dialog takes precedence over every later step and returns; a
                    // ReviewCnt of 0, the default when the key is absent, means it is shown.
                    if(PlayerPrefs.GetInt("ReviewCnt", 0) == 0)
                    {
                        Dialog.ShowReview();
                        return;
                    }
                }

                if (ServerConnectMgr.Instance.isRankingPopup)
                {
                    SetActiveRootPan("Root_RankingResult", true);
                }
                // 월드컵 미션을 띄우기로 한 상황.
                else if (ServerConnectMgr.Instance.UserKingsOrderInfo.state == 2 || ServerConnectMgr.Instance.UserKingsOrderInfo.state == -1 )
                {
                    // A king-order state of 2 or -1 selects the mission panel; the guide confirm
                    // is reached only when neither the ranking result nor the mission applies.
                    SetActiveRootPan("Pan_King_Mission", true);
                }
                else if(ServerConnectMgr.Instance.isNruInvite_Now)
                {
                    if(PlayerPrefs.GetInt("NoViewGuidePopup", 0) == 0)
                    {
                        // The confirm is skipped when NoViewGuidePopup is nonzero, and the guide
                        // panel opens only if the player accepts it.
                        Dialog.ShowGuidConfirm(x=>
                        {
                            if (x)
                                SetActiveRootPan("Root_Guide", true);
                        });
                    }
                }
                return;
            }

            if( _objName.Equals("Root_RankingResult") )
            {
                if (ServerConnectMgr.Instance.attendanceBounsData.attendCount == 3)
                {
                    if (PlayerPrefs.GetInt("ReviewCnt", 0) == 0)
                    {
                        Dialog.ShowReview();
                        return;
                    }
                }

                if (ServerConnectMgr.Instance.UserKingsOrderInfo.state == 2 || ServerConnectMgr.Instance.UserKingsOrderInfo.state == -1)
                {
                    SetActiveRootPan("Pan_King_Mission", true);
                }
                else if (ServerConnectMgr.Instance.isNruInvite_Now)
                {
                    if (PlayerPrefs.GetInt("NoViewGuidePopup", 0) == 0)
                    {
                        Dialog.ShowGuidConfirm(x =>
                        {
                            if (x)
                                SetActiveRootPan("Root_Guide", true);
                        });
                    }
                }
                return;
            }

            if (ServerConnectMgr.Instance.UserKingsOrderInfo.state == 2 || ServerConnectMgr.Instance.UserKingsOrderInfo.state == -1)
            {
                SetActiveRootPan("Pan_King_Mission", true);
            }
            return;
        }

        // After the game room, only the king mission check runs.
        if(ServerConnectMgr.Instance.LastScene == AppDefines.SceneType.MultiGameRoom)
        {
            // 다음 창을 띄워 주어야 한다.

            // 인게임 이벤토에서 실행했다.
            if (ServerConnectMgr.Instance.UserKingsOrderInfo.state == 2 || ServerConnectMgr.Instance.UserKingsOrderInfo.state == -1)
            {
                SetActiveRootPan("Pan_King_Mission", true);
            }
            return;
        }
    }

    /// <summary>
    /// Unknown names return null with a warning, so callers must handle null.
    /// </summary>
    public GameObject GetRootGameObject(string _objName)
    {
        if (SceneRootObjDic.ContainsKey(_objName))
        {
            return SceneRootObjDic[_objName];
        }

        GOSLog.LogWarning(string.Format("GetRootGameObject Warning : {0} Object Not Exist", _objName));
        return null;
    }

    public RootPanUi GetRootPanUi(string _objName)
    {
        if (SceneRootPanUiDic.ContainsKey(_objName))
        {
            return SceneRootPanUiDic[_objName];
        }

        GOSLog.LogWarning(string.Format("GetRootPanUi Warning : {0} RootPanUi Not Exist", _objName));
        return null;
    }

    /// <summary>
    /// 도로 보야르로 납신 경우의 재시작 코드
    /// </summary>
    public void RestartGame()
    {
        // Leaves the scene as LoadScene does, so the notice check stops before the restart scene.
        ServerConnectMgr.Instance.OutScene();
        // The last session's client and requests end here, so no answer reaches the restart scene.
        ServerConnectMgr.Instance.InitServerMgr();
        // The pool manager object is destroyed at once rather than at frame end, and unlike
        // LoadScene no pool conversion runs before the restart scene loads.
        DestroyImmediate(UiPoolMgr.Instance.gameObject);
        ServerConnectMgr.Instance.RemoveDebugLogView();
        SceneManager.LoadScene("RestartScene");
    }
}
