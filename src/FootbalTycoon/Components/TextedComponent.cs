using SyroLio.UI;
using UnityEngine;

namespace FootbalTycoon.Components
{
    /// <summary>
    /// Pairs a T with a text label.
    /// </summary>
    public abstract class TextedComponent<T> : MGComponent where T : Component
    {
    }
}
