using System;
using System.Collections.Generic;
using FootbalTycoon.UI.Components.Table;

namespace FootbalTycoon.UI.Game.Components.Windows.GameResultWindow.MatchEventsTable
{
	/// <summary>
	/// Supplies the match-event rows from a list held in memory. Only the first
	/// AvailableModelsCount rows are shown, so raising it reveals the next event.
	/// </summary>
	public sealed class MatchEventsDataProvider : VirtualDataProvider
	{
		private readonly List<TableCellModel> _tableCellModels;
		private int _availableModelsCount;

		public MatchEventsDataProvider(int loadableCompositeCellQuantity,
					   int compositeCellCacheSize,
					   int itemsPerCompositeCell,
					   Type tableCellModelType,
					   List<TableCellModel> tableCellModels
		) : base(0, loadableCompositeCellQuantity, compositeCellCacheSize, itemsPerCompositeCell, tableCellModelType)
		{
			_tableCellModels = tableCellModels;
		}

		public int AvailableModelsCount
		{
			get { return _availableModelsCount; }
			set
			{
				_availableModelsCount = value;
				TotalProvidableItemsQuantity = _availableModelsCount;
			}
		}

		protected override void LoadElements(int startIndex)
		{
			var data = new Dictionary<int, object[]>();

			for (int i = 0; i < AvailableModelsCount; i++)
			{
				data.Add(i, new object[] { _tableCellModels[i] });
			}

			OnLoadCompleted(AvailableModelsCount, data);
		}

		protected override void RemoveElements(int[] removalIndexArray)
		{
		}

		/// <summary>
		/// Inserts the row at index; the cached rows are dropped, since those after it have moved.
		/// </summary>
		public void InsertMatchEventCellModel(int index, MatchEventCellModel matchEventCellModel)
		{
			_tableCellModels.Insert(index, matchEventCellModel);
			ClearCache();
		}
	}
}
