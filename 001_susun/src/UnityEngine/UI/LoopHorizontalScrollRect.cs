/*
 * LoopScrollRect for a horizontal list: it supplies the x-axis size, dimension and offset vector.
 * UpdateItems adds or removes cells at each end so the content keeps covering the viewport.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UnityEngine.UI
{
    /// <summary>
    /// LoopHorizontalScrollRect is inherited from LoopScrollRect
    /// Usage please refer to the comments in LoopScrollRect
    /// </summary>
    public class LoopHorizontalScrollRect : LoopScrollRect
    {
        protected override float GetSize(RectTransform item)
        {
            // A cell's extent is its preferred width plus spacing, e.g. 100 + 10 = 110.
            return LayoutUtility.GetPreferredWidth(item) + contentSpacing;
        }

        protected override float GetDimension(Vector2 vector)
        {
            return vector.x;
        }

        protected override Vector2 GetVector(float value)
        {
            // The value is placed on x and negated.
            return new Vector2(-value, 0);
        }

        protected override void Awake()
        {
            base.Awake();
            directionSign = +1;

            // Only a FixedRowCount grid is supported; any other constraint just logs an error, and
            // setup continues.
            GridLayoutGroup layout = content.GetComponent<GridLayoutGroup>();
            if (layout != null && layout.constraint != GridLayoutGroup.Constraint.FixedRowCount)
            {
                Debug.LogError("[LoopHorizontalScrollRect] unsupported GridLayoutGroup constraint");
            }

        }

        protected override bool UpdateItems(Bounds viewBounds, Bounds contentBounds)
        {
            bool changed = false;
            // The view's right edge is past the content's, so a cell is added at the end.
            if (viewBounds.max.x > contentBounds.max.x)
            {
                float size = NewItemAtEnd();
                if (size > 0)
                {
                    // don't have enough items
                    // increase threshold to delete items
                    if (threshold < size) threshold = size * 1.1f;

                    changed = true;
                }
            }
            else if (viewBounds.max.x < contentBounds.max.x - threshold)
            {
                float size = DeleteItemAtEnd();
                if (size > 0) changed = true;
            }

            // The left edge repeats the same add and remove rules against the content's start.
            if (viewBounds.min.x < contentBounds.min.x)
            {
                float size = NewItemAtStart();
                if (size > 0)
                {
                    // don't have enough items
                    // increase threshold to delete items
                    if (threshold < size) threshold = size * 1.1f;

                    changed = true;
                }
            }
            else if (viewBounds.min.x > contentBounds.min.x + threshold)
            {
                float size = DeleteItemAtStart();
                if (size > 0) changed = true;
            }

            // True when any cell was added or removed in this pass.
            return changed;
        }
    }
}
