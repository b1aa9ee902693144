/*
 * Serves the replace table's cell models from a list the caller owns, exposing only the first
 * AvailableModelsCount entries.
 */
using System;
using System.Collections.Generic;
using FootbalTycoon.UI.Components.Table;

namespace FootbalTycoon.UI.Game.Components.Windows.ReplaceWindow.ReplaceTable
{
	public sealed class ReplaceDataProvider : VirtualDataProvider
	{
		private readonly List<TableCellModel> _tableCellModels;
		/// <summary>
		/// Backing field for AvailableModelsCount; writing it directly skips the
		/// TotalProvidableItemsQuantity update.
		/// </summary>
		public int _availableModelsCount;
		
		/// <summary>
		/// Starts with zero providable items, so no rows exist until AvailableModelsCount is set.
		/// </summary>
		public ReplaceDataProvider(int loadableCompositeCellQuantity,
					   int compositeCellCacheSize,
					   int itemsPerCompositeCell,
					   Type tableCellModelType,
					   List<TableCellModel> tableCellModels
		) : base(0, loadableCompositeCellQuantity, compositeCellCacheSize, itemsPerCompositeCell, tableCellModelType)
		{
			this._tableCellModels = tableCellModels;
		}

		public int AvailableModelsCount
		{
			get { return _availableModelsCount; }
			set
			{
				_availableModelsCount = value;
				// Keeps the base provider's total in step, so the table knows how many rows exist.
				TotalProvidableItemsQuantity = _availableModelsCount;
			}
		}
		
		protected override void LoadElements(int startIndex)
		{
			var data = new Dictionary<int, object[]>();

			// Returns every available model on each call, whatever startIndex is. The list must
			// hold at least AvailableModelsCount entries or indexing throws.
			for (int i = 0; i < AvailableModelsCount; i++)
			{
				data.Add(i, new object[] { _tableCellModels[i] });
			}

			OnLoadCompleted(AvailableModelsCount, data);
		}

		protected override void RemoveElements(int[] removalIndexArray)
		{
		}

		public void InsertReplaceCellModel(int index, ReplaceCellModel replaceCellModel)
		{
			this._tableCellModels.Insert(index,replaceCellModel);
			AvailableModelsCount++;
			// Clears cached cells because every model after index has shifted by one.
			ClearCache();
		}
	}
}
