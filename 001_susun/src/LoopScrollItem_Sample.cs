/*
 * Sample loop-scroll cell: it stores its index and shows it as "Item n", and its button removes
 * one cell from the parent LoopScrollRect.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoopScrollItem_Sample : MonoBehaviour
{
    public Text lbl_name;

    public int idx;

    public void ScrollCellIndex(int _idx)
    {
        idx = _idx;
        lbl_name.text = string.Format("Item {0}", _idx);
    }

    public void BtnClicked(Button _btn)
    {
        GetComponentInParent<LoopScrollRect>().RemoveOneCell();
    }
}
