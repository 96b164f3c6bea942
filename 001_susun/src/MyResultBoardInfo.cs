/*
 * Fills the player's per-hand result row, one slot for each of three hands, with the gold change
 * and the icons for mission, bonus or both. ClearInfo blanks all three slots, and SetAddGoldInfo
 * fills one slot at a time.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyResultBoardInfo : MonoBehaviour {
	[SerializeField] Text[] lblAddGoldList_;
	[SerializeField] GameObject[] HandMissionIcon_;
	[SerializeField] GameObject[] imgBonusIcon_;
    [SerializeField] GameObject[] imgMissionBonusIcon_;
	[SerializeField] GameObject[] imgHandType_;

    static Color WIN_FONT_COLOR = new Color(244/255.0f, 184.0f/255.0f, 40.0f/255.0f);
    static Color LOSE_FONT_COLOR = new Color(203.0f/255.0f, 55.0f/255.0f, 41.0f/255.0f);

    public void ClearInfo()
	{
		for (int i = 0; 3 > i; ++i) 
		{
			lblAddGoldList_ [i].text = string.Empty;

			HandMissionIcon_ [i].SetActive (false);
			imgHandType_ [i].SetActive (false);
			imgBonusIcon_ [i].SetActive (false);
            imgMissionBonusIcon_[i].SetActive(false);
		}

        return;
	}

	public void SetAddGoldInfo(int _Hand, long _AddGold, bool _IsMissionSuccess = false, bool _IsBonusSuccess = false)
	{
        // Only hands 0 to 2 are valid; any other index is ignored.
        if (0 > _Hand || 3 <= _Hand)
			return;

		string strAddGold = string.Empty;
		// Zero and losses use the lose colour with no sign; only a positive amount gets "+" and
		// the win colour.
		if (0 >= _AddGold)
		{
            lblAddGoldList_[_Hand].color = LOSE_FONT_COLOR;
		}
		else
		{
            lblAddGoldList_[_Hand].color = WIN_FONT_COLOR;
			strAddGold = "+";

		}
        lblAddGoldList_[_Hand].text = strAddGold + AppUtilities.GetDisplayChip(_AddGold, true);

        imgMissionBonusIcon_[_Hand].SetActive(false);

        if (_IsMissionSuccess)
        {
            HandMissionIcon_[_Hand].SetActive(true);
        }
        else
        {
            HandMissionIcon_[_Hand].SetActive(false);
        }
        
        // When both mission and bonus succeed, only the combined icon shows, replacing the
        // separate mission and bonus icons.
        if(_IsBonusSuccess)
        {
            if(_IsMissionSuccess)
            {
                HandMissionIcon_[_Hand].SetActive(false);
                imgBonusIcon_[_Hand].SetActive(false);
                imgMissionBonusIcon_[_Hand].SetActive(true);
            }
            else
            {
                imgBonusIcon_[_Hand].SetActive(true);
            }
        }
        else
        {
            imgBonusIcon_[_Hand].SetActive(false);
        }
        
		imgHandType_ [_Hand].SetActive (true);
    }
}
