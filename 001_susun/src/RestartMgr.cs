/*
 * Rebuilds app state after a restart. One second after Start, the DeleteObject coroutine destroys
 * every scene object whose name lacks one of the kept markers (camera, canvas, event system and
 * the shared manager singletons) and then unloads unused assets. It then runs the same readiness
 * wait and permission check as the splash screen and loads TitleScene. LoadTitle is the single
 * exit point: it is called directly on non-Android platforms or as the permission callback on
 * Android.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

using System.Collections.Generic;

public class RestartMgr : MonoBehaviour
{
	void Start()
    {
        Coroutine myCorutine = StartCoroutine(DeleteObject());
    }

    void OnDestroy()
    {
        StopAllCoroutines();
    }

    IEnumerator DeleteObject()
    {
        yield return new WaitForSeconds(1.0f);
        
        //카메라, 캔버스를 제외한 모든 오브젝트를 지운다.씬을 로드했기 때문에 멤버변수는 다 날아간다.
        GameObject[] allObjects = GameObject.FindObjectsOfType<GameObject>();
        for(int i = allObjects.Length - 1; i >= 0; i--)
        {
            // An entry can already be null when an object destroyed earlier in this loop was the
            // parent of a later one, because Unity's overloaded == reports destroyed objects as
            // null.
            if (allObjects[i] == null)
                continue;
            // Matching is by substring of each object's own name, so children of a kept object are
            // still destroyed unless their own names match too.
            if (allObjects[i].name.Contains("Camera"))
                continue;
            if (allObjects[i].name.Contains("Canvas"))
                continue;
            if (allObjects[i].name.Contains("EventSystem"))
                continue;
            if (allObjects[i].name.Contains("ServerConnectMgr"))
                continue;
            if (allObjects[i].name.Contains("NativoMgr"))
                continue;
            if (allObjects[i].name.Contains("TableDataMgr"))
                continue;
            if(allObjects[i].name.Contains("SoundPlayer"))
                continue;

            GameObject.DestroyImmediate(allObjects[i]);
        }

        yield return new WaitForSeconds(0.3f);

        //사용안하는 애셋들을 완전 날린다.
        AsyncOperation unloadReource = Resources.UnloadUnusedAssets();

        yield return new WaitForSeconds(0.2f);

        if (!TableDataMgr.Instance.isTableDataLoaded)    // 테이블 데이터 로딩이 끝났는지 확인
        {
            GOSLog.Log(string.Format("RestartMgr DeleteObject End - TableDataMgr Load Check."));
        }


        ServerConnectMgr.Instance.ActiveDebugLogView();   // 무조건 디버깅용 로그뷰 한번 생성

        if(Application.platform == RuntimePlatform.Android)
        {
            // Same gate as the splash screen: on Android both table data and the native plugin
            // must be ready before permissions are requested.
            while( !( TableDataMgr.Instance.isTableDataLoaded && NativoMgr.Instance.isNativoInit ) )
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

            NativoMgr.Instance.CheckPermissions(perms, LoadTitle);
        }
        else
        {
            while( !TableDataMgr.Instance.isTableDataLoaded )
            {
                yield return null;
            }

            ServerConnectMgr.Instance.isGooglePlayServicesAvailable = 0;

            this.LoadTitle(true);
        }
    }

    void LoadTitle(bool _result)
    {
        ServerConnectMgr.Instance.isPermissionComplete = _result;
        SceneManager.LoadScene("TitleScene");
    }
}
