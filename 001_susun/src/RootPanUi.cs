/*
 * Base for panels. Both SetActiveRootPan overloads log the object's name and set its active state,
 * and the second one ignores its parameter. The three update hooks do nothing unless a subclass
 * overrides them.
 */
using UnityEngine;

public abstract class RootPanUi : MonoBehaviour
{
    public bool LockReomteClose;

    public virtual void SetActiveRootPan(bool isActive)
    {
        GOSLog.Log(string.Format("RootPanUi SetActiveRootPan : {0}", gameObject.name));
        gameObject.SetActive(isActive);
    }

    public virtual void SetActiveRootPan(bool _isActive, object _param)
    {
        GOSLog.Log(string.Format("RootPanUi SetActiveRootPan with param : {0}", gameObject.name));
        gameObject.SetActive(_isActive);
    }

    public virtual void UpdateUiInfomation() { }
    public virtual void CustomUpdateApiData() { }
    public virtual void SceneStartUpdateApiData() { }
}
