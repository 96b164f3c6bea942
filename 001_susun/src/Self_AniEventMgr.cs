/*
 * Methods for animation events to call: they hide or destroy this object, or play a named effect
 * clip through SoundPlayer.
 */
using UnityEngine;

public class Self_AniEventMgr : MonoBehaviour {

    public void Event_GameObject_DisAble()
    {
        gameObject.SetActive(false);
    }

    public void Event_GameObject_Destroy()
    {
        Destroy(gameObject);
    }

    public void Event_SoundPlay(string _clipName)
    {
        SoundPlayer.instance.PlayEFS(_clipName, false, true, null);
    }
}
