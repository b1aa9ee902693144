/*
 * Renders one player row in the replace table: a role-coloured indicator, the shortened name, age,
 * rating and role abbreviation. Applying a model builds the role-to-sprite map first, because the
 * change handler that draws the row looks sprites up in it. An empty cell clears the text and
 * hides the player object.
 */
using System.Collections.Generic;
using FootbalTycoon.Domain;
using FootbalTycoon.Enums;
using FootbalTycoon.UI.Components.Table;
using FootbalTycoon.UI.Game.Components.Windows.TeamWindow.TeamPlayersListTab.PlayersTable;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace FootbalTycoon.UI.Game.Components.Windows.ReplaceWindow.ReplaceTable
{
	public sealed class ReplaceCellController : TableCellController<ReplaceCellModel>
	{
		[SerializeField] private Sprite _blueRoleIndicator;
		[SerializeField] private Sprite _greenRoleIndicator;
		[SerializeField] private Sprite _redRoleIndicator;
		[SerializeField] private Sprite _yellowRoleIndicator;
		[SerializeField] private Sprite _blackRoleIndicator;
		[SerializeField] private Image _roleImage;
		[SerializeField] private TextMeshProUGUI _roleCaption;
		[SerializeField] private TextMeshProUGUI _playerName;
		[SerializeField] private TextMeshProUGUI _age;
		[SerializeField] private RatingIndicatorController _ratingIndicatorController;
		[SerializeField] private GameObject _activePlayerGameobject;

		/// <summary>
		/// Built lazily from the serialized sprites the first time a model is applied.
		/// </summary>
		private Dictionary<PlayerRole, Sprite> _roleToIndicatorColorMap;

		protected override void OnStart()
		{
			base.OnStart();

			ReassignButtonClickHandler();
		}

		protected override void OnApplyModel(TableCellModel model)
		{
			base.OnApplyModel(model);

			// A null model leaves the cell as it was.
			if (model == null)
			{
				return;
			}

			if (_roleToIndicatorColorMap == null)
			{
				InitMap();
			}

			// Marks the model changed only after the map exists, since OnCellModelChanged reads
			// the map.
			model.SetChanged();
		}

		protected override void OnCellModelChanged(ReplaceCellModel cellModel)
		{
			// A model with no player leaves the previous contents on screen.
			if (cellModel.Player == null)
			{
				return;
			}

			// Throws KeyNotFoundException for any role missing from InitMap.
			_roleImage.sprite = _roleToIndicatorColorMap[cellModel.Player.Role];
			_playerName.text = cellModel.Player.ShortenedFullName;
			_age.text = cellModel.Player.CurrentAge.ToString();

			_ratingIndicatorController.SetRating(cellModel.Player.Rating);
			_roleCaption.text = cellModel.Player.Role.GetShortenedRoleName();
			_activePlayerGameobject.SetActive(true);

			if (cellModel.Player.Role != PlayerRole.Bench)
			{
				InitMap();
			}
		}

		protected override void OnApplyEmptyCellModel()
		{
			_playerName.text = string.Empty;
			_age.text = string.Empty;
			_roleCaption.text = string.Empty;
			_activePlayerGameobject.SetActive(false);
		}

		private void InitMap()
		{
			// Goalkeeper is blue, defenders green, midfielders yellow, striker red, and substitute
			// and bench black.
			_roleToIndicatorColorMap = new Dictionary<PlayerRole, Sprite>
			{
				{PlayerRole.GoalKeeper, _blueRoleIndicator},
				{PlayerRole.DefenderRight, _greenRoleIndicator},
				{PlayerRole.DefenderLeft, _greenRoleIndicator},
				{PlayerRole.DefenderCenter, _greenRoleIndicator},
				{PlayerRole.MiddlefieldRight, _yellowRoleIndicator},
				{PlayerRole.MiddlefieldLeft, _yellowRoleIndicator},
				{PlayerRole.MiddlefieldCenter, _yellowRoleIndicator},
				{PlayerRole.Striker, _redRoleIndicator},
				{PlayerRole.Substitute, _blackRoleIndicator},
				{PlayerRole.Bench, _blackRoleIndicator}
			};
		}
	}
}
