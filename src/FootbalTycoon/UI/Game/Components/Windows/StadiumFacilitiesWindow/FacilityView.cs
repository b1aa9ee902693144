using FootbalTycoon.Domain;
using FootbalTycoon.Enums;
using SyroLio.UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace FootbalTycoon.UI.Game.Components.Windows.StadiumFacilitiesWindow
{
	/// <summary>
	/// Icon of a facility with its level counter; facilities without an image counter show the icon
	/// only.
	/// </summary>
	public sealed class FacilityView : MGComponentWithModel<StadiumFacility>
	{
		[SerializeField] private Image _icon;
		[SerializeField] private TextMeshProUGUI _level;

		protected override void OnModelChanged(StadiumFacility model)
		{
			_icon.sprite = Resources.Load<Sprite>(model.Type.ToString());
			_level.gameObject.SetActive(model.Type.HasImageCounter());
			_level.text = model.Level.ToString();
		}
	}
}
