/*
 * Moves a hand's card objects from their table parent into a result area and tweens them to end
 * positions, scale and zero rotation. Later it tweens them back and restores their parent and
 * sibling order. SetCardList fills the card and sprite lists for one slot and hand. PlayResultAni
 * records start positions, and rotations for player cards, before ResultAni runs. PlayResultEndAni
 * reads those snapshots, so it must follow PlayResultAni. On a win it shows bonus and mission
 * markers with ratio sprites, on a loss bankruptcy or bad-arrange markers, and it forwards gold
 * and chip display to ChipAnimation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ResultAnimation : MonoBehaviour
{
    [SerializeField] List<GameObject> aniPlayCardList;
    [SerializeField] List<Image> cardObjectImages;
    [SerializeField] List<Sprite> originCardImages;
    /// <summary>
    /// Awake copies entries 1 to 3 into endFrontPos, so this list needs at least four entries.
    /// Lists of any other card count index it directly by card position.
    /// </summary>
    [SerializeField] public List<Vector3> endPosList;
    /// <summary>
    /// When true, card rotations are recorded before the result animation and rotated back
    /// afterwards.
    /// </summary>
    [SerializeField] bool isPlayerCard;

    [SerializeField] Transform resultParents;


    /// <summary>
    /// Target scale for cards in the result area. If left at the zero default, cards tween down to
    /// no size.
    /// </summary>
    [SerializeField] Vector3 resultScale = Vector3.zero;
    [SerializeField] float animationSpeed;



    [SerializeField] Vector3 revertEndScale = Vector3.zero;
    [SerializeField] float revertAniSpeed;
    [SerializeField] GameObject badArrangeObj;
    [SerializeField] GameObject bankruptcyObj;
    [SerializeField] GameObject badParentObj;

    [SerializeField] GameObject MiddleBackBonusObj_;
    [SerializeField] GameObject[] MiddleBackObjEffect;
    [SerializeField] GameObject FrontBonusObj_;
    [SerializeField] GameObject[] FrontObjEffect;

    [SerializeField] GameObject[] MissionBonusRatioObj;
    [SerializeField] Image[] imgMissionBonusRatio;
    [SerializeField] Sprite[] MissionRatioSprite;
    [SerializeField] Sprite[] BonusRatioSprite;
    [SerializeField] Text lblBonusTextLabel_;
    [SerializeField] GameObject imgBonusIcon_;
    static string BONUS_RATIO_FORMAT = "Bonus x{0}";
    /// <summary>
    /// X positions used when the mission and bonus markers are both shown, so they sit side by
    /// side. The MY_ values apply to the local player's slot.
    /// </summary>
    static float MY_MISSION_IMG_OBJ_POSITION = -354;
    static float MY_BONUS_IMG_OBJ_POSITION = -267;

    static float MISSION_IMG_OBJ_POSITION = -92;
    static float BONUS_IMG_OBJ_POSITION = -27;

    [SerializeField] ChipAnimation ChipAni_;

    [SerializeField] GameObject playerResultBoard;

    /// <summary>
    /// Filled only for player cards; it holds each card's local euler angles from before the result
    /// animation.
    /// </summary>
    List<Vector3> endRotate;
    List<Vector3> startPosList;
    /// <summary>
    /// Sibling index of each card under its table parent, captured before reparenting and cleared
    /// by ResultEndAnimation or ResetCards.
    /// </summary>
    List<int> backUpDepth;

    List<Vector3> endFrontPos;

    /// <summary>
    /// A three-card hand uses endPosList[1..3] instead of [0..2]; for example, card 0 of a
    /// three-card hand goes to endPosList[1].
    /// </summary>
    void Awake()
    {
        startPosList = new List<Vector3>();
        backUpDepth = new List<int>();
        endFrontPos = new List<Vector3>();
        endRotate = new List<Vector3>();
        endFrontPos.Add(endPosList[1]);
        endFrontPos.Add(endPosList[2]);
        endFrontPos.Add(endPosList[3]);
    }

    void Start()
    {
        startPosList.Clear();
        DisableResultObj();
    }

    /// <summary>
    /// Snapshots are taken before the coroutine starts, so they hold the positions from before any
    /// result tween.
    /// </summary>
    public void PlayResultAni(int _Hand)
    {
        startPosList.Clear();
        endRotate.Clear();
        for (int i = 0; i < aniPlayCardList.Count; i++)
        {
            Vector3 vecTemp = aniPlayCardList[i].transform.localPosition;
            startPosList.Add(vecTemp);
            if( isPlayerCard == true )
            {
                // endRotate stays empty for non-player cards, and ResultEndAnimation indexes it
                // only under the same isPlayerCard check.
                endRotate.Add( aniPlayCardList[i].transform.localRotation.eulerAngles);
                
                
            }

        }
        StartCoroutine(ResultAni(_Hand));
    }

    public void PlayResultEndAni(int _Hand, TableCardObject _TableCards)
    {
        StartCoroutine(ResultEndAnimation(_Hand, _TableCards));
    }
    
    /// <summary>
    /// Stops running tweens without completing them, so cards keep wherever they were mid-tween. It
    /// then returns them to the table parent and hides every result marker.
    /// </summary>
    public void ResetCards( TableCardObject _TableCards )
    {
        for (int i = 0; i < aniPlayCardList.Count; i++)
        {
            aniPlayCardList[i].transform.DOKill(false);
            
            aniPlayCardList[i].transform.SetParent( _TableCards.transform );
            
            // Only cards with a recorded depth get their order restored; if ResultAni never ran,
            // the list is empty and the order is left as is.
            if( i < backUpDepth.Count )
                aniPlayCardList[i].transform.SetSiblingIndex(backUpDepth[i]);
        }
        backUpDepth.Clear();
        DisableBonusResultObj();
        DisableResultObj();
    }

    /// <summary>
    /// Depths are read in a separate pass before any SetParent, because moving one card out shifts
    /// the sibling indices of the cards after it.
    /// </summary>
    IEnumerator ResultAni(int _Hand)
    {
        for (int i = 0; i < aniPlayCardList.Count; i++)
        {
            //backUp depth
            int depth = aniPlayCardList[i].transform.GetSiblingIndex();
            backUpDepth.Add(depth);
        }

        SoundPlayer sPlayer = SoundPlayer.instance;

        for (int i = 0; i < aniPlayCardList.Count; i++)
        {
            aniPlayCardList[i].transform.SetParent(resultParents);
            // Each moved card becomes the first child, so cards moved later are drawn behind those
            // moved earlier.
            aniPlayCardList[i].transform.SetAsFirstSibling();

            // Staggers the cards 0.1 s apart; the wait comes before each tween, so the first card
            // is delayed too.
            yield return new WaitForSeconds(0.1f);

            

           
            // A three-card list is treated as the front hand and uses the shifted endFrontPos
            // targets.
            if( aniPlayCardList.Count == 3)
            {
                aniPlayCardList[i].transform.DOLocalMove(endFrontPos[i], animationSpeed);
            }
            else
            {
                aniPlayCardList[i].transform.DOLocalMove(endPosList[i], animationSpeed);
            }
            aniPlayCardList[i].transform.DOScale(resultScale, animationSpeed);

            // Hand 0 plays a different match sound from the other hands.
            if( _Hand ==  0)
            {
                sPlayer.PlayEFS(EFS.sound_common_cardmatch_01);
            }
            else
            {
                sPlayer.PlayEFS(EFS.sound_common_cardmatch);
            }
            // Rotation runs 0.2 s longer than the move and scale.
            aniPlayCardList[i].transform.DOLocalRotate( Vector3.zero, animationSpeed + 0.2f );
            // The face sprite is applied here, using the sprite SetCardList resolved at the same
            // index.
            cardObjectImages[i].sprite = originCardImages[i];
        }
    }

    /// <summary>
    /// Reverses ResultAni card by card, 0.05 s apart. The parent and order are restored before the
    /// wait, and the tween back to the recorded start position runs after it.
    /// </summary>
    IEnumerator ResultEndAnimation(int _Hand, TableCardObject _TableCards)
    {
        SoundPlayer sPlayer = SoundPlayer.instance;
        for (int i = 0; i < aniPlayCardList.Count; i++)
        {            
           
            aniPlayCardList[i].transform.SetParent(_TableCards.transform);
            if( i < backUpDepth.Count )
                aniPlayCardList[i].transform.SetSiblingIndex(backUpDepth[i]);

            yield return new WaitForSeconds(0.05f);
            if( _Hand == 0 )
            {
                sPlayer.PlayEFS(EFS.sound_common_cardmatchend);
            }
            else
            {
                sPlayer.PlayEFS(EFS.sound_common_cardmatchend_01);
            }
            
            aniPlayCardList[i].transform.DOLocalMove(startPosList[i], revertAniSpeed);
            aniPlayCardList[i].transform.DOScale(revertEndScale, revertAniSpeed);
            if (isPlayerCard)
                aniPlayCardList[i].transform.DORotate(endRotate[i], revertAniSpeed);
        }
        backUpDepth.Clear();
    }

    /// <summary>
    /// Rebuilds aniPlayCardList and originCardImages in parallel, so index i in each refers to the
    /// same card. With no result data for the slot it returns early and leaves the previous lists
    /// in place.
    /// </summary>
    public void SetCardList(int _UserSlot, List<Image> _objList, int _handType)
    {

        GameDefines.InGameResultData resultData = PlayerGameDataMgr.Instance.GetHandResultData(_UserSlot);
        if (resultData == null)
            return;
        List<GameDefines.CardInfo> resultList = resultData.resultCardData[_handType];

        cardObjectImages = _objList;
        aniPlayCardList.Clear();
        originCardImages.Clear();
        // _objList must hold at least as many images as the result has cards.
        for (int i = 0; i < resultList.Count; i++)
        {
            Sprite sTemp = CardIndexConvertor.Instance.GetCardImage(resultList[i].cardShape, resultList[i].cardOrder);
            originCardImages.Add(sTemp);
            aniPlayCardList.Add(cardObjectImages[i].gameObject);


        }

        ChipAni_.SetCardList(resultData.resultHandName[_handType]);
    }


    /// <summary>
    /// Observers do not get the player result board; everyone else does.
    /// </summary>
    public void CheckPlayerResultBoard()
    {
        if (playerResultBoard != null)
        {
            if (InGameMgr.Instance.IsPlayObserver == true)
            {
                playerResultBoard.SetActive(false);
            }
            else
            {
                playerResultBoard.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Any positive gold counts as a win; zero or negative counts as a loss. For example, _AddGold
    /// 0 shows the lose markers. Sounds play only for the local player's slot.
    /// </summary>
    public void SetWinLoseObject(long _AddGold, int _handType,int _UserSlot, bool _isBankerupt, GameObject _handTextObj )
    {
        GameDefines.GameResult gameResult = GameDefines.GameResult.kError;
        if ( 0 < _AddGold )
            gameResult = GameDefines.GameResult.kWin;
        else
            gameResult = GameDefines.GameResult.kLose;

        GameDefines.InGameResultData InGameResultData = PlayerGameDataMgr.Instance.GetHandResultData(_UserSlot);
        GameDefines.HandsName handTemp = InGameResultData.resultHandName[_handType];
        if (gameResult == GameDefines.GameResult.kWin )
        {
            SetBonusObjectActive( _handType,_UserSlot, handTemp, _handTextObj);
        }
        else
        {
            SetLoseObject(_handType,_UserSlot, handTemp, _isBankerupt);
        }

        ChipAni_.SetWinLoseObject(gameResult, _handType,_UserSlot, _isBankerupt);
       
         
        if( _UserSlot == GameDefines.CONSTANTS.MY_USER_SLOT)
        {
            if( _isBankerupt == true)
            {
                SoundPlayer.instance.PlayEFS(EFS.sound_common_bankruptcy);
            }
            if( handTemp == GameDefines.HandsName.BadArrange)
            {
                SoundPlayer.instance.PlayEFS(EFS.sound_common_badarrange);
            }
        }

    }

    public void TryPlayGoldResultAni( int _Hand, GameDefines.InGameResultData HandResult, bool _IsBankruptcy)
    {
        // Passes the gold amount stored for this hand index to the chip animation.
        ChipAni_.ChipAniPlay(_IsBankruptcy, HandResult.ResultGolds_[_Hand] );
    }

    public void ShowJokboPanGoldWinEff()
    {
        ChipAni_.ShowGetGoldEff();
    }

    public void DisableResultObj()
    {
        DisableBonusResultObj();
        badParentObj.SetActive(false);
        ChipAni_.DisableResultObj();
    }

    /// <summary>
    /// One loop turns off both effect arrays by the length of MiddleBackObjEffect, so
    /// FrontObjEffect needs at least as many entries.
    /// </summary>
    private void DisableBonusResultObj()
    {
        MiddleBackBonusObj_.SetActive(false);
        FrontBonusObj_.SetActive(false);
        for (int i = 0; i < MiddleBackObjEffect.Length; i++)
        {
            MiddleBackObjEffect[i].SetActive(false);
            FrontObjEffect[i].SetActive(false);
        }
        for (int i = 0; i < MissionBonusRatioObj.Length; i++)
        {
            MissionBonusRatioObj[i].SetActive(false);
        }
        lblBonusTextLabel_.gameObject.SetActive(false);
        imgBonusIcon_.SetActive(false);
    }

    /// <summary>
    /// A hand is a bonus when its name string is a key in the bonus rate table for this hand type.
    /// It is a mission when the hand type matches the mission and the mission index is 1 or equals
    /// the hand's enum value. The effect index is 2 for both, 1 for bonus only and 0 for mission
    /// only.
    /// </summary>
    private void SetBonusObjectActive(int _handType, int _UserSlot , GameDefines.HandsName _Jokbo, GameObject _handTextObj)
    {
        bool isBonus = false;

        isBonus = TableDataMgr.Instance.TableData_BonusHandRate[_handType].ContainsKey(_Jokbo.ToString());

        // Clears markers from any earlier result before choosing new ones.
        DisableBonusResultObj();

        // Hand type 0 uses the front marker set; every other hand type uses the middle/back set.
        if(_handType == 0)
        {
            FrontBonusObj_.SetActive(true);
            MiddleBackBonusObj_.SetActive(false);
        }
        else
        {
            FrontBonusObj_.SetActive(false);
            MiddleBackBonusObj_.SetActive(true);
        }

        bool isMission = false;
        if (PlayerGameDataMgr.Instance._MissionHandType_.Equals(_handType))
        {
            if( PlayerGameDataMgr.Instance._MissionJockBoIndex_ == 1 || 
                PlayerGameDataMgr.Instance._MissionJockBoIndex_ == (int)_Jokbo)
            {
                isMission = true;
            }

        }

        bool isChange = false;

        if (isBonus == true)
        {
            if (isMission == true)
            {
                isChange = true;
                // This uses activeInHierarchy, so the front effect is chosen only when the front
                // object and all its parents are active.
                if (FrontBonusObj_.activeInHierarchy == true)
                {
                    FrontObjEffect[2].SetActive(true);
                }
                else
                {
                    MiddleBackObjEffect[2].SetActive(true);
                }

                // Both the mission and bonus ratio markers are shown when the hand qualifies for
                // both.
                for (int i = 0; i < MissionBonusRatioObj.Length; i++)
                {
                    MissionBonusRatioObj[i].SetActive(true);
                }
            }
            else
            {
                if (FrontBonusObj_.activeInHierarchy == true)
                {
                    FrontObjEffect[1].SetActive(true);
                }
                else
                {
                    MiddleBackObjEffect[1].SetActive(true);
                }
                MissionBonusRatioObj[1].SetActive(true);

            }
        }
        else if (isMission == true)
        {
            if (FrontBonusObj_.activeInHierarchy == true)
            {
                FrontObjEffect[0].SetActive(true);
            }
            else
            {
                MiddleBackObjEffect[0].SetActive(true);
            }
            MissionBonusRatioObj[0].SetActive(true);
        }

        // Each ratio sprite is set only if its marker ended up active. The mission ratio comes
        // from the player's mission magnification.
        if (MissionBonusRatioObj[0].activeInHierarchy == true)
        {
            int magnitude = PlayerGameDataMgr.Instance._MissionMagnification_;
            imgMissionBonusRatio[0].sprite = GetMissionRatioImage(magnitude);
        }
        if (MissionBonusRatioObj[1].activeInHierarchy == true)
        {
            int magnitude = 0;
            // If the key is missing, magnitude stays 0, which GetBonusRatioImage maps to its first
            // sprite.
            bool ret = TableDataMgr.Instance.TableData_BonusHandRate[_handType].TryGetValue(_Jokbo.ToString(), out magnitude);
            imgMissionBonusRatio[1].sprite = GetBonusRatioImage(magnitude);
        }

        // A mission hand hides the passed hand text object.
        if( isMission == true )
        {
            _handTextObj.SetActive(false);
        }


        // When both markers are shown they get separate x positions; otherwise both share one x.
        // The local player uses its own set of offsets.
        if( _UserSlot == GameDefines.CONSTANTS.MY_USER_SLOT)
        {
            if( isBonus == true)
            {
                SoundPlayer.instance.PlayEFS(EFS.sound_common_bonushand);
            }
            if (isMission == true)
            {
                SoundPlayer.instance.PlayEFS(EFS.sound_common_handmission);
            }
            if (isChange == true)
            {
                SetMisiBonusImgPosition(true, true);
            }
            else
            {
                SetMisiBonusImgPosition(false, true);
            }
        }
        else
        {
            if (isChange == true)
            {
                SetMisiBonusImgPosition(true);
            }
            else
            {
                SetMisiBonusImgPosition(false);
            }
        }
    }

    /// <summary>
    /// Ratio 2 maps to sprite 0 and ratio 3 to sprite 1; any value below 2 falls back to sprite 0.
    /// </summary>
    private Sprite GetMissionRatioImage(int _value)
    {
        int index = _value - 2;
        if (index < 0)
        {
            return MissionRatioSprite[0];
        }

        return MissionRatioSprite[index];
    }

    /// <summary>
    /// Only the multipliers 2, 3, 4, 5, 8, 10 and 20 have their own sprites. Any other value, such
    /// as 6 or 0, gets the first sprite.
    /// </summary>
    private Sprite GetBonusRatioImage(int _value)
    {
        switch (_value)
        {
            case 2:
                return BonusRatioSprite[0];
            case 3:
                return BonusRatioSprite[1];
            case 4:
                return BonusRatioSprite[2];
            case 5:
                return BonusRatioSprite[3];
            case 8:
                return BonusRatioSprite[4];
            case 10:
                return BonusRatioSprite[5];
            case 20:
                return BonusRatioSprite[6];
            default:
                return BonusRatioSprite[0];
        }
    }
    /// <summary>
    /// Only x is changed; the markers keep their current y and z.
    /// </summary>
    private void SetMisiBonusImgPosition(bool _MisiBonus, bool _isPlayer = false)
    {
        Vector3 vecPositionMission = MissionBonusRatioObj[0].transform.localPosition;
        Vector3 vecPositionBonus = MissionBonusRatioObj[1].transform.localPosition;

        if (_MisiBonus == true)
        {
            if( _isPlayer == true)
            {
                vecPositionMission.x = MY_MISSION_IMG_OBJ_POSITION;
                vecPositionBonus.x = MY_BONUS_IMG_OBJ_POSITION;
                
            }
            else
            {
                vecPositionMission.x = MISSION_IMG_OBJ_POSITION;
                vecPositionBonus.x = BONUS_IMG_OBJ_POSITION;
            }
        }
        else
        {
            // With a single marker shown, both markers get the same x, so whichever one is active
            // lands in the same spot.
            if (_isPlayer == true)
            {
                vecPositionMission.x = -307;
                vecPositionBonus.x = -307;
            }
            else
            {
                vecPositionMission.x = -57;
                vecPositionBonus.x = -57;
            }
        }

        MissionBonusRatioObj[0].transform.localPosition = vecPositionMission;
        MissionBonusRatioObj[1].transform.localPosition = vecPositionBonus;
    }

    /// <summary>
    /// Bankruptcy takes precedence and hides the bad-arrange marker even when the hand is bad
    /// arrange. The bankruptcy marker pops from 1.5 scale down to 1 over one second.
    /// </summary>
    private void SetLoseObject(int _handType, int _UserSlot, GameDefines.HandsName _Jokbo, bool _isBankerupt)
    {

        bankruptcyObj.SetActive(false);
        if (_isBankerupt == true)
        {
            bankruptcyObj.SetActive(true);
            bankruptcyObj.transform.localScale = new Vector3( 1.5f, 1.5f, 0 );
            bankruptcyObj.transform.DOScale(1, 1f);
            badArrangeObj.SetActive(false);

        }
        else
        {
            bool isBadArrange = _Jokbo.Equals(GameDefines.HandsName.BadArrange);
            badArrangeObj.SetActive(isBadArrange);
        }

        // The shared parent shows only when one of its two markers is on. activeSelf is used so
        // the check does not depend on the parent's own current state.
        badParentObj.SetActive(bankruptcyObj.activeSelf || badArrangeObj.activeSelf);
    }

}
