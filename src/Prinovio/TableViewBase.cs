using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using Range = UnityEngine.SocialPlatforms.Range;

namespace Prinovio
{
    /// <summary>
    /// Virtualized list over a ScrollRect: only the rows in the visible range are in the content,
    /// between two filler elements standing in for the rows before and after them. Rows leaving
    /// the range are kept for reuse. Subclasses lay the rows out along their axis.
    /// </summary>
    public abstract class TableViewBase : MonoBehaviour
    {
        #region Fields
        [SerializeField] private ScrollRect _scrollRect;

        /// <summary>
        /// Distance in pixels from the top of the content to the top of the view.
        /// </summary>
        protected float m_scrollY;
        protected bool isEmpty = true;
        protected Vector2[] m_cellSizes = new Vector2[0];
        protected bool m_requiresRefresh;

        /// <summary>
        /// How much taller the content is than the view.
        /// </summary>
        protected float scrollableHeight;
        protected Range m_visibleCellRange;

        /// <summary>
        /// Last index of m_cumulativeCellHeights that is filled in; -1 after a reload.
        /// </summary>
        protected int m_cleanCumulativeIndex = -1;
        protected float[] m_cumulativeCellHeights = new float[0];

        private readonly Dictionary<int, TableViewCell> _visibleCells = new Dictionary<int, TableViewCell>();
        private readonly List<TableViewCell> _reusableCells = new List<TableViewCell>();
        private Transform _reusableCellContainer;
        #endregion

        #region Properties
        public ITableViewDataSource DataSource { get; set; }

        public ScrollRect ScrollRect
        {
            get { return _scrollRect; }
        }

        /// <summary>
        /// Rows in the visible range, top first.
        /// </summary>
        public List<TableViewCell> VisibleCells
        {
            get
            {
                var cells = new List<TableViewCell>();
                for (int i = m_visibleCellRange.from; i <= m_visibleCellRange.Last(); i++)
                {
                    cells.Add(_visibleCells[i]);
                }
                return cells;
            }
        }

        protected float TableContentWidth
        {
            get { return ((RectTransform)transform).rect.width; }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Asks the data source again for the rows and their sizes and shows the visible ones.
        /// </summary>
        public void ReloadData()
        {
            foreach (var index in new List<int>(_visibleCells.Keys))
            {
                HideCell(index);
            }
            m_visibleCellRange = new Range(0, 0);

            int count = DataSource != null ? DataSource.GetNumberOfCellsForTableView(this) : 0;
            isEmpty = count == 0;
            m_cellSizes = new Vector2[count];
            for (int i = 0; i < count; i++)
            {
                m_cellSizes[i] = DataSource.GetSizeForCellInTableView(this, i);
            }

            m_cumulativeCellHeights = new float[count];
            m_cleanCumulativeIndex = -1;

            var contentSize = isEmpty
                ? Vector2.zero
                : new Vector2(CalculateContentWidthToIndex(count - 1), CalculateContentHeightToIndex(count - 1));
            ScrollRect.content.sizeDelta = contentSize;
            scrollableHeight = contentSize.y - ((RectTransform)transform).rect.height;
            m_scrollY = ScrollRect.content.anchoredPosition.y;

            RefreshVisibleCells();
        }

        /// <summary>
        /// A row of the given type that scrolled out of view, or null when there is none.
        /// </summary>
        public TableViewCell GetReusableCell(Type cellType)
        {
            var cell = _reusableCells.Find(c => c.GetType() == cellType);
            if (cell != null)
                _reusableCells.Remove(cell);
            return cell;
        }

        public abstract bool IsContentExceedingTableSize(Vector2 tableSize);
        #endregion

        #region Protected Methods
        protected virtual void Awake()
        {
            ScrollRect.onValueChanged.AddListener(OnScrollRectValueChanged);

            _reusableCellContainer = new GameObject("ReusableCells").transform;
            _reusableCellContainer.SetParent(transform, false);
            _reusableCellContainer.gameObject.SetActive(false);
        }

        protected LayoutElement CreateEmptyScrollRectDynamicFillerElement(string name)
        {
            return new GameObject(name).AddComponent<LayoutElement>();
        }

        protected abstract void UpdateScrollRectDynamicFillerElements();

        protected abstract Range CalculateCurrentVisibleCellRange();

        /// <summary>
        /// Height of the rows up to and including index.
        /// </summary>
        protected abstract float CalculateContentHeightToIndex(int index);

        /// <summary>
        /// Width of the rows up to and including index.
        /// </summary>
        protected abstract float CalculateContentWidthToIndex(int index);
        #endregion

        #region Private Methods
        private void LateUpdate()
        {
            if (m_requiresRefresh)
                RefreshVisibleCells();
        }

        private void OnScrollRectValueChanged(Vector2 normalizedPosition)
        {
            m_scrollY = ScrollRect.content.anchoredPosition.y;
            m_requiresRefresh = true;
        }

        /// <summary>
        /// Rows leaving the visible range are put aside; rows entering it come from the data
        /// source and take their place in order after the top filler, the content's first child.
        /// </summary>
        private void RefreshVisibleCells()
        {
            m_requiresRefresh = false;

            var range = isEmpty ? new Range(0, 0) : CalculateCurrentVisibleCellRange();
            foreach (var index in new List<int>(_visibleCells.Keys))
            {
                if (index < range.from || index > range.Last())
                    HideCell(index);
            }
            m_visibleCellRange = range;

            for (int i = range.from; i <= range.Last(); i++)
            {
                if (_visibleCells.ContainsKey(i))
                    continue;

                var cell = DataSource.GetCellForIndexInTableView(this, i);
                cell.transform.SetParent(ScrollRect.content, false);
                cell.transform.SetSiblingIndex(1 + i - range.from);
                _visibleCells.Add(i, cell);
            }

            UpdateScrollRectDynamicFillerElements();
        }

        private void HideCell(int index)
        {
            var cell = _visibleCells[index];
            _visibleCells.Remove(index);
            cell.transform.SetParent(_reusableCellContainer, false);
            _reusableCells.Add(cell);
        }
        #endregion
    }
}
