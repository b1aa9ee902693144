/*
 * Builds the luxury window's model from a UserProfile. It copies the user's popularity level and
 * points at creation time, so the controller can later animate from these values to the profile's
 * newer ones. Every owned luxury item is wrapped in a LuxuryItemCellModel and handed to a
 * VirtualLocalDataProvider for the table.
 */
using System.Collections.Generic;
using LinqTools;
using FootbalTycoon.Domain;
using FootbalTycoon.UI.Components.Table;
using FootbalTycoon.UI.Game.Components.Windows.LuxuryWindow.LuxuryTable;
using SyroLio.Core;

namespace FootbalTycoon.UI.Game.Components.Windows.LuxuryWindow
{
	public sealed class LuxuryWindowModel : Observable
	{
		public VirtualLocalDataProvider LuxuryItemTableDataProvider;
		public UserProfile     User;
		public int             PopularityLevel;
		public int             PopularityPoints;

		public static LuxuryWindowModel CreateLuxuryWindowModel(UserProfile userProfile)
		{
			LuxuryWindowModel model = new LuxuryWindowModel();
			model.User = userProfile;
			model.PopularityLevel = userProfile.PopularityLevel;
			model.PopularityPoints = userProfile.PopularityPoints;
			// Each item becomes one cell model, cast to the base type the provider takes. The
			// list's count is passed as the provider's first three arguments.
			List<TableCellModel> luxuryItemCellModels = userProfile.LuxuryItems.Select(l => new LuxuryItemCellModel(l)).Cast<TableCellModel>().ToList();
			model.LuxuryItemTableDataProvider = new VirtualLocalDataProvider(luxuryItemCellModels.Count, luxuryItemCellModels.Count, luxuryItemCellModels.Count, 3, typeof(LuxuryItemCellModel), luxuryItemCellModels);

			return model;
		}
	}
}
