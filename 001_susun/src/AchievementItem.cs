/*
 * Displays one achievement row as two alternative child sets, an enabled one and a disabled one,
 * each with its own subject and count text. The setters write both sets so either state shows the
 * same data, SetEnable makes exactly one set visible, and the accept button passes the stored id
 * to the stored callback, doing nothing when no callback is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementItem : MonoBehaviour
{
    [SerializeField]
    GameObject enableSet;
    [SerializeField]
    GameObject disableSet;
    [SerializeField]
    Text enableSubject;
    [SerializeField]
    Text disableSubject;
    [SerializeField]
    Text enableCount;
    [SerializeField]
    Text disableCount;

    int id;
    AppDefines.DelegateUIEventListener_int acceptCallback;

    #region Method
    public void SetCallback(int _id, AppDefines.DelegateUIEventListener_int _callback)
    {
        id = _id;
        acceptCallback = _callback;
    }
    public void SetEnable(bool _value)
    {
        enableSet.SetActive(_value);
        disableSet.SetActive(!_value);
    }
    public void SetSubject(string _value)
    {
        enableSubject.text = _value;
        disableSubject.text = _value;
    }
    public void SetCount(string _value)
    {
        enableCount.text = _value;
        disableCount.text = _value;
    }
    #endregion

    #region Event
    public void OnEventAcceptButton()
    {
        if (null != acceptCallback)
            acceptCallback(id);
    }
    #endregion
}
