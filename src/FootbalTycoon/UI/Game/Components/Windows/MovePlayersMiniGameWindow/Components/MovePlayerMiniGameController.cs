/*
 * A UI element the player can drag. Between begin-drag and end-drag it follows the pointer,
 * converted through the main camera's ScreenToWorldPoint with depth flattened to zero. When the
 * drag ends it is placed at the final pointer point and raises OnPlayerMoved with its local
 * position and itself.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System;
using SyroLio.Core;
using SyroLio.UI;

namespace FootbalTycoon.UI.Game.Components.Windows.MovePlayersMiniGameWindow.Components
{
	public class MovePlayerMiniGameController : MGComponent, IBeginDragHandler, IDragHandler, IEndDragHandler
	{
		public event Action<Vector3, MovePlayerMiniGameController> OnPlayerMoved;

		private RectTransform rectTransform;

		public GameObject Target;


		public void Awake()
		{
			rectTransform = GetComponent<RectTransform>();
		}

		/// <summary>
		/// Prevents OnDrag and OnEndDrag from acting unless OnBeginDrag was received first.
		/// </summary>
		private bool _isDragging;

		public void OnBeginDrag(PointerEventData eventData)
		{
			_isDragging = true;
		}

		public void OnDrag(PointerEventData eventData)
		{
			if (!_isDragging)
			{
				return;
			}

			var mouseOnWorld = Camera.main.ScreenToWorldPoint(eventData.position);
			// World z is zeroed first, then local z is zeroed too, since a parent transform can
			// still leave a nonzero local depth.
			transform.position = new Vector3(mouseOnWorld.x, mouseOnWorld.y, 0);
			transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, 0);
		}

		public void OnEndDrag(PointerEventData eventData)
		{
			if (!_isDragging)
			{
				return;
			}

			_isDragging = false;
			var mouseOnWorld = Camera.main.ScreenToWorldPoint(eventData.position);
			transform.position = new Vector3(mouseOnWorld.x, mouseOnWorld.y, 0);
			transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, 0);
			OnPlayerMoved.Invoke(transform.localPosition, this);
		}
	}
}
