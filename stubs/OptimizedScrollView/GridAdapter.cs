// Stand-in for the Optimized ScrollView Adapter package's grid (frame8...GridView): one live cell per item in the ScrollRect's content, without the package's recycling.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace frame8.ScrollRectItemsAdapter.Util.GridView
{
    [Serializable]
    public class GridParams
    {
        public ScrollRect scrollRect;
        public RectTransform cellPrefab;

        protected virtual void InitNonSerializedData() { }

        internal void Init() { InitNonSerializedData(); }
    }

    public class CellViewsHolder
    {
        public RectTransform root;
        public RectTransform views;
        public int itemIndex;

        public virtual void CollectViews() { views = GetViews(); }

        protected virtual RectTransform GetViews() { return root; }
    }

    public abstract class GridAdapter<TParams, TCellVH> where TParams : GridParams where TCellVH : CellViewsHolder, new()
    {
        protected TParams _Params;
        readonly List<TCellVH> cells = new List<TCellVH>();

        public virtual void Init(TParams parameters)
        {
            _Params = parameters;
            parameters.Init();
        }

        public virtual void ChangeItemCountTo(int count)
        {
            while (cells.Count > count)
            {
                UnityEngine.Object.Destroy(cells[cells.Count - 1].root.gameObject);
                cells.RemoveAt(cells.Count - 1);
            }
            while (cells.Count < count)
            {
                TCellVH cell = new TCellVH { root = UnityEngine.Object.Instantiate(_Params.cellPrefab, _Params.scrollRect.content) };
                cell.root.gameObject.SetActive(true);
                cell.CollectViews();
                cells.Add(cell);
            }
            // Every cell is refreshed on each count change. The package only binds the cells that
            // are in view.
            for (int i = 0; i < cells.Count; i++)
            {
                cells[i].itemIndex = i;
                UpdateCellViewsHolder(cells[i]);
            }
        }

        public virtual void Dispose()
        {
            foreach (TCellVH cell in cells)
                if (cell.root != null) UnityEngine.Object.Destroy(cell.root.gameObject);
            cells.Clear();
        }

        protected abstract void UpdateCellViewsHolder(TCellVH viewsHolder);
    }
}
