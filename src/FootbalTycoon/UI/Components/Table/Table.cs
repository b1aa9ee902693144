using System;
using System.Collections.Generic;
using Prinovio;
using SyroLio.UI;
using UnityEngine;

namespace FootbalTycoon.UI.Components.Table
{
    /// <summary>
    /// Shows the items of a TableModel in a virtualized vertical list: each visible row is a
    /// composite cell whose cells get the models of the row's items.
    /// </summary>
    public sealed class Table : MGComponent, ITableViewDataSource
    {
        #region Fields
        [SerializeField] private VerticalTableView _view;

        private TableModel _model;
        private Type _measuredCellType;
        private Vector2 _cellSize;
        /// <summary>
        /// Row made to measure the row size, handed out as the next new row.
        /// </summary>
        private CompositeCell _spareCell;
        #endregion

        #region Events
        /// <summary>
        /// Occurs when a row comes into view, with the cells of its items.
        /// </summary>
        public event Action<IEnumerable<TableCell>> CellsBecameVisible;
        #endregion

        #region Properties
        public VerticalTableView View
        {
            get { return _view; }
        }

        /// <summary>
        /// Setting it reloads the table; null empties it.
        /// </summary>
        public TableModel Model
        {
            get { return _model; }
            set
            {
                _model = value;
                ReloadTable();
            }
        }
        #endregion

        #region Public Methods
        public void ReloadTable()
        {
            _view.ReloadData();
        }

        /// <summary>
        /// Cells of the items in the visible rows, top first.
        /// </summary>
        public IEnumerable<TableCell> GetVisibleViewsList()
        {
            var cells = new List<TableCell>();
            foreach (CompositeCell row in _view.VisibleCells)
            {
                foreach (var cell in row.CellArr)
                {
                    if (cell.gameObject.activeSelf)
                        cells.Add(cell);
                }
            }
            return cells;
        }
        #endregion

        #region ITableViewDataSource Members
        public int GetNumberOfCellsForTableView(TableViewBase tableView)
        {
            return _model != null ? _model.RowCount : 0;
        }

        public Vector2 GetSizeForCellInTableView(TableViewBase tableView, int index)
        {
            if (_measuredCellType != _model.CompositeCellType)
            {
                if (_spareCell != null)
                    Destroy(_spareCell.gameObject);

                _spareCell = CreateCompositeCell();
                _spareCell.gameObject.SetActive(false);
                _cellSize = ((RectTransform)_spareCell.transform).rect.size;
                _measuredCellType = _model.CompositeCellType;
            }

            return _cellSize;
        }

        /// <summary>
        /// Cells past the last item are hidden.
        /// </summary>
        public TableViewCell GetCellForIndexInTableView(TableViewBase tableView, int index)
        {
            var row = (CompositeCell)tableView.GetReusableCell(_model.CompositeCellType);
            if (row == null)
            {
                row = _spareCell != null ? _spareCell : CreateCompositeCell();
                row.gameObject.SetActive(true);
                _spareCell = null;
            }

            var visibleCells = new List<TableCell>();
            for (int i = 0; i < row.CellArr.Length; i++)
            {
                int itemIndex = index * _model.ItemsPerCompositeCell + i;
                var cell = row.CellArr[i];
                bool hasItem = i < _model.ItemsPerCompositeCell
                               && itemIndex < _model.DataProvider.TotalProvidableItemsQuantity;

                cell.gameObject.SetActive(hasItem);
                cell.Model = hasItem ? _model.DataProvider.GetCellModel(itemIndex) : null;

                if (hasItem)
                    visibleCells.Add(cell);
            }

            if (CellsBecameVisible != null)
                CellsBecameVisible(visibleCells);

            return row;
        }
        #endregion

        #region MGComponent Class Members
        /// <summary>
        /// A model set before the window subscribed fills the rows at once, so the rows already
        /// visible are announced again on the first frame.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();
            if (CellsBecameVisible != null)
                CellsBecameVisible(GetVisibleViewsList());
        }
        #endregion

        #region Private Methods
        private void Awake()
        {
            _view.DataSource = this;
        }

        /// <summary>
        /// A row without cells gets one per item of the cell controller named after it: an
        /// XCompositeCell holds XCellControllers.
        /// </summary>
        private CompositeCell CreateCompositeCell()
        {
            var row = (CompositeCell)PrefabFactory.CreateInstance(_model.CompositeCellType);
            row.transform.SetParent(transform, false);

            if (row.CellArr == null || row.CellArr.Length == 0)
            {
                var cellTypeName = _model.CompositeCellType.FullName.Replace("CompositeCell", "CellController");
                var cellType = _model.CompositeCellType.Assembly.GetType(cellTypeName);

                row.CellArr = new TableCell[_model.ItemsPerCompositeCell];
                for (int i = 0; i < row.CellArr.Length; i++)
                {
                    row.CellArr[i] = (TableCell)PrefabFactory.CreateInstance(cellType);
                    row.CellArr[i].transform.SetParent(row.transform, false);
                }
            }

            return row;
        }
        #endregion
    }
}
