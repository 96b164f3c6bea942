/*
 * Runs the splash sequence that opens the app: Start launches the AppStart coroutine, which shows
 * the logo, plays its sound and sends a tracking event, then waits until shared managers report
 * ready. On Android it waits for both table data and the native plugin, checks Play services and
 * requests a fixed permission list, and the result arrives through CheckPermissions_Result. On
 * other platforms it waits for table data only and passes true straight in. Either way the
 * permission outcome is stored in ServerConnectMgr before TitleScene is loaded.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

using System.Collections.Generic;

public class LogoMgr : MonoBehaviour
{
	[SerializeField]
	private GameObject Obj_img_logoQUABEVIK;

    void Awake()
    {
        // Only logs when table data is not loaded yet; the actual wait happens later in AppStart.
        if (!TableDataMgr.Instance.isTableDataLoaded)    // 테이블 데이터 로딩이 끝났는지 확인
        {
            GOSLog.Log(string.Format("TitleController Awake - TableDataMgr Load Check."));
        }
    }

    void Start()
    {
        Coroutine myCorutine = StartCoroutine(AppStart());
    }

    void OnDestroy()
    {
        // Stops AppStart if this object is destroyed mid-wait, so no scene load fires afterwards.
        StopAllCoroutines();
    }

    IEnumerator AppStart()
    {
        ServerConnectMgr.Instance.ActiveDebugLogView();   // 무조건 디버깅용 로그뷰 한번 생성

        GOSLog.QAtoFileLog("App Start : LogoController");
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        yield return new WaitForSeconds(0.2f);

        Obj_img_logoQUABEVIK.SetActive(true);
        GOSLog.QAtoFileLog("QUABEVIK SplashScreen Visible");
        SoundPlayer.instance.PlayEFS("bribevel_logo");

        ServerConnectMgr.Instance.SendTrackingEvent( "OnBoarding - Splash Scene" );
        yield return new WaitForSeconds(2f);

        GOSLog.QAtoFileLog("SplashScreen Hide");

        if(Application.platform == RuntimePlatform.Android)
        {
            while (!(TableDataMgr.Instance.isTableDataLoaded && NativoMgr.Instance.isNativoInit))
            {
                yield return null;
            }

            ServerConnectMgr.Instance.CheckGooglePS();

            List<string> perms = new List<string>();
            perms.Add("READ_CONTACTS");
            perms.Add("READ_PHONE_STATE");
            perms.Add("GET_ACCOUNTS");
            perms.Add("WRITE_EXTERNAL_STORAGE");
            perms.Add("ACCESS_FINE_LOCATION");

            NativoMgr.Instance.CheckPermissions(perms, CheckPermissions_Result);
        }
        else
        {
            while (!TableDataMgr.Instance.isTableDataLoaded)
            {
                yield return null;
            }

            ServerConnectMgr.Instance.isGooglePlayServicesAvailable = 0;
            this.CheckPermissions_Result(true);
        }
    }

    void CheckPermissions_Result(bool _result)
    {
        ServerConnectMgr.Instance.isPermissionComplete = _result;
        SceneManager.LoadScene("TitleScene");
    }
}
