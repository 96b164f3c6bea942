/*
 * Keeps reusable cell objects as children of its own transform, which Start deactivates so that
 * parked objects stay hidden. ReturnObjectToPool reparents an object here, and GetObjectFromPool
 * hands out the last child or a fresh copy of CreatePoolObject. ClearPools destroys every child at
 * once.
 */
using UnityEngine;

public class LoopScrollPool : MonoBehaviour
{
    [SerializeField]
    public GameObject CreatePoolObject;

    // Use this for initialization
    void Start()
    {
        if (gameObject.activeSelf)
            gameObject.SetActive(false);
    }

    public void ReturnObjectToPool(GameObject _obj)
    {
        _obj.transform.SetParent(this.transform, false);
    }

    public GameObject GetObjectFromPool()
    {
        GameObject getPoolObject = null;
        if (this.transform.childCount > 0)
        {
            // The object stays a child until the caller reparents it, so two calls without
            // reparenting return the same object.
            getPoolObject = this.transform.GetChild(this.transform.childCount - 1).gameObject;
        }
        else if (CreatePoolObject != null)
        {
             getPoolObject = Instantiate(CreatePoolObject);
        }
        else
        {
            // When neither a pooled child nor a template exists, an error is logged and null is
            // returned.
            Debug.LogError("GetObjectFromPool Err : CreatePoolObject is Null!");
        }

        return getPoolObject;
    }

    public void ClearPools()
    {
        // Goes backwards because DestroyImmediate removes each child at once, shrinking
        // childCount.
        for(int i = this.transform.childCount -1; i >= 0; i--)
        {
            DestroyImmediate(this.transform.GetChild(i).gameObject);
        }
    }
}
