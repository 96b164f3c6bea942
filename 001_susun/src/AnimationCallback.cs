/*
 * Forwards two parameterless events, began and end, to whichever delegates are assigned to the
 * public fields; an unassigned delegate makes the call do nothing.
 */
using UnityEngine;

public class AnimationCallback : MonoBehaviour
{
    public AppDefines.DelegateUIEventListener_void animationBegan;
    public AppDefines.DelegateUIEventListener_void animationEnd;
    

    #region OnEvent
    public void OnEventAnimationBegan()
    {

        if (null != animationBegan)
            animationBegan();
    }

    public void OnEventAnimationEnd()
    {
        if(null != animationEnd)
            animationEnd();
    }
    #endregion
}
