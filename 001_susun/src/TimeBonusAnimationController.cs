/*
 * Resets a time-bonus effect whenever it is enabled or disabled by rewinding every listed
 * Animation and hiding every listed child object, so the effect starts again from its beginning.
 */
using UnityEngine;


public class TimeBonusAnimationController : MonoBehaviour 
{
    [SerializeField]
    GameObject[] childObjects;

    [SerializeField]
    Animation[] childAniArray;

    void OnEnable()
    {
        SetStartState();
    }

    void OnDisable()
    {
        SetStartState();
    }

    void SetStartState()
    {

        for (int i = 0; i < childAniArray.Length; i++)
        {
            childAniArray[i].Rewind();
        }

        for (int i = 0; i < childObjects.Length; i++)
        {
            childObjects[i].SetActive(false);
        }
    }
}
