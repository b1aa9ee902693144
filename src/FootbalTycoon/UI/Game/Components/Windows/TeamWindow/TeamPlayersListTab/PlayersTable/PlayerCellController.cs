/*
 * Fills one player row from its cell model and clears it for empty cells. Each redraw writes the
 * short role name, the line-up place marker, the name, the age, the fitness as a whole number and
 * the rating. It also toggles two indicators: one for the selected row and one for training still
 * being available.
 */
using FootbalTycoon.Enums;
using FootbalTycoon.UI.Components.Table;
using TMPro;
using UnityEngine;

namespace FootbalTycoon.UI.Game.Components.Windows.TeamWindow.TeamPlayersListTab.PlayersTable
{
	/// <summary>
	/// One player row of the squad and replace tables: role, name, age, fitness and rating; a
	/// substitute or reserve also shows that place.
	/// </summary>
	public sealed class PlayerCellController : TableCellController<PlayerCellModel>
	{
		[SerializeField] private TextMeshProUGUI _roleCaption;
		[SerializeField] private TextMeshProUGUI _positionCaption;
		[SerializeField] private TextMeshProUGUI _playerName;
		[SerializeField] private TextMeshProUGUI _age;
		[SerializeField] private TextMeshProUGUI _fitness;
		[SerializeField] private RatingIndicatorController _ratingIndicatorController;
		[SerializeField] private GameObject _activePlayerGameobject;
		[SerializeField] private GameObject _trainingIndicator;

		protected override void OnStart()
		{
			base.OnStart();

			// Called after base start, so the cell's click wiring is set before the table starts
			// using it.
			ReassignButtonClickHandler();
		}

		protected override void OnCellModelChanged(PlayerCellModel cellModel)
		{
			_roleCaption.text = cellModel.Player.Role.GetShortenedRoleName();
			// Main players show no marker; Sub shows the shortened Substitute name; any other
			// position, such as Reserve, shows the shortened Bench name.
			_positionCaption.text = cellModel.TeamPosition == TeamPosition.Main
				? string.Empty
				: (cellModel.TeamPosition == TeamPosition.Sub ? PlayerRole.Substitute : PlayerRole.Bench).GetShortenedRoleName();
			_playerName.text = cellModel.Player.ShortenedFullName;
			_age.text = cellModel.Player.CurrentAge.ToString();
			// The cast drops the fraction instead of rounding: fitness 87.9 shows as 87.
			_fitness.text = ((int)cellModel.Player.CurrentFitness).ToString();
			_ratingIndicatorController.SetRating(cellModel.Player.Rating);
			// The row highlight follows the model's IsSelected flag alone.
			_activePlayerGameobject.SetActive(cellModel.IsSelected);
			_trainingIndicator.SetActive(cellModel.IsTrainingAvailable);
		}

		protected override void OnApplyEmptyCellModel()
		{
			// Texts and both indicators are reset so a reused cell shows nothing from its previous
			// player.
			_roleCaption.text = string.Empty;
			_positionCaption.text = string.Empty;
			_playerName.text = string.Empty;
			_age.text = string.Empty;
			_fitness.text = string.Empty;
			_activePlayerGameobject.SetActive(false);
			_trainingIndicator.SetActive(false);
		}
	}
}
