using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 카드이동시에 나오는 스크립트
/// 드래그 영역처리 및 확인용 스크립트
/// </summary>
public class CardObjectBound : MonoBehaviour
{
    /// <summary>
    /// 카드 이미지
    /// </summary>
    [SerializeField]
    private Image cardImage;

    private Bounds cardBounds;

    public Image CardImage { get { return cardImage; } }

    public Bounds CardBounds { get { return this.cardBounds; } }

    public void UpdateBounds()
    {
        // Shrunk to 80% of the image size, so hits are tested over a smaller area than the copy
        // draws. Must be called after every move.
        cardBounds = new Bounds(transform.position,
                                    (Vector3)
                                        (this.cardImage.rectTransform.sizeDelta * 0.8f));
    }
}
