/*
 * Shows a sampled frame rate on a UI label: once a second a coroutine times a single frame in real
 * time and displays its reciprocal.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class FpsCheck : MonoBehaviour {
    [SerializeField]
    Text lbl_fps = null;

    public bool isCheckFps = true;

    void Start() {
        lbl_fps.text = "FPS Check";
        StartCoroutine(CheckFPS());
    }

    IEnumerator CheckFPS() {
        WaitForSeconds wsec = new WaitForSeconds(1f);
        float timer = 0f, fps = 0f;

        while (isCheckFps) {
            yield return wsec;
            
            timer = Time.realtimeSinceStartup;
            yield return null;

            timer = Time.realtimeSinceStartup - timer;
            // A frame of 0.02 s gives 50, shown as "FPS 50".
            fps = (1f / timer);
                
            lbl_fps.text = string.Format("FPS {0:0.}", fps);
        }
    }
}
