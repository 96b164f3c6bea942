/*
 * Keeps UI objects keyed by name in a single host that survives scene loads. Instance creates the
 * host when none exists. Awake registers it and marks it DontDestroyOnLoad, and Start deactivates
 * it so pooled children stay hidden. Objects can be reserved and then moved into the pool together
 * by SceneChangeAutoPoolAdd. GetPoolObject takes an object out of the pool. GetLoadGameObject
 * takes an object from the pool or loads it from Resources/Prefabs/UI, naming it so it matches its
 * pool key.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class UiPoolMgr : MonoBehaviour
{
    private static UiPoolMgr _instance = null;

    public static UiPoolMgr Instance
    {
        get
        {
            // AddComponent runs Awake right away, which also sets _instance and applies
            // DontDestroyOnLoad to the new host.
            if (_instance == null)
            {
                GameObject obj = new GameObject("UiPoolMgr");
                _instance = obj.AddComponent<UiPoolMgr>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// One object per name. AddPoolObject rejects a second object with a name already stored.
    /// </summary>
    private Dictionary<string, GameObject> PoolObjectDic = new Dictionary<string, GameObject>();

    private List<GameObject> ReserveObjectList = new List<GameObject>();

    private void Awake()
    {
        _instance = this;
        DontDestroyOnLoad(gameObject);
    }

    private void Start()
    {
        gameObject.SetActive(false);
    }

    private void OnDestroy()
    {
        // Clears the static reference so the next Instance access builds a new host.
        _instance = null;
    }

    public void ReserveChangeScenePoolAdd(GameObject _obj)
    {
        ReserveObjectList.Add(_obj);
    }

    public void ReserveCancelAddPool(GameObject _obj)
    {
        bool isCancelOK = ReserveObjectList.Remove(_obj);
    }

    public void SceneChangeAutoPoolAdd()
    {
        // Walks backwards so RemoveAt doesn't shift entries not yet visited. The list always ends
        // empty, even when AddPoolObject rejects an entry.
        for (int i = ReserveObjectList.Count - 1; i >= 0; i--)
        {
            AddPoolObject(ReserveObjectList[i]);
            ReserveObjectList.RemoveAt(i);
        }
    }


    public void AddPoolObject(GameObject _obj)
    {
        if (_obj == null || string.IsNullOrEmpty(_obj.name))
        {
            GOSLog.LogError("AddPoolObject Err : _obj is null or _obj.name is null");
            return;
        }

        if (PoolObjectDic.ContainsKey(_obj.name))
        {
            GOSLog.LogError(string.Format("AddPoolObject Err : {0} Object Exist", _obj.name));
            return;
        }

        // The inactive host hides the object. A false second argument keeps its local
        // RectTransform values instead of its world position.
        _obj.transform.SetParent(transform, false);
        PoolObjectDic.Add(_obj.name, _obj);
    }

    public GameObject GetPoolObject(string _objName)
    {
        if (string.IsNullOrEmpty(_objName))
        {
            GOSLog.LogError("GetPoolObject Err : _objName is null");
            return null;
        }

        if (!PoolObjectDic.ContainsKey(_objName))
        {
            GOSLog.LogError(string.Format("GetPoolObject Err : {0} Object Not Exist", _objName));
            return null;
        }

        GameObject obj = PoolObjectDic[_objName];
        // The object leaves the pool and the caller owns it. The same name can be added again
        // later.
        bool isRemove = PoolObjectDic.Remove(_objName);

        return obj;
    }

    public GameObject GetLoadGameObject(string _objName)
    {
        if (string.IsNullOrEmpty(_objName))
        {
            GOSLog.LogError("GetPoolObject Err : _objName is null");
            return null;
        }

        GameObject obj = null;
        if (PoolObjectDic.ContainsKey(_objName))
        {
            obj = GetPoolObject(_objName);
        }
        else
        {
            // For example, the name "ShopPanel" loads the asset at Prefabs/UI/ShopPanel inside a
            // Resources folder.
            Object rootPref = Resources.Load(string.Format("Prefabs/UI/{0}", _objName));
            if (rootPref == null)
            {
                GOSLog.LogError(string.Format("GetRootGameObject Err : {0} Not Exist in Prefabs/UI/", _objName));
                obj = null;
            }
            else
            {
                obj = Object.Instantiate(rootPref) as GameObject;
                // A clone's name ends in "(Clone)". Renaming it makes the name match the key when
                // it is later pooled with AddPoolObject.
                obj.name = _objName;
            }
        }

        return obj;
    }
}
