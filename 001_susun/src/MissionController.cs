/*
 * Plays the mission banner before a deal: it moves into view, types out the hand name and the
 * hand-rank name character by character, then shrinks the "x" and multiplier texts from four times
 * their size, and finally calls the board's PlayDealAnimation. SetHand and SetJockBo must run
 * before the text animation, since they fill handName, jockBoName and isWin. Play starts the
 * sequence, or waits until OnEnable if the board is inactive. Reset and OnDisable stop both
 * coroutines.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;

public class MissionController : MonoBehaviour {
    public static readonly string[] cardimageSet = {"0"
                                                    , "0"
                                                    , "0.0"
                                                    , "0.0.1.1"
                                                    , "0.0.0"
                                                    ,"0.1.2.3.4"
                                                    ,"5.5.5.5.5"
                                                    ,"0.0.0.1.1"
                                                    , "0.0.0.0"
                                                   };
    [SerializeField]
    GameObject  winObject;
    [SerializeField]
    Text handText;
    [SerializeField]
    Text jockboText;
    [SerializeField]
    Text jockboTextShadow;
    [SerializeField]
    Text xText;
    [SerializeField]
    Text xShadow;
    [SerializeField]
    Text magnifiactionText;
    [SerializeField]
    Text magnifiactionTextShadow;
    [SerializeField]
    DOTweenAnimation bgAnimation;
    [SerializeField]
    GameObject panText;
    [SerializeField]
    GameObject xObj;
    [SerializeField]
    GameObject magnificationObj;

    [SerializeField]
    RectTransform rectTransform;


    /// <summary>
    /// Off-screen anchored position (y = 77) used by Reset; PlayingPos brings the banner back into
    /// view.
    /// </summary>
    readonly Vector3 HidePos_ = new Vector3(0.0f, 77.0f, 0.0f);
    readonly Vector3 PlayingPos = Vector3.zero;
    int selectIndex = 0;
    int handLineType = 0;
    int defalutFontSize = 26;
    int defalutXSize = 26;
    string handName = "Front";
    string jockBoName = "straight";

    
	Coroutine missionAni;
	/// <summary>
	/// Set when Play is called while the board is inactive, so OnEnable can start the animation
	/// later.
	/// </summary>
	bool reserveMissionAct = false;

	Coroutine textAni;

    bool isWin = false;

    void OnEnable()
    {
        if (reserveMissionAct)
        {
            missionAni = StartCoroutine(MagnifiactionAnimation());
            reserveMissionAct = false;
        }

    }
    void OnDisable()
    {
		if(missionAni != null)
		{
			StopCoroutine(missionAni);
			missionAni = null;
		}

		if(textAni != null)
		{
			StopCoroutine(textAni);
			textAni = null;
		}

		// Restores the full names, so text cut off mid-typing is never left partial.
		handText.text = this.handName;
		jockboText.text = this.jockBoName;
		jockboTextShadow.text = this.jockBoName;

    }

    public void Play()
    {
        if (InGameMgr.Instance.UiCTR_Board.gameObject.activeSelf)
            missionAni = StartCoroutine(MagnifiactionAnimation());
        else
			reserveMissionAct = true;
    }

    public void Reset()
    {
		reserveMissionAct = false;

		if(missionAni != null)
		{
			StopCoroutine(missionAni);
			missionAni = null;
		}

		if(textAni != null)
		{
			StopCoroutine(textAni);
			textAni = null;
		}            

        selectIndex = PlayerGameDataMgr.Instance._MissionMagnification_;
        rectTransform.anchoredPosition = HidePos_;
        panText.SetActive(false);
        xObj.SetActive(false);
        winObject.SetActive(false);
        magnificationObj.SetActive(false);
    }

    /// <summary>
    /// Only hand types 0 to 2 show the banner; any other type waits one second and goes straight to
    /// the deal animation.
    /// </summary>
    IEnumerator MagnifiactionAnimation()
    {
        if (PlayerGameDataMgr.Instance._MissionHandType_ > -1 && PlayerGameDataMgr.Instance._MissionHandType_ < 3)
        {
            selectIndex = PlayerGameDataMgr.Instance._MissionMagnification_;
            rectTransform.anchoredPosition = PlayingPos;

            bgAnimation.DORestart();
            yield return null;
        }
        else
        {
            yield return new WaitForSeconds(1f);
            InGameMgr.Instance.UiCTR_Board.PlayDealAnimation();
        }
    }

    public void PlayTextAnimation()
    {
        StopCoroutine(missionAni);
        missionAni = null;
        panText.SetActive(true);
        if (InGameMgr.Instance.UiCTR_Board.gameObject.activeSelf)
        {
            textAni = StartCoroutine(TextAnimation());
        }
    }

    IEnumerator TextAnimation()
    {
        handText.text = string.Empty;
        jockboText.text = string.Empty;
        jockboTextShadow.text = string.Empty;

        string tempHand = string.Empty;
        string tempJockbo = string.Empty;
        // Appends one character every 0.02 s until the shown text matches handName; an empty name
        // skips the loop.
        while(tempHand.Length != handName.Length)
        {
            tempHand = string.Format("{0}{1}",tempHand, handName[tempHand.Length]);
            handText.text = tempHand;
            yield return new WaitForSeconds(0.02f);
        }
        // On a win the rank line is hidden and not typed.
        jockboText.gameObject.SetActive(!isWin);
        jockboTextShadow.gameObject.SetActive(!isWin);
        if (!isWin)
        {
            while (tempJockbo.Length != jockBoName.Length)
            {
                tempJockbo = string.Format("{0}{1}", tempJockbo, jockBoName[tempJockbo.Length]);
                jockboText.text = tempJockbo;
                jockboTextShadow.text = tempJockbo;
                yield return new WaitForSeconds(0.02f);
            }
        }

        xText.fontSize *= 4;
        xShadow.fontSize *= 4;
        magnifiactionText.fontSize *= 4;
        magnifiactionTextShadow.fontSize *= 4;
        xObj.SetActive(true);
        magnificationObj.SetActive(true);


        int minusSpeed = 1;

        // Shrinks with a doubling step: starting from the default 26 ×4 = 104, sizes go 103, 101,
        // 97, 89, 73, 41, then −23 ends the loop, and the sizes are then reset to their defaults.
        while(defalutXSize <= xText.fontSize)
        {
            xText.fontSize -= minusSpeed;
            xShadow.fontSize -= minusSpeed;
            magnifiactionText.fontSize -= minusSpeed;
            magnifiactionTextShadow.fontSize -= minusSpeed;
            minusSpeed *= 2;
            yield return new WaitForSeconds(0.01f);
        }
        winObject.SetActive(isWin);
        xText.fontSize = defalutXSize;
        xShadow.fontSize = defalutXSize;
        magnifiactionText.fontSize = defalutFontSize;
        magnifiactionTextShadow.fontSize = defalutFontSize;

        yield return null;
        InGameMgr.Instance.UiCTR_Board.PlayDealAnimation();
    }

    public void SetHand(int _type)
    {
        selectIndex = PlayerGameDataMgr.Instance._MissionMagnification_;
        magnifiactionText.text = selectIndex.ToString();
        magnifiactionTextShadow.text = selectIndex.ToString();

        handLineType = _type;
        // Only types 0 to 2 set a name; any other value keeps the previous handName while
        // handLineType still changes.
        switch (_type)
        {
            case 0:
                handName = "Front";
                break;

            case 1:
                handName = "Middle";
                break;

            case 2:
                handName = "Back";
                break;
        }
    }
    public void SetJockBo(int _jockBoNameIndex)
    {
        // The index must be valid for both JOKBO_NAME_STR.Jokbo_ and cardimageSet.
        jockBoName = GameDefines.JOKBO_NAME_STR.Jokbo_[_jockBoNameIndex];

        string _cardImage = cardimageSet[_jockBoNameIndex];

        isWin = !_cardImage.Contains(".");
    }

}
