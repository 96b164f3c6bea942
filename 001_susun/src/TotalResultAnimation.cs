/*
 * Shows the end-of-round result panel for one seat. SetResultShow is the entry point: it writes
 * the gold label and starts its pop-in tween, then routes by the sign of the gold change to a win,
 * draw or lose method. Each of those clears every effect object, enables the matching one, plays
 * the result sound only for the local player's slot, and tints the gold label. Pending event
 * points are read from InGameMgr.Instance.eventGamePoint, where -9999 means none, and each branch
 * that shows them writes -9999 back so they appear only once. CloseUI hides everything, including
 * the gold label, and fades the point images out.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class TotalResultAnimation : MonoBehaviour
{
    [SerializeField]
    private Text lblGold_;                          //획득 ,손실된 골드수
    [SerializeField]
    private GameObject imgGoldObject_;              //GameObj.획득,손실된 골드수
    [SerializeField]
    private Image img_boxLine;                      //돈 표시 라인 이미지

    [SerializeField]
    private Color WinLineColor = Color.white;
    [SerializeField]
    private Color LoseLineColor = Color.white;
    [SerializeField]
    private Color DrawLineColor = Color.white;


    [SerializeField]
    private float WinEffectAllKillHeight_;
    [SerializeField]
    private float WinEffectNormalHeight_;

    [SerializeField]
    private GameObject WinEffectObject_;           //승리 이펙트 GameObject
    [SerializeField]
    private GameObject DrawEffectObject_;          //무승부 이펙트 GameObject
    [SerializeField]
    private GameObject LoseEffectObject_;          //패배 이펙트 GameObject
    [SerializeField]
    private GameObject WinAllKillObject_;          //올킬승리 이펙트 GameObject
    [SerializeField]
    private GameObject LoseAllKillObject_;         //올킬패배 이펙트 GameObject

    [SerializeField]
    private RectTransform eventPointWinObj;
    [SerializeField]
    private RectTransform eventPointDrawObj;
    [SerializeField]
    private RectTransform eventPointLoseObj;

    [SerializeField]
    private Image[] imgEventPointWin;
    [SerializeField]
    private Image[] imgEventPointDraw;
    [SerializeField]
    private Image[] imgEventPointLose;

    [SerializeField]
    private Text eventPointWinText;
    [SerializeField]
    private Text eventPointLoseText;

    //승,패 골드 표기 폰트색
    private static Color WIN_FONT_COLOR = new Color(0.9568f, 0.7215f, 0.1568f, 1);
    private static Color LOSE_FONT_COLOR = new Color(0.796f, 0.2156f, 0.1607f, 1);
    private static Color DRAW_FONT_COLOR = Color.white;

    /// <summary>
    /// 승리여부에 따른 결과창.
    /// </summary>
    /// <param name="_UserSlot">슬롯 위치</param>
    /// <param name="_GoldAdd">돈</param>
    /// <param name="_IsAllKill">올킬여부</param>
    public void SetResultShow(int _UserSlot, long _GoldAdd, bool _IsAllKill)
    {
        //골드에 관련된 처리.
        SetGoldAndTweenStart(_GoldAdd);

        //승리에 관련된 처리.
        if (0 < _GoldAdd)
        {
            // A positive change counts as a win; for example +500 takes this branch, 0 takes the
            // draw branch and -500 takes the lose branch.
            img_boxLine.color = WinLineColor;
            ShowWinResult(_IsAllKill, _UserSlot);
        }
        //무승부 관련 처리.
        else if (_GoldAdd == 0)
        {
            img_boxLine.color = DrawLineColor;
            ShowDrawResult(_UserSlot);
        }
        //패배관련 처리.
        else
        {
            img_boxLine.color = LoseLineColor;
            ShowLoseResult(_IsAllKill, _UserSlot);
        }
    }

    /// <summary>
    /// 오브젝트 비활성화,
    /// </summary>
    public void CloseUI()
    {
        // Unlike AllObjectEffectDisable, this also hides the gold label, so use it when the panel
        // is dismissed; SetResultShow turns the label back on by itself.
        imgGoldObject_.SetActive(false);
        WinEffectObject_.SetActive(false);
        DrawEffectObject_.SetActive(false);
        LoseEffectObject_.SetActive(false);
        WinAllKillObject_.SetActive(false);
        LoseAllKillObject_.SetActive(false);

        // Only eventPointWinObj is null-checked, so the draw and lose point objects must be
        // assigned whenever it is, or the lines below throw.
        if (eventPointWinObj != null)
        {
            eventPointWinObj.gameObject.SetActive(false);
            eventPointDrawObj.gameObject.SetActive(false);
            eventPointLoseObj.gameObject.SetActive(false);
            // Alpha 0 fades the point images out over one second rather than hiding them at once.
            SetImageLabelColor(imgEventPointDraw, 0);
            SetImageLabelColor(imgEventPointWin, 0);
            SetImageLabelColor(imgEventPointLose, 0);
        }
    }

    /// <summary>
    /// 오브젝트 비활성화.
    /// </summary>
    void AllObjectEffectDisable()
    {
        WinEffectObject_.SetActive(false);
        DrawEffectObject_.SetActive(false);
        LoseEffectObject_.SetActive(false);
        WinAllKillObject_.SetActive(false);
        LoseAllKillObject_.SetActive(false);

        if (eventPointWinObj != null)
        {
            eventPointWinObj.gameObject.SetActive(false);
            eventPointDrawObj.gameObject.SetActive(false);
            eventPointLoseObj.gameObject.SetActive(false);
            SetImageLabelColor(imgEventPointDraw, 0);
            SetImageLabelColor(imgEventPointWin, 0);
            SetImageLabelColor(imgEventPointLose, 0);
        }
    }


    //골드 세팅후 트윈 시작.
    private void SetGoldAndTweenStart(long _GoldAdd)
    {
        // Only positive amounts get an explicit plus; zero and negative values appear exactly as
        // GetDisplayChip formats them.
        string prefix = string.Empty;
        if (0 < _GoldAdd)
            prefix = "+";

        lblGold_.text = prefix + AppUtilities.GetDisplayChip(_GoldAdd);

        imgGoldObject_.SetActive(true);
        // Collapsing X to 0 before the tween makes the label grow sideways to full width in 0.1
        // seconds each time a result is shown.
        imgGoldObject_.transform.localScale = new Vector3(0, 1);

        DG.Tweening.Tweener t = imgGoldObject_.transform.DOScaleX(1, 0.1f);
    }




    /// <summary>
    /// 승리에 따른 결과처리.
    /// </summary>
    /// <param name="_IsAllKill">올킬여부.</param>
    /// <param name="_UserSlot">자리.</param>
    private void ShowWinResult(bool _IsAllKill, int _UserSlot)
    {
        //사용중인 오브젝트 비활성화..
        AllObjectEffectDisable();

        //사운드 연출
        if (_UserSlot == GameDefines.CONSTANTS.MY_USER_SLOT)
            SoundPlayer.instance.PlayEFS("sound_common_gameresult_Win");

        // An all-kill win shows the all-kill effect instead of the normal win effect, never both,
        // because AllObjectEffectDisable ran first.
        if (_IsAllKill)
            WinAllKillObject_.SetActive(_IsAllKill);

        else
            WinEffectObject_.SetActive(true);

        // Any value other than -9999 is a pending point award; it is shown here once and then
        // cleared below.
        if (eventPointWinObj != null && InGameMgr.Instance.eventGamePoint != -9999)
        {
            eventPointWinObj.gameObject.SetActive(true);
            // The badge starts 20 units below its resting height of -182 and slides up over half a
            // second; the lose badge in ShowLoseResult starts 20 units above and slides down to
            // the same spot.
            eventPointWinObj.anchoredPosition = new Vector2(115, -202);
            DG.Tweening.Tweener tweenObj = eventPointWinObj.DOAnchorPosY(-182, 0.5f);
            SetImageLabelColor(imgEventPointWin, 1);

            // Only the win text adds a plus sign; the size tag shrinks the unit suffix.
            eventPointWinText.text = "+" + InGameMgr.Instance.eventGamePoint + "<size=14>pt</size>";
            InGameMgr.Instance.eventGamePoint = -9999;
        }

        lblGold_.color = WIN_FONT_COLOR;
    }

    /// <summary>
    /// 무승부에 따른 결과처리.
    /// </summary>
    /// <param name="_UserSlot">자리.</param>
    private void ShowDrawResult(int _UserSlot)
    {
        //사용중인 오브젝트 비활성화..
        AllObjectEffectDisable();

        //무승부 결과창.
        DrawEffectObject_.SetActive(true);

        // The draw badge has no text and no slide; it only appears and fades in.
        if (eventPointDrawObj != null)
        {
            if (InGameMgr.Instance.eventGamePoint != -9999)
            {
                eventPointDrawObj.gameObject.SetActive(true);
                SetImageLabelColor(imgEventPointDraw, 1);
                InGameMgr.Instance.eventGamePoint = -9999;
            }
        }

        if (_UserSlot == GameDefines.CONSTANTS.MY_USER_SLOT)
            SoundPlayer.instance.PlayEFS("sound_common_gameresult_Lose");

        lblGold_.color = DRAW_FONT_COLOR;
    }

    /// <summary>
    /// 패배에 따른 결과처리.
    /// </summary>
    /// <param name="_IsAllKill">올킬여부.</param>
    /// <param name="_UserSlot">자리.</param>
    private void ShowLoseResult(bool _IsAllKill, int _UserSlot)
    {
        //사용중인 오브젝트 비활성화..
        AllObjectEffectDisable();

        //올킬
        if (_IsAllKill)
            LoseAllKillObject_.SetActive(true);
        //일반
        else
            LoseEffectObject_.SetActive(true);

        if (_UserSlot == GameDefines.CONSTANTS.MY_USER_SLOT)
            SoundPlayer.instance.PlayEFS("sound_common_gameresult_Lose");

        if (eventPointLoseObj != null && InGameMgr.Instance.eventGamePoint != -9999)
        {
            eventPointLoseObj.gameObject.SetActive(true);
            eventPointLoseObj.anchoredPosition = new Vector2(115, -162);
            DG.Tweening.Tweener tweenObj = eventPointLoseObj.DOAnchorPosY(-182, 0.5f);
            SetImageLabelColor(imgEventPointLose, 1);

            // The value is written as it is, with no sign prefix added.
            eventPointLoseText.text = InGameMgr.Instance.eventGamePoint + "<size=14>pt</size>";
            InGameMgr.Instance.eventGamePoint = -9999;
        }


        lblGold_.color = LOSE_FONT_COLOR;
    }

    /// <summary>
    /// Tweens every image to white with the given alpha over one second; an empty array does
    /// nothing, and a null array throws.
    /// </summary>
    void SetImageLabelColor(Image[] _imgList, float _alpha)
    {
        for(int i = 0; i < _imgList.Length; ++i)
        {
            _imgList[i].DOColor(new Color(1, 1, 1, _alpha), 1);
        }
    }

   
}
