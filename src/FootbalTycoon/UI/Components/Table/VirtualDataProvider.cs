using System;
using System.Collections.Generic;
using SyroLio.Core;

namespace FootbalTycoon.UI.Components.Table
{
    /// <summary>
    /// Gives the cell models of a table, loading the items a page at a time and keeping a limited
    /// number of them. A page holds loadableCompositeCellQuantity rows, the cache
    /// compositeCellCacheSize rows.
    /// </summary>
    public abstract class VirtualDataProvider
    {
        #region Fields
        private readonly Dictionary<int, TableCellModel> _cache = new Dictionary<int, TableCellModel>();
        private readonly int _cacheCapacity;
        private readonly Type _tableCellModelType;
        #endregion

        #region Events
        /// <summary>
        /// Occurs after loaded data was put into the cell models.
        /// </summary>
        public event Action DataUpdated;
        #endregion

        #region Class constructors
        protected VirtualDataProvider(int totalProvidableItemsQuantity,
                                      int loadableCompositeCellQuantity,
                                      int compositeCellCacheSize,
                                      int itemsPerCompositeCell,
                                      Type tableCellModelType)
        {
            TotalProvidableItemsQuantity = totalProvidableItemsQuantity;
            LoadableItemsQuantity = Math.Max(1, loadableCompositeCellQuantity * itemsPerCompositeCell);
            _cacheCapacity = compositeCellCacheSize * itemsPerCompositeCell;
            _tableCellModelType = tableCellModelType;
        }
        #endregion

        #region Properties
        public int TotalProvidableItemsQuantity { get; protected set; }

        /// <summary>
        /// Items in one page, the most LoadElements is asked for at once.
        /// </summary>
        protected int LoadableItemsQuantity { get; private set; }
        #endregion

        #region Public Methods
        /// <summary>
        /// The model of the item at index. A model not yet cached comes back empty, and the page
        /// holding it is requested; it fills when that page has loaded.
        /// </summary>
        public TableCellModel GetCellModel(int index)
        {
            TableCellModel model;
            if (_cache.TryGetValue(index, out model))
                return model;

            int startIndex = index - index % LoadableItemsQuantity;
            int endIndex = Math.Min(startIndex + LoadableItemsQuantity, TotalProvidableItemsQuantity);
            for (int i = startIndex; i < endIndex; i++)
            {
                if (!_cache.ContainsKey(i))
                    _cache.Add(i, CreateCellModel());
            }

            model = _cache[index];
            TrimCache(startIndex);
            LoadElements(startIndex);
            return model;
        }

        /// <summary>
        /// Drops every cached model, so each item is loaded again when next shown.
        /// </summary>
        public void ClearCache()
        {
            _cache.Clear();
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Loads the page starting at startIndex and passes it to OnLoadCompleted, at once or
        /// later.
        /// </summary>
        protected abstract void LoadElements(int startIndex);

        /// <summary>
        /// Calls for items dropped from the cache.
        /// </summary>
        protected abstract void RemoveElements(int[] removalIndexArray);

        /// <summary>
        /// Hands loaded items to their cell models.
        /// </summary>
        /// <param name="count">Number of items loaded</param>
        /// <param name="data">Data of each loaded item by its index</param>
        protected void OnLoadCompleted(int count, Dictionary<int, object[]> data)
        {
            foreach (var item in data)
            {
                TableCellModel model;
                if (!_cache.TryGetValue(item.Key, out model))
                {
                    model = CreateCellModel();
                    _cache.Add(item.Key, model);
                }

                model.LoadModelData(item.Value);
            }

            DataUpdated.SafeInvoke();
        }
        #endregion

        #region Private Methods
        private TableCellModel CreateCellModel()
        {
            return (TableCellModel)Activator.CreateInstance(_tableCellModelType);
        }

        /// <summary>
        /// Over capacity, the items farthest from the page being loaded are dropped first.
        /// </summary>
        private void TrimCache(int startIndex)
        {
            if (_cache.Count <= _cacheCapacity)
                return;

            var indexes = new List<int>(_cache.Keys);
            indexes.Sort((a, b) => Math.Abs(b - startIndex).CompareTo(Math.Abs(a - startIndex)));
            var removalIndexArray = indexes.GetRange(0, _cache.Count - _cacheCapacity).ToArray();

            foreach (var index in removalIndexArray)
            {
                _cache.Remove(index);
            }

            RemoveElements(removalIndexArray);
        }
        #endregion
    }
}
