// Namespaces that files import without using anything from them.

namespace SyroLio.Core.Utils { }

namespace SyroLio.Core.Randomization.Percentages { }

namespace SyroLio.RTL { }

namespace SyroLio.Transactions { }

namespace SyroLio.NotificationCenter { }

namespace SyroLio.Localization { }

namespace SyroLio.MacawLocalization { }

namespace SyroLio.Enums { }

namespace SyroLio.Unity { }

namespace SyroLio.Network { }

namespace Stores { }

namespace UI.Game.Components.Windows.TourSessionResultsWindow { }
