/*
 * Turns drag input on the scratch card into playback of the scratch animation, and moves a
 * scratcher object under the pointer while the controller's isDone flag is false. The speed is 1
 * while the pointer is inside targetRect and 0 when it leaves or the drag ends.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ScratchBoxGameItem : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    [SerializeField] Animation scratchAnimation;
    [SerializeField] GameObject scratcher;
    [SerializeField] RectTransform targetRect;
    public bool isDone;

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (isDone)
        {
            scratcher.SetActive(false);
            return;
        }

        scratchAnimation["ScratchAnimation"].speed = 1;

        scratcher.SetActive(true);
        scratcher.transform.position = eventData.position;
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (isDone)
        {
            scratcher.SetActive(false);
            return;
        }

        Vector2 pos = targetRect.InverseTransformPoint(eventData.position);

        bool check = targetRect.rect.Contains(pos);

        if (check)
        {
            scratchAnimation["ScratchAnimation"].speed = 1;
            if (!scratchAnimation.isPlaying)
                scratchAnimation.Play();
            // Each in-rect drag event pushes the stop 0.05 s later, so playback pauses soon after
            // the pointer stops moving.
            CancelInvoke("StopScratch");
            Invoke("StopScratch", 0.05f);
        }
        else
        {
            StopScratch();
        }

        scratcher.transform.position = eventData.position;
    }

    void StopScratch()
    {
        scratchAnimation["ScratchAnimation"].speed = 0;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        scratchAnimation["ScratchAnimation"].speed = 0;
        scratcher.SetActive(false);
    }
}
