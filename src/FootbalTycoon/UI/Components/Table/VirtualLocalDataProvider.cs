/*
 * Serves table cells from a list held in memory. Each load copies a block of list entries into a
 * dictionary keyed by item index and hands it back at once.
 */
using System;
using System.Collections.Generic;

namespace FootbalTycoon.UI.Components.Table
{
    /// <summary>
    /// Data provider over a list of cell models held in memory; each loads from the list entry at
    /// its index.
    /// </summary>
    public class VirtualLocalDataProvider : VirtualDataProvider
    {
        #region Fields
        private readonly List<TableCellModel> _models;
        #endregion

        #region Class constructors
        public VirtualLocalDataProvider(int totalProvidableItemsQuantity,
                                        int loadableCompositeCellQuantity,
                                        int compositeCellCacheSize,
                                        int itemsPerCompositeCell,
                                        Type tableCellModelType,
                                        List<TableCellModel> models)
            : base(totalProvidableItemsQuantity, loadableCompositeCellQuantity, compositeCellCacheSize,
                   itemsPerCompositeCell, tableCellModelType)
        {
            // The list is kept as given and must hold at least TotalProvidableItemsQuantity
            // entries.
            _models = models;
        }
        #endregion

        #region VirtualDataProvider Class Members
        protected override void LoadElements(int startIndex)
        {
            var data = new Dictionary<int, object[]>();
            // The end is clamped to the total. For example, start 90, block 20 and total 100 loads
            // items 90 to 99, ten items.
            int endIndex = Math.Min(startIndex + LoadableItemsQuantity, TotalProvidableItemsQuantity);

            for (int i = startIndex; i < endIndex; i++)
            {
                // Each item's data is a one-element array holding its model.
                data.Add(i, new object[] { _models[i] });
            }

            // Completes synchronously, inside the same call.
            OnLoadCompleted(data.Count, data);
        }

        protected override void RemoveElements(int[] removalIndexArray)
        {
        }
        #endregion
    }
}
