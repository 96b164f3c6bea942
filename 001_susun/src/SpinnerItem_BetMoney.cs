/*
 * A single bet-amount entry in a scrolling spinner. SetItemInfo stores its index, sequence and
 * label text plus the owning spinner, and a click reports the stored index back to that spinner.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpinnerItem_BetMoney : MonoBehaviour 
{
    ScrollSpinnerUtil RootSpinner;
    [SerializeField] private Text lbl_betmoney;

    public int nowIdx = -1;
    public int nowSeq = -1;

    public void SetItemInfo(int _idx, int _seq, string _money, ScrollSpinnerUtil _spinner = null)
    {
        nowIdx = _idx;
        nowSeq = _seq;

        lbl_betmoney.text = _money;

        RootSpinner = _spinner;
    }

    public void BtnClicked()
    {
        SoundPlayer.instance.PlayEFS("sound_common_button");

        if (RootSpinner != null)
        {
            if (nowIdx > -1)
            {
                RootSpinner.SetItemSelected(nowIdx);
            }
        }
    }
}
