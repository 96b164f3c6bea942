/*
 * Vertical version of LoopScrollRect: an item's size is its preferred height plus spacing, and the
 * scroll axis is y. UpdateItems adds an item at an edge of the content once the view comes within
 * 1 unit of that edge. It removes an item at an edge once the view is more than threshold inside
 * it. threshold grows to 1.1 times the largest item added, so a 100-unit item raises it to 110 and
 * a just-added item is not removed at once.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UnityEngine.UI
{
	public class LoopVerticalScrollRect : LoopScrollRect
	{
		protected override float GetSize(RectTransform item)
		{
			return LayoutUtility.GetPreferredHeight(item) + contentSpacing;
		}

		protected override float GetDimension(Vector2 vector)
		{
			return vector.y;
		}

		protected override Vector2 GetVector(float value)
		{
			return new Vector2(0, value);
		}
		
		protected override void Awake()
		{
			base.Awake ();
			directionSign = -1;
			// With a grid, only a fixed column count is supported, so that each row keeps a known
			// number of items.
			GridLayoutGroup layout = content.GetComponent<GridLayoutGroup>();
			if (layout != null) 
			{
				if(layout.constraint != GridLayoutGroup.Constraint.FixedColumnCount)
				{
					Debug.LogError("[LoopHorizontalScrollRect] unsupported GridLayoutGroup constraint");
				}
			}
		}

		protected override bool UpdateItems(Bounds viewBounds, Bounds contentBounds)
		{
			bool changed = false;
			if (viewBounds.min.y < contentBounds.min.y + 1)
			{
				float size = NewItemAtEnd();
				if (size > 0)
				{
					if (threshold < size)
					{
						threshold = size * 1.1f;
					}
					changed = true;
				}
			}
			else if (viewBounds.min.y > contentBounds.min.y + threshold)
			{
				float size = DeleteItemAtEnd();
				if (size > 0)
				{
					changed = true;
				}
			}
			
			if (viewBounds.max.y > contentBounds.max.y - 1)
			{
				float size = NewItemAtStart();
				if (size > 0) {
					if (threshold < size)
					{
						threshold = size * 1.1f;
					}
					changed = true;
				}
			}
			else if (viewBounds.max.y < contentBounds.max.y - threshold)
			{
				float size = DeleteItemAtStart();
				if (size > 0) {
					changed = true;
				}
			}
			return changed;
		}
	}
}
