using System;
using SyroLio.UI;
using UnityEngine;
using UnityEngine.EventSystems;

namespace FootbalTycoon.UI.Components.Table
{
    /// <summary>
    /// One item of a table row.
    /// </summary>
    public abstract class TableCell : MGComponentWithModel<TableCellModel>
    {
        #region Public Events
        public event Action<TableCell> Clicked;
        #endregion

        #region Protected Methods
        protected void OnClicked()
        {
            if (Clicked != null)
                Clicked(this);
        }
        #endregion
    }

    /// <summary>
    /// Table cell showing a model of type T; an empty cell is shown until the model has loaded.
    /// </summary>
    public abstract class TableCellController<T> : TableCell where T : TableCellModel
    {
        #region Fields
        [SerializeField] private ExtendedButton _button;
        #endregion

        #region Public Properties
        public T CellModel
        {
            get { return (T)Model; }
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Makes a click on the cell's button raise Clicked, once however often it is called.
        /// </summary>
        protected void ReassignButtonClickHandler()
        {
            _button.PointerClick.RemoveListener(OnButtonClicked);
            _button.PointerClick.AddListener(OnButtonClicked);
        }

        protected abstract void OnCellModelChanged(T cellModel);

        protected abstract void OnApplyEmptyCellModel();
        #endregion

        #region MGComponentWithModel Class Members
        protected override void OnApplyModel(TableCellModel model)
        {
            base.OnApplyModel(model);

            if (model == null || !model.IsLoaded)
                OnApplyEmptyCellModel();
        }

        protected sealed override void OnModelChanged(TableCellModel model)
        {
            if (model.IsLoaded)
                OnCellModelChanged(CellModel);
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();

            if (_button != null)
                _button.PointerClick.RemoveListener(OnButtonClicked);
        }
        #endregion

        #region Private Methods
        private void OnButtonClicked(PointerEventData eventData)
        {
            OnClicked();
        }
        #endregion
    }
}
