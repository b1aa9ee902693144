/*
 * Holds the settings for one one-on-one mini-game run: pitch index, the two team colours and
 * whether it snows. The static factory is the one place that builds it, setting all four public
 * fields in one call.
 */
using SyroLio.Core;
using UnityEngine;

namespace FootbalTycoon.UI.Game.Components.Windows.OneOnOneMiniGameWindow
{
    /// <summary>
    /// A one-on-one run: the pitch, both teams' colours and the weather.
    /// </summary>
    public sealed class OneOnOneMiniGameWindowModel : Observable
    {
        public int FieldIndex;
        public Color PlayerColor;
        public Color OponentColor;
        public bool Snow;

        /// <summary>
        /// The fieldTypeId argument is stored as FieldIndex; the fields stay public and can be
        /// changed after creation.
        /// </summary>
        public static OneOnOneMiniGameWindowModel CreateOneOnOneMiniGameWindowModel(int fieldTypeId, Color playerColor,
            Color oponentColor, bool snow)
        {
            var model = new OneOnOneMiniGameWindowModel();
            model.FieldIndex = fieldTypeId;
            model.PlayerColor = playerColor;
            model.OponentColor = oponentColor;
            model.Snow = snow;
            return model;
        }
    }
}
