/*
 * Fills one team panel of the pre-match screen from a Team model each time the model changes. The
 * name goes through the configured format, and the jersey back and pattern are tinted with the
 * colours found at their indexes in the configured jersey palette.
 */
using FootbalTycoon.Domain;
using SyroLio.UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace FootbalTycoon.UI.Game.Components.Windows.GamePreparationWindow
{
    /// <summary>
    /// One side of a match: the team's name and kit colours.
    /// </summary>
    public sealed class GameTeamController : MGComponentWithModel<Team>
    {
        [SerializeField]
        private TextMeshProUGUI _teamName;
        [SerializeField]
        private Image _jerseyBack;
        [SerializeField]
        private Image _jerseyPattern;

        protected override void OnModelChanged(Team model)
        {
            _teamName.text = string.Format(AppConfig.Texts.GamePreparationScreen.TeamNameFormat, model.Name);
            // ColorIndex is used directly as the lookup into JerseyColors, so an index outside
            // that collection throws instead of picking a colour.
            _jerseyBack.color = AppConfig.Colors.JerseyColors[model.Jersey.BackColor.ColorIndex];
            _jerseyPattern.color = AppConfig.Colors.JerseyColors[model.Jersey.PatternColor.ColorIndex];
        }
    }
}
