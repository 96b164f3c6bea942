/*
 * Shows one signal-strength icon from wifiObjects and rechecks it every second. The icon is picked
 * by the native strength reading while connected, and by index 0 otherwise.
 */
using UnityEngine;

public class WifiChecker : MonoBehaviour
{
    [SerializeField]
    GameObject[] wifiObjects;
    /// <summary>
    /// The icon currently shown, so a change only needs to hide this one object.
    /// </summary>
    GameObject backupWifiObj;

    private NativoMgr androidHelper;

    int currentWifiPower;

    private void Start()
    {
        androidHelper = NativoMgr.Instance;
        currentWifiPower = 0;

        if (ServerConnectMgr.Instance.isConnectServer)
        {
            currentWifiPower = androidHelper.GetNetConntectStrength();
        }

        for (int i = 0; i < wifiObjects.Length; i++)
        {
            wifiObjects[i].SetActive(false);
        }

        wifiObjects[currentWifiPower].SetActive(true);
        backupWifiObj = wifiObjects[currentWifiPower];

        // First check runs one second after Start, then every second until OnDestroy cancels it.
        InvokeRepeating("CheckerUpdater", 1.0f, 1.0f);
    }

    private void OnDestroy()
    {
        CancelInvoke();
    }

    private void CheckerUpdater()
    {
        // Skips the update while no InGameMgr instance exists.
        if (InGameMgr.Instance == null)
            return;

        int _tmpWifiPower = 0;
		if (ServerConnectMgr.Instance.isConnectServer )
        {
            _tmpWifiPower = androidHelper.GetNetConntectStrength();
        }

        // Nothing changes when the reading is the same and the shown icon is already that index's
        // object.
        if (currentWifiPower == _tmpWifiPower)
        {
            if (backupWifiObj.Equals(wifiObjects[_tmpWifiPower]))
            {
                return;
            }
        }

        backupWifiObj.SetActive(false);
        wifiObjects[_tmpWifiPower].SetActive(true);
        backupWifiObj = wifiObjects[_tmpWifiPower];
        currentWifiPower = _tmpWifiPower;
    }
}
