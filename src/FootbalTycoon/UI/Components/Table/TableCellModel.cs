using SyroLio.Core;

namespace FootbalTycoon.UI.Components.Table
{
    /// <summary>
    /// Model of one table cell. A data provider creates it empty and fills it once its data has
    /// loaded.
    /// </summary>
    public abstract class TableCellModel : Observable
    {
        #region Properties
        public bool IsLoaded { get; private set; }
        #endregion

        #region Methods
        internal void LoadModelData(object[] data)
        {
            OnModelDataWasLoaded(data);
            IsLoaded = true;
            SetChanged();
        }

        /// <summary>
        /// Takes the loaded data; data[0] is the item the provider loaded for this cell.
        /// </summary>
        protected abstract void OnModelDataWasLoaded(params object[] data);
        #endregion
    }
}
