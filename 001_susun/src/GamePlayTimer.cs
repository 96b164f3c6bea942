using System;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

//게임 플레이 중 시간 체크
public class GamePlayTimer : MonoBehaviour
{
    [SerializeField] private Image img_PlayTimerGauge; //남은 시간 게이지
    [SerializeField] private Image img_PlayWarning; //5초전 붉간 섬광
    [SerializeField] private DOTweenAnimation PlayWarningAnimation;
    [SerializeField] private ImgNumFont_Mgr imgFont_PlayTimeCount; //남은 시간 숫자 이미지
    [SerializeField] private RectTransform rect_PlayTimeCount;
    [SerializeField] private AnimationCurve playTimeAniCurve;

    private bool isStart;
    
    private void OnEnable() {
        // OnEnable also runs before Start on the first enable. The flag leaves that first setup to
        // Start so the check is never scheduled twice.
        if (isStart) {
            BoardTimerCheck();
            InvokeRepeating("BoardTimerCheck", 0.1f, 0.1f);
        }
    }
    
    private void Start() {
        isStart = true;
        img_PlayWarning.gameObject.SetActive(false);
        
        // Runs once right away so the display is correct before the first 0.1s tick.
        BoardTimerCheck();
        InvokeRepeating("BoardTimerCheck", 0.1f, 0.1f);
    }

    void OnDisable()
    {
        img_PlayWarning.gameObject.SetActive(false);
        CancelInvoke("BoardTimerCheck");
    }

    //게임 진행 시간을 체크하기 위한 부분
    private void BoardTimerCheck()
    {
        float res = (float)(InGameMgr.Instance.Cur_EndPlayTime - InGameMgr.Instance.NowMeldaraTime).TotalSeconds;

        float gagePercent = 0;

        if (res < 0) // 남은 시간이 0보다 낮으면 게이지를 없애준다
        {
            res = 0;
            img_PlayTimerGauge.fillAmount = 0;
            // At zero this shows "1". Polling stops here and only starts again when the object is
            // re-enabled.
            imgFont_PlayTimeCount.SetStringImage(string.Format("{0}", (int)res + 1));

            img_PlayWarning.gameObject.SetActive(false);
            CancelInvoke("BoardTimerCheck");
            return;
        }
        // Gauge fraction of the full play time. With a total of 60, 30s left gives 0.5. It is
        // capped at 1.
        gagePercent = res / GameDefines.GameTimeCount.StartPlaying;
        if (gagePercent > 1)
            gagePercent = 1;

        //5초전에는 빨간색 연출
        if (res < GameDefines.GameTimeCount.LastFiveSec && (int)res >= 0)
        {
            if (!img_PlayWarning.gameObject.activeInHierarchy)
            {
                img_PlayWarning.gameObject.SetActive(true);
                PlayWarningAnimation.DORestart(false);
            }

            // Digits round up, so 4.3s left shows "5". The pop plays only when that digit differs
            // from the one on screen, which is checked before the new value is set below.
            if (!imgFont_PlayTimeCount.GetImageString().Equals(((int)res + 1).ToString()))
            {
                imgFont_PlayTimeCount.transform.localScale = new Vector3(0.5f, 0.5f);
                rect_PlayTimeCount.DOScale(1f, 0.4f).SetEase(playTimeAniCurve);
            }
        }

        //방장의 대기시간이 60초일 경우 59초 -> 60초 처리
        //남은 시간 출력
        if(res >= 59)
        {
            imgFont_PlayTimeCount.SetStringImage("60");
        }
        else
        {
            imgFont_PlayTimeCount.SetStringImage(string.Format("{0}", (int)res + 1));
        }

        //남은 시간 게이지 출력
        img_PlayTimerGauge.fillAmount = gagePercent;
    }
}
