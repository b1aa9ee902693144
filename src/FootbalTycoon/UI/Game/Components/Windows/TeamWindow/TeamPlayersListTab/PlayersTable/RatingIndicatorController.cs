using SyroLio.UI;
using UnityEngine;
using UnityEngine.UI;

namespace FootbalTycoon.UI.Game.Components.Windows.TeamWindow.TeamPlayersListTab.PlayersTable
{
	/// <summary>
	/// Row of star images; a rating of N shows the first N stars.
	/// </summary>
	public sealed class RatingIndicatorController : MGComponent
	{
		[SerializeField] private Image[] _stars;

		public void SetRating(int rating)
		{
			for (int i = 0; i < _stars.Length; i++)
			{
				_stars[i].gameObject.SetActive(i < rating);
			}
		}
	}
}
