/*
 * Contract for a table cell that takes pointer-down events, reports whether it is focused, and
 * receives begin, drag and end calls.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace FootbalTycoon.UI.Components.Table
{
    public interface IDraggableCell : IPointerDownHandler
    {
        bool IsFocused { get; }

        void OnCellBeginDrag(PointerEventData eventData);

        void OnCellDrag(PointerEventData eventData);

        void OnCellEndDrag(PointerEventData eventData);
    }
}
