/*
 * Holds a cycled table's cell models and current index, and each time the index is set it derives
 * the left and right neighbour indices with wrap-around over the full list length. ActualCellCount
 * is stored separately and is what the controller uses to bound dragging.
 */
using System.Collections.Generic;
using SyroLio.Core;

namespace FootbalTycoon.Components.CycledTable {
    public sealed class CycledTableModel : Observable {
        public int LeftCellIndex;
        public int RightCellIndex;
        public List<CycledTableCellModel> CellModelsList;
        private int _frontCellIndex;

        public CycledTableModel(List<CycledTableCellModel> cellModelsList, int actualCellCount) {
            CellModelsList = cellModelsList;
            // CellModelsList must be assigned first, because setting the index reads its count.
            CurrentIndex = 0;
            ActualCellCount = actualCellCount;
        }

        public int CurrentIndex {
            get => _frontCellIndex;
            set => SetCurrentIndex(value);
        }

        /// <summary>
        /// Builds a new list on every read.
        /// </summary>
        public List<int> ActiveCells => new List<int> {CurrentIndex, LeftCellIndex, RightCellIndex};
        public int TotalCellCount => CellModelsList.Count;
        public int ActualCellCount {get; private set; }

        /// <summary>
        /// Out-of-range values jump to the opposite end rather than wrapping by modulo. With 5
        /// cells, 5 or 7 gives front 0, left 4, right 1, and -1 gives front 4, left 3, right 0.
        /// With one cell, all three indices are 0.
        /// </summary>
        private void SetCurrentIndex(int value) {
            _frontCellIndex = value;
            
            if (value >= TotalCellCount) {
                _frontCellIndex = 0;
            }

            if (value < 0) {
                _frontCellIndex = TotalCellCount - 1;
            }

            LeftCellIndex = _frontCellIndex - 1;
            if (LeftCellIndex < 0) {
                LeftCellIndex = TotalCellCount - 1;
            }

            RightCellIndex = _frontCellIndex + 1;
            if (RightCellIndex >= TotalCellCount) {
                RightCellIndex = 0;
            }
        }
    }
}
