// Stand-in for LoopScrollRect (UnityEngine.UI), the third-party base of the project's
// LoopHorizontalScrollRect and LoopVerticalScrollRect: a scroll list that keeps cells for items
// [start, end) under its content and tells each cell its item with SendMessage("ScrollCellIndex", i).
// Nothing is drawn, so the view holds every item: RefillCells and RefreshCells fill up to totalCount,
// and each frame gives cells to the items the list has grown by, as the engine's layout pass does.
// Cells come from the cell pool on this object or below it: the component with GetObjectFromPool and
// ReturnObjectToPool (the project's LoopScrollPool), called by name.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class LoopScrollRect : UIBehaviour
    {
        public int totalCount;
        public RectTransform content;
        protected float threshold = 0;
        protected int directionSign = 0;
        int itemTypeStart, itemTypeEnd;
        float m_VerticalNormalizedPosition;
        Vector2 velocity;
        MonoBehaviour pool;

        protected abstract float GetSize(RectTransform item);
        protected abstract float GetDimension(Vector2 vector);
        protected abstract Vector2 GetVector(float value);
        protected abstract bool UpdateItems(Bounds viewBounds, Bounds contentBounds);

        protected float contentSpacing
        {
            get
            {
                HorizontalOrVerticalLayoutGroup layout = content.GetComponent<HorizontalOrVerticalLayoutGroup>();
                return layout != null ? layout.spacing : 0;
            }
        }

        public float verticalNormalizedPosition
        {
            get { return m_VerticalNormalizedPosition; }
            set { m_VerticalNormalizedPosition = System.Math.Clamp(value, 0f, 1f); }
        }

        public void StopMovement() { velocity = Vector2.zero; }

        // Back to no items: the cells go back to the pool.
        public void ClearCells()
        {
            itemTypeStart = itemTypeEnd = totalCount = 0;
            foreach (Transform cell in content.children.ToArray()) ReturnCell(cell);
        }

        public void RefillCells(int offset = 0)
        {
            StopMovement();
            foreach (Transform cell in content.children.ToArray()) ReturnCell(cell);
            itemTypeStart = itemTypeEnd = offset;
            Fill();
        }

        // The cells there are told their items again; those past totalCount go back to the pool.
        public void RefreshCells()
        {
            itemTypeEnd = itemTypeStart;
            foreach (Transform cell in content.children.ToArray())
            {
                if (itemTypeEnd < totalCount) cell.gameObject.SendMessage("ScrollCellIndex", itemTypeEnd++);
                else ReturnCell(cell);
            }
            Fill();
        }

        // One item fewer: the list shows the items left.
        public void RemoveOneCell()
        {
            if (totalCount <= 0) return;
            totalCount--;
            RefreshCells();
        }

        void Update() { Fill(); }

        void Fill()
        {
            while (itemTypeEnd < totalCount)
            {
                int before = itemTypeEnd;
                NewItemAtEnd();
                if (itemTypeEnd == before) break;
            }
        }

        protected float NewItemAtStart()
        {
            if (itemTypeStart <= 0) return 0;
            RectTransform cell = NewCell(itemTypeStart - 1);
            if (cell == null) return 0;
            itemTypeStart--;
            cell.SetAsFirstSibling();
            return GetSize(cell);
        }

        protected float NewItemAtEnd()
        {
            if (itemTypeEnd >= totalCount) return 0;
            RectTransform cell = NewCell(itemTypeEnd);
            if (cell == null) return 0;
            itemTypeEnd++;
            return GetSize(cell);
        }

        protected float DeleteItemAtStart()
        {
            if (content.childCount == 0) return 0;
            Transform cell = content.GetChild(0);
            float size = cell is RectTransform rt ? GetSize(rt) : 0;
            ReturnCell(cell);
            itemTypeStart++;
            return size;
        }

        protected float DeleteItemAtEnd()
        {
            if (content.childCount == 0) return 0;
            Transform cell = content.GetChild(content.childCount - 1);
            float size = cell is RectTransform rt ? GetSize(rt) : 0;
            ReturnCell(cell);
            itemTypeEnd--;
            return size;
        }

        RectTransform NewCell(int index)
        {
            GameObject cell = CallPool("GetObjectFromPool") as GameObject;
            if (cell == null) return null;
            cell.transform.SetParent(content, false);
            cell.SetActive(true);
            cell.SendMessage("ScrollCellIndex", index);
            return cell.transform as RectTransform ?? cell.AddComponent<RectTransform>();
        }

        void ReturnCell(Transform cell) { CallPool("ReturnObjectToPool", cell.gameObject); }

        object CallPool(string method, params object[] args)
        {
            if (pool == null)
                foreach (MonoBehaviour mb in GetComponentsInChildren<MonoBehaviour>(true))
                    if (Engine.FindMethod(mb.GetType(), "GetObjectFromPool", 0) != null) { pool = mb; break; }
            if (pool == null)
            {
                Debug.LogError("[LoopScrollRect] no cell pool under " + name);
                return null;
            }
            System.Reflection.MethodInfo m = Engine.FindMethod(pool.GetType(), method, args.Length);
            return m == null ? null : Engine.Invoke(m, pool, args);
        }
    }
}
