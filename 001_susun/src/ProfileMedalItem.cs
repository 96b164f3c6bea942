using UnityEngine;
using UnityEngine.UI;

public class ProfileMedalItem : MonoBehaviour
{
    [SerializeField] public RectTransform itemRectTrans;
    [SerializeField] Sprite[] img_emblem;
    [SerializeField] Image img_mainEmblem;
    [SerializeField] Image img_disable;
    [SerializeField] Image img_todayAchievement;
    [SerializeField] Text lbl_channel;
    [SerializeField] Text lbl_achievementCnt;
    [SerializeField] GameObject achievementObj;

    [HideInInspector] public bool isPopupEmblem;
    bool isTodayShifted;
    
    /// <summary>
    /// Channels outside 0–9 fall back to sprite 0, so img_emblem needs at least 10 entries. The
    /// greyed overlay shares the sprite and shows only for a count of 0.
    /// </summary>
    public void SetInfoField(int _channel, int _achiCnt, bool _isGetToday)
    {
        //_channel => popup일때, Hashtable의 emblems에 담긴 KEY값을 그대로 넣는다. (채널정보)
        //_achiCnt => 없는 경우 0, 그 외에는 쿼리실제값 그대로 (갯수)

        // 채널 범위를 벗어나면 기본 엠블럼 사용
        if(_channel < 0 || _channel > 9)
        {
            img_mainEmblem.sprite = img_disable.sprite = img_emblem[0];
        }
        else
        {
            img_mainEmblem.sprite = img_disable.sprite = img_emblem[_channel];
        }
        
        if (_achiCnt == 0)
        {
            img_disable.enabled = true;
        }
        else
        {
            img_disable.enabled = false;
        }

       
        if (isPopupEmblem)
        {
            lbl_channel.gameObject.SetActive(false);
            achievementObj.SetActive(false);
        }
        else
        {
            img_todayAchievement.enabled = _isGetToday;
            // Channel text longer than one character (10 and up, or negative) shifts the marker
            // right by its y offset, once for the medal.
            if (_channel.ToString().Length > 1 && !isTodayShifted)
            {
                isTodayShifted = true;
                img_todayAchievement.rectTransform.anchoredPosition = new Vector2(img_todayAchievement.rectTransform.anchoredPosition.x + img_todayAchievement.rectTransform.anchoredPosition.y, img_todayAchievement.rectTransform.anchoredPosition.y);
            }
            lbl_channel.text = "CH." + _channel.ToString();
            if ( _channel == 0 ) {
                lbl_channel.text = "Total";
            }
 
            string strAchiCnt = _achiCnt.ToString();
            // Counts above 99 show as "99+".
            if (_achiCnt > 99)
            {
                strAchiCnt = "99+";
            }
            lbl_achievementCnt.text = strAchiCnt;
        }
    }
}
