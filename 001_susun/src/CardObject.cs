/*
 * Handles one card in the player's arrangement UI and swaps it with another card either by tapping
 * or by dragging. On a tap, the first card is stored in the shared clickCardObject and enlarged,
 * and a tap on a different card calls SwapPlayerCard with both cards' line and position. Dragging
 * hides this card's image and moves the shared stachMouseCard under the pointer. The card under it
 * is grayed as the drop target. On release over a target, AnimationCard slides from the target to
 * this card, and only then are the cards swapped in data.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 게임에서 사용가능한 카드오브젝트 스크립트
/// </summary>
public class CardObject : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IEndDragHandler, IDragHandler
{
    /// <summary>
    /// 카드이미지
    /// </summary>
    [SerializeField]
    private Image cardImgae;

    /// <summary>
    /// Overlay shown and tinted by SetActiveJockbo. Its visibility is saved on disable.
    /// </summary>
    [SerializeField]
    private Image jockBoImages;

    /// <summary>
    /// Position within the line, passed to SwapPlayerCard together with cardHandsType, the line
    /// number.
    /// </summary>
    [SerializeField]
    private int cardIndex;

    [SerializeField]
    private int cardHandsType;

    /// <summary>
    /// 카드 bound
    /// </summary>
    public Bounds cardObjBound;

    /// <summary>
    /// 드래그중일 때 충돌한 오브젝트
    /// </summary>
    private CardObject collisionObj;

    /// <summary>
    /// Set by OnDrag, cleared by OnEndDrag, and read in OnPointerUp to tell a tap from a drag
    /// release.
    /// </summary>
    private bool isDraging = false;

    public PlayerPanelController controller = null;

    public Image CardImage { get { return cardImgae; } }

    /// <summary>
    /// Overlay visibility saved by OnDisable and restored by NonSwapAction.
    /// </summary>
    bool backUpJockbo = false;

    public bool IsDraging { set { isDraging = value; } }

    void OnDisable()
    {
        backUpJockbo = jockBoImages.gameObject.activeSelf;
        SetActiveJockbo(false);
    }

    void Start()
    {
        SetBound();
    }

    void SetBound()
    {
        // Computed once in Start from the position at that moment. Later moves do not update it.
        cardObjBound = new Bounds(transform.position, cardImgae.rectTransform.sizeDelta);
    }

    public Color GetCardImageColor()
    {
        return cardImgae.color;
    }

    /// <summary>
    /// 클릭했을 때
    /// </summary>
    public void OnPointerDown(PointerEventData _eventData)
    {
        SoundPlayer.instance.PlayEFS("sound_common_cardmix", false, true);

        controller.OnCloseBonusTooltip();
    }

    /// <summary>
    /// 클릭을 끝냈을 때
    /// </summary>
    public void OnPointerUp(PointerEventData _eventData)
    {
        // The Unity event system sends pointer-up before end-drag, so after a drag isDraging is
        // still true here. Only taps take this branch.
        if(!this.isDraging)
        {
            // clickCardObject is shared by all cards. An empty slot selects this card at 1.2×
            // scale, and a different stored card is swapped with this one. Tapping the stored card
            // again only deselects it.
            if (null == InGameMgr.Instance.UiCTR_Combine.clickCardObject)
            {
                InGameMgr.Instance.UiCTR_Combine.clickCardObject = this;
                InGameMgr.Instance.UiCTR_Combine.clickCardObject.transform.localScale = Vector3.one * 1.2f;
            }
            else if (InGameMgr.Instance.UiCTR_Combine.clickCardObject != this)
            {
                PlayerGameDataMgr.Instance.SwapPlayerCard(InGameMgr.Instance.UiCTR_Combine.clickCardObject.GetHandType(), InGameMgr.Instance.UiCTR_Combine.clickCardObject.GetCardHandIndex(), GetHandType(), GetCardHandIndex());
                InGameMgr.Instance.UiCTR_Combine.clickCardObject.transform.localScale = Vector3.one;
                InGameMgr.Instance.UiCTR_Combine.clickCardObject = null;
            }
            else if (InGameMgr.Instance.UiCTR_Combine.clickCardObject == this)
            {
                InGameMgr.Instance.UiCTR_Combine.clickCardObject.transform.localScale = Vector3.one;
                InGameMgr.Instance.UiCTR_Combine.clickCardObject = null;
            }

            return;
        }




        if (null != collisionObj)
        {
            SoundPlayer.instance.PlayEFS("sound_common_cardmix01", false, true);

            CardObjectBound animationCardObj = InGameMgr.Instance.UiCTR_Combine.AnimationCard;
            animationCardObj.gameObject.SetActive(true);
            // The animation card's parent and scale are saved here so the completion callback can
            // put it back.
            Transform stachCardParent = animationCardObj.transform.parent;
            Vector3 stachCardScale = animationCardObj.transform.localScale;
            Vector3 targetPosition = transform.localPosition;

            animationCardObj.CardImage.sprite = collisionObj.GetCardImage();
            animationCardObj.gameObject.transform.localScale = Vector3.one;
            // SetParent keeps world position by default. Setting localPosition under the target's
            // parent and then reparenting to this card's parent starts the animation at the
            // target's spot, now in this card's local space.
            animationCardObj.gameObject.transform.SetParent(collisionObj.transform.parent);
            animationCardObj.gameObject.transform.localPosition = collisionObj.transform.localPosition;
            animationCardObj.gameObject.transform.SetParent(transform.parent);
            // Takes this card's slot in the sibling draw order.
            animationCardObj.gameObject.transform.SetSiblingIndex(transform.GetSiblingIndex());
            animationCardObj.gameObject.transform.DOLocalMove(targetPosition, 0.1f).OnComplete(delegate ()
            {
                animationCardObj.gameObject.SetActive(false);
                animationCardObj.gameObject.transform.SetParent(stachCardParent);
                animationCardObj.gameObject.transform.localScale = stachCardScale;

                cardImgae.enabled = true;
                InGameMgr.Instance.UiCTR_Combine.stachMouseCard.gameObject.SetActive(false);

                // The data swap runs only after the 0.1-second move ends. collisionObj is read
                // inside the callback, so it must stay set until then.
                PlayerGameDataMgr.Instance.SwapPlayerCard(GetHandType(), GetCardHandIndex(), collisionObj.GetHandType(), collisionObj.GetCardHandIndex());

                collisionObj.SetCardImage(Color.white, Vector3.one);
                collisionObj = null;
            });
        }
        else
        {
            cardImgae.enabled = true;

            InGameMgr.Instance.UiCTR_Combine.stachMouseCard.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 드래그중일 때
    /// </summary>
    public void OnDrag(PointerEventData _eventData)
    {
        CardObjectBound mouseCardObject = InGameMgr.Instance.UiCTR_Combine.stachMouseCard;

        // Only the first drag event hides this card and places the floating copy. Later events
        // just move it.
        if (!this.isDraging)
        {
            cardImgae.enabled = false;
            mouseCardObject.gameObject.SetActive(true);
            mouseCardObject.transform.position = _eventData.position;
            mouseCardObject.CardImage.sprite = GetCardImage();
            mouseCardObject.UpdateBounds();
        }

        this.isDraging = true;


        // A drag cancels any pending tap selection.
        if (null != InGameMgr.Instance.UiCTR_Combine.clickCardObject)
        {
            InGameMgr.Instance.UiCTR_Combine.clickCardObject = null;
        }


        mouseCardObject = InGameMgr.Instance.UiCTR_Combine.stachMouseCard;
        mouseCardObject.transform.position = _eventData.position;
        mouseCardObject.UpdateBounds();

        // The previous target's gray is cleared before a new bounds check, so at most one card is
        // grayed as this card is dragged.
        if (null != collisionObj)
        {
            collisionObj.SetCardImage(Color.white, Vector3.one);
        }
        collisionObj = InGameMgr.Instance.UiCTR_Combine.IsCardBoundCheck(mouseCardObject.CardBounds);

        if (null != collisionObj)
        {
            collisionObj.SetCardImage(Color.gray, Vector3.one);
        }
    }

    /// <summary>
    /// 드래그를 끝냈을 때
    /// </summary>
    public void OnEndDrag(PointerEventData _eventData)
    {
        this.isDraging = false;
    }

    /// <summary>
    /// 카드 담고있는 이미지 컬러 설정
    /// </summary>
    public void SetCardImage(Color _color, Vector3 _scale)
    {
        cardImgae.color = _color;
        this.gameObject.transform.localScale = _scale;
    }

    public void SetCardImage(Sprite _imageSprite)
    {
        cardImgae.sprite = _imageSprite;
        // Gray marks a drop target from OnDrag. A card that gets a new sprite while still gray is
        // reset to white at normal scale.
        if (cardImgae.color.Equals(Color.gray))
        {
            SetCardImage(Color.white, Vector3.one);
        }
    }

    /// <summary>
    /// 카드 이미지를 반환한다.
    /// </summary>
    public Sprite GetCardImage()
    {
        return cardImgae.sprite;
    }

    public void SetActiveJockbo(bool _value, bool _isBad = false)
    {
        jockBoImages.gameObject.SetActive(_value);
        if (_value)
        {
            // Translucent yellow.
            jockBoImages.color = new Color(1.0f, 1.0f, 0.0f, 0.137f);
        }
    }

    public int GetHandType()
    {
        return cardHandsType;
    }

    public int GetCardHandIndex()
    {
        return cardIndex;
    }

    public void NonSwapAction()
    {
        // Restores the overlay state that OnDisable saved.
        SetActiveJockbo(backUpJockbo);
    }
}
