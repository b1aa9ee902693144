// Namespaces that files import without using anything from them.

namespace SyroLio.Core.Utils { }

namespace SyroLio.Core.Randomization.Percentages { }

namespace SyroLio.RTL { }

namespace SyroLio.Transactions { }

namespace SyroLio.NotificationCenter { }

namespace SyroLio.Localization { }

namespace SyroLio.Localisation { }

namespace SyroLio.MacawLocalization { }

namespace SyroLio.Enums { }

namespace SyroLio.Unity { }

namespace SyroLio.Network { }

namespace Stores { }

namespace UI.Game.Components.Windows.TourSessionResultsWindow { }

namespace FootbalTycoon.Audio { }

namespace FootbalTycoon.Data { }

namespace FootbalTycoon.Domain.Model { }

namespace FootbalTycoon.Enums.GeneratedEnums { }

namespace FootbalTycoon.Facebook { }

namespace FootbalTycoon.GameLogic.Tasks { }

namespace FootbalTycoon.Gameplay.Events { }

namespace FootbalTycoon.Global.Transactions { }

namespace FootbalTycoon.Helpers.Extensions { }

namespace FootbalTycoon.Managers.Sounds { }

namespace FootbalTycoon.Models.Config { }

namespace FootbalTycoon.Network.Models { }

namespace FootbalTycoon.Notifications { }

namespace FootbalTycoon.Components.Purchasing { }

namespace FootbalTycoon.Components.Video { }

namespace FootbalTycoon.UI.Components.Banner { }

namespace FootbalTycoon.UI.Components.Notifications { }

namespace FootbalTycoon.UI.Components.PlayerView { }

namespace FootbalTycoon.UI.Components.PopUps { }

namespace FootbalTycoon.UI.Components.Purchasing.Tabs { }

namespace FootbalTycoon.UI.Components.Rating { }

namespace FootbalTycoon.UI.Components.Tabs.Header { }

namespace FootbalTycoon.UI.Components.Videos { }

namespace FootbalTycoon.UI.Components.Windows { }

namespace FootbalTycoon.UI.CustomScroll { }

namespace FootbalTycoon.UI.Game.Tabs.StadiumFacilities { }

namespace FootbalTycoon.UI.Game.Components.PopUps.PracticeRewardPopUp { }

namespace FootbalTycoon.UI.Game.Components.Windows.BuildGridWindow { }

namespace FootbalTycoon.UI.Game.Components.Windows.CoffeeShopWindow { }

namespace FootbalTycoon.UI.Game.Components.Windows.MainScreenWindow.EffectsPanel { }

namespace FootbalTycoon.UI.Game.Components.Windows.ServicesWindow.ServicesTable { }

namespace FootbalTycoon.UI.Game.Components.Windows.Stadium.App.Core.Models.StadiumFacilities { }

namespace FootbalTycoon.UI.Game.Components.Windows.TeamCardWindow { }

namespace FootbalTycoon.UI.Game.Components.Windows.TrophiesWindow { }

namespace FootbalTycoon.UI.Game.Components.Windows.TrophyWindow { }

namespace FootbalTycoon.UI.Game.Components.Windows.TutorialWindow.Types { }

namespace FootbalTycoon.UI.Game.Components.Windows.UserPommesWindow { }

namespace FootbalTycoon.Localisation { }
