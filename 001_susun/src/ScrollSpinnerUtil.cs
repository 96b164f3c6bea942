/*
 * Snaps a ScrollRect on the same object to the nearest item after a drag. AddSpinnerItem parents
 * each item under the content and records its snap offset in ItemPosList. OnDrag fires
 * OnScrollStart. When snapping is on, OnEndDrag starts ScrollStopCheck, which waits for the scroll
 * to slow down, picks the closest offset and calls SetItemSelected. SetItemSelected moves the
 * content there, stores that child as SelectItemObj and fires OnSelectChanged.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ScrollSpinnerUtil : MonoBehaviour, IEndDragHandler, IDragHandler
{
    public bool isSnapUse;

    public GameObject SelectItemObj;

    /// <summary>
    /// Entry i is the content position that shows child i. SetItemSelected uses one index for both
    /// this list and the content's children, so they must stay in the same order.
    /// </summary>
    public List<float> ItemPosList = new List<float>();

    public System.Action<GameObject> OnScrollStart;

    public System.Action<GameObject> OnSelectChanged;

    private ScrollRect targetScroll;
    private RectTransform targetScrollTrans;
    private RectTransform targetContentTrans;

    private bool isDraging;
    private bool isScrolling;

    private void Awake()
    {
        targetScroll = GetComponent<ScrollRect>();
        targetScrollTrans = (RectTransform)transform;
        targetContentTrans = targetScroll.content;
    }

    private void Start()
    {
        // Snapping works along a single axis, so a ScrollRect that scrolls both ways has it turned
        // off.
        if (targetScroll.horizontal && targetScroll.vertical)
        {
            isSnapUse = false;
        }
    }

    public void ClearSpinnerItem()
    {
        ItemPosList.Clear();

        if (targetContentTrans.childCount > 0)
        {
            for (int i = targetContentTrans.childCount - 1; i >= 0; i--)
            {
                // DestroyImmediate, so the child indices SetItemSelected takes count only the items
                // added after this.
                DestroyImmediate(targetContentTrans.GetChild(i).gameObject);
            }
        }
    }

    public void AddSpinnerItem(GameObject itemObj)
    {
        itemObj.transform.SetParent(targetContentTrans, false);

        if (targetScroll.vertical)
        {
            // The item needs a LayoutElement. Its offset is its own minHeight times the number of
            // items already listed. For example, with items 80 high the offsets are 0, 80, 160, so
            // they match real positions only when all items are equal in height.
            ItemPosList.Add(itemObj.GetComponent<LayoutElement>().minHeight * ItemPosList.Count);
        }
        else
        {
            // Negative because content moves left to reveal later items. For example, with items
            // 100 wide the offsets are 0, -100, -200.
            ItemPosList.Add(-itemObj.GetComponent<LayoutElement>().minWidth * ItemPosList.Count);
        }
    }

    public void RemoveSpinnerItem(int childIndex)
    {
        if(childIndex < targetContentTrans.childCount)
        {
            DestroyImmediate(targetContentTrans.GetChild(childIndex).gameObject);

            // Offsets are rebuilt from the remaining children. Each one is a child's size times
            // the number of entries already added, which keeps the count equal to childCount.
            ItemPosList.Clear();
            if (targetContentTrans.childCount > 0)
            {
                for (int i = targetContentTrans.childCount - 1; i >= 0; i--)
                {
                    if (targetScroll.vertical)
                    {
                        ItemPosList.Add(targetContentTrans.GetChild(i).GetComponent<LayoutElement>().minHeight * ItemPosList.Count);
                    }
                    else
                    {
                        ItemPosList.Add(-targetContentTrans.GetChild(i).GetComponent<LayoutElement>().minWidth * ItemPosList.Count);
                    }
                }
            }
        }
        else
        {
            Debug.LogWarning(string.Format("Child index {0} is null!!", childIndex));
        }
    }

    /// <summary>
    /// Called on every pointer move during a drag, so OnScrollStart fires repeatedly with the item
    /// selected before the drag.
    /// </summary>
    public void OnDrag(PointerEventData data)
    {
        isDraging = true;
        isScrolling = true;

        if (OnScrollStart != null)
        {
            OnScrollStart(SelectItemObj);
        }
    }

    public void OnEndDrag(PointerEventData data)
    {
        isDraging = false;

        if (isSnapUse)
        {
            StartCoroutine(ScrollStopCheck());
        }
    }

    IEnumerator ScrollStopCheck()
    {
        int moveOffset = 0;

        float velocityOffset = 1;
        float velocityOffset2 = 1;

        if (targetScroll.vertical)
        {
            // Waits frame by frame until the inertia speed falls within ±100 units per second, or
            // within ±50 in the horizontal branch. The offset multipliers are 1, so they leave
            // these limits unchanged.
            while (targetScroll.velocity.y > 100 * velocityOffset || targetScroll.velocity.y < -100 * velocityOffset)
            {
                yield return null;
            }
            moveOffset = ((int)targetContentTrans.anchoredPosition.y);
        }
        else
        {
            while (targetScroll.velocity.x > 50 * velocityOffset2 || targetScroll.velocity.x < -50 * velocityOffset2)
            {
                yield return null;
            }
            moveOffset = ((int)targetContentTrans.anchoredPosition.x);
        }

        // Stops the remaining inertia so the snap position set below is not moved again by
        // scrolling.
        targetScroll.StopMovement();

        float distance = float.MaxValue;
        int index = 0;

        // Picks the nearest offset, and on a tie the earlier one wins. For example, offsets 0, 80,
        // 160 and a position of 130 give distances 130, 50 and 30, so index 2 is chosen.
        for (int i = 0; i < ItemPosList.Count; i++)
        {
            if (Abs(ItemPosList[i] - moveOffset) < distance)
            {
                distance = Abs(ItemPosList[i] - moveOffset);
                index = i;
            }
        }

        SetItemSelected(index);
    }

    /// <summary>
    /// The index must be valid for both ItemPosList and the content's children. The content jumps
    /// straight to the offset without animating.
    /// </summary>
    public void SetItemSelected(int index)
    {
        if (targetScroll.vertical)
        {
            targetContentTrans.anchoredPosition = new Vector2(targetContentTrans.anchoredPosition.x, ItemPosList[index]);
        }
        else
        {
            targetContentTrans.anchoredPosition = new Vector2(ItemPosList[index], targetContentTrans.anchoredPosition.y);
        }

        SelectItemObj = targetContentTrans.GetChild(index).gameObject;

        if (OnSelectChanged != null)
        {
            OnSelectChanged(SelectItemObj);
        }
    }

    private int Abs(int p)
    {
        if (p < 0)
            return -p;
        return p;
    }

    private float Abs(float p)
    {
        if (p < 0)
            return -p;
        return p;
    }
}
