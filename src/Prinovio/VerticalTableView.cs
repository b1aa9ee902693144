/*
 * Vertically scrolling table on TableViewBase: a lazily filled prefix sum of row heights maps a
 * scroll offset to visible rows by binary search, and two empty layout elements above and below
 * the visible cells fill in the height of all other rows. scrollY counts down from the top and is
 * mirrored into the ScrollRect.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

namespace Prinovio
{
    public class VerticalTableView : TableViewBase
    {
        private UnityEngine.UI.LayoutElement m_topScrollRectDynamicFiller;
        private UnityEngine.UI.LayoutElement m_bottomScrollRectDynamicFiller;

        public VerticalTableView()
        {
        }

        public float scrollY
        {
            get { return m_scrollY; }
            set
            {
                if (isEmpty)
                    return;

                // The cap is the top edge of the last row: heights 50, 30, 20 give 100 - 20 = 80.
                value = UnityEngine.Mathf.Clamp(value, 0, GetScrollYForRow(m_cellSizes.Length - 1, true));
                if (m_scrollY != value)
                {
                    m_scrollY = value;
                    m_requiresRefresh = true;
                    // The normalised position is 1 at the top, so it is inverted: 20 of a
                    // scrollableHeight of 80 gives 0.75.
                    float fraction = value/scrollableHeight;
                    ScrollRect.verticalNormalizedPosition = 1 - fraction;
                }
            }
        }

        /// <summary>
        /// The sum through row is its bottom edge; above subtracts the row's own height for its top
        /// edge, so heights 50, 30, 20 give 80 or 50 for row 1.
        /// </summary>
        public float GetScrollYForRow(int row, bool above)
        {
            float y = CalculateContentHeightToIndex(row);
            if (above)
                y -= m_cellSizes[row].y;
            return y;
        }

        public override bool IsContentExceedingTableSize(Vector2 tableSize)
        {
            // Needs more than a 10% margin: a 400-high table counts as exceeded only above 440.
            return (ScrollRect.content.sizeDelta.y > tableSize.y * 1.1f);
        }

        protected override void Awake()
        {
            base.Awake();
            m_topScrollRectDynamicFiller = CreateEmptyScrollRectDynamicFillerElement("TopScrollRectDynamicFiller");
            m_topScrollRectDynamicFiller.transform.SetParent(ScrollRect.content, false);

            m_bottomScrollRectDynamicFiller = CreateEmptyScrollRectDynamicFillerElement("BottomScrollRectDynamicFiller");
            m_bottomScrollRectDynamicFiller.transform.SetParent(ScrollRect.content, false);
        }

        protected override void UpdateScrollRectDynamicFillerElements()
        {
            float runningHeight = 0;

            for (int i = 0; i < m_visibleCellRange.from; ++i)
            {
                runningHeight += m_cellSizes[i].y;
            }
            m_topScrollRectDynamicFiller.preferredHeight = runningHeight;

            for (int i = m_visibleCellRange.from; i <= m_visibleCellRange.Last(); ++i)
            {
                runningHeight += m_cellSizes[i].y;
            }

            // The bottom filler gets what the content height leaves after rows above and visible
            // rows: heights 50, 30, 20, 40, rows 1 to 2 visible and content 140 give 50 on top and
            // 40 below.
            float combinedHeightOfCellsBelow = (ScrollRect.content.rect.height - runningHeight);
            m_bottomScrollRectDynamicFiller.preferredHeight = combinedHeightOfCellsBelow;
        }

        protected override Range CalculateCurrentVisibleCellRange()
        {
            float firstVisibleY = UnityEngine.Mathf.Max(m_scrollY, 0);
            float lastVisibleY = m_scrollY + (transform as RectTransform).rect.height;

            int firstVisibleIndex = FindIndexOfRowAtY(firstVisibleY);
            int lastVisibleIndex = FindIndexOfRowAtY(lastVisibleY);

            // Range takes a start and a count: cumulative 50, 80, 100, 140, scrollY 60 and a
            // 50-high view give rows 1 to 3, Range(1, 3).
            return new Range(firstVisibleIndex, lastVisibleIndex-firstVisibleIndex+1);
        }

        protected override float CalculateContentHeightToIndex(int index)
        {
            // Sums up to m_cleanCumulativeIndex are reused as they are, -1 meaning none, and the
            // loop extends them only as far as index; after a cell height changes that index must
            // be lowered first or stale sums come back.
            float cumulativeHeight = m_cleanCumulativeIndex >= 0 ? m_cumulativeCellHeights[m_cleanCumulativeIndex] : 0;
            while (m_cleanCumulativeIndex < index)
            {
                m_cleanCumulativeIndex++;
                float cellHeight = m_cellSizes[m_cleanCumulativeIndex].y;
                m_cumulativeCellHeights[m_cleanCumulativeIndex] = cellHeight + cumulativeHeight;
                cumulativeHeight = m_cumulativeCellHeights[m_cleanCumulativeIndex];
            }
            return m_cumulativeCellHeights[index];
        }

        protected override float CalculateContentWidthToIndex(int index)
        {
            return TableContentWidth;
        }

        private int FindIndexOfRowAtY(float y)
        {
            return FindIndexOfRowAtY(y, 0, (m_cumulativeCellHeights.Length-1));
        }

        /// <summary>
        /// Finds the lowest row whose running height is at least y, filling the sum cache along the
        /// way; a y on a boundary picks the upper row and a y past the end gives the last row.
        /// </summary>
        private int FindIndexOfRowAtY(float y, int startIndex, int endIndex)
        {
            if (startIndex >= endIndex)   //all that's left in this range is the answer
                return startIndex;

            int middleIndex = (startIndex + endIndex) / 2;
            if (CalculateContentHeightToIndex(middleIndex) >= y)
                return FindIndexOfRowAtY(y, startIndex, middleIndex);
            return FindIndexOfRowAtY(y, middleIndex + 1, endIndex);
        }
    }
}
