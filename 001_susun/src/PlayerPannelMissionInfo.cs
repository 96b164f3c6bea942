/*
 * Shows a player's mission as two sprites, a multiplier and a hand rank, or hides the panel when
 * there is no mission or the rank is BadArrange.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerPannelMissionInfo : MonoBehaviour {

    [SerializeField]
    Image imgMissionRatio;
    [SerializeField]
    Image imgMissionJokbo;

    [SerializeField]
    Sprite[] imgMissionRatioList;
    [SerializeField]
    Sprite[] imgMissionJokboList;

    public void SetMission(bool _IsExistMission, GameDefines.HandsName _Jokbo = GameDefines.HandsName.BadArrange, int _MultiflyRatio = 0)
    {
        if (_IsExistMission && GameDefines.HandsName.BadArrange != _Jokbo)
        {
            gameObject.SetActive(true);

            // A rank beyond the Mission_ name table is logged and leaves the panel active with its
            // old sprites.
            if (GameDefines.JOKBO_NAME_STR.Mission_.Length <= (int)_Jokbo)
            {
                GOSLog.LogError("Argument Out Range Jokbo Name Str Jobo:" + _Jokbo);
                return;
            }

            SetMissionRatio(_MultiflyRatio);
            SetMissionValue((int)_Jokbo);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    void SetMissionRatio(int _ratio)
    {
        // Multiplier 2 maps to sprite 0; values below 2, including the default 0, keep the current
        // sprite.
        int arrayIndex = _ratio - 2;
        if (arrayIndex < 0)
            return;
        imgMissionRatio.sprite = imgMissionRatioList[arrayIndex];
    }
    void SetMissionValue(int _jokbo)
    {
        // Rank value 1 maps to sprite 0; lower values keep the current sprite.
        int arrayIndex = _jokbo - 1;

        if (arrayIndex < 0)
            return;
        imgMissionJokbo.sprite = imgMissionJokboList[arrayIndex];
    }
}
