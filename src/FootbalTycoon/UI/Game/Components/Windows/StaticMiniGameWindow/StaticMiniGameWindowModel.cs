using FootbalTycoon.Enums;
using SyroLio.Core;
using UnityEngine;

namespace FootbalTycoon.UI.Game.Components.Windows.StaticMiniGameWindow
{
    /// <summary>
    /// A set-piece shot: the pitch, both teams' colours and the weather, plus the aim the player
    /// drags (ArrowAngle in degrees, ArrowPower from 0 to 1).
    /// </summary>
    public sealed class StaticMiniGameWindowModel : Observable
    {
        public int FieldIndex;
        public Color PlayerColor;
        public Color OponentColor;
        public StaticMiniGameType Type;
        public bool Snow;

        public float ArrowAngle { get; set; }
        public float ArrowPower { get; set; }

        public static StaticMiniGameWindowModel CreateStaticMiniGameWindowModel(int fieldTypeId, Color playerColor,
            Color oponentColor, StaticMiniGameType type, bool snow)
        {
            var model = new StaticMiniGameWindowModel();
            model.FieldIndex = fieldTypeId;
            model.PlayerColor = playerColor;
            model.OponentColor = oponentColor;
            model.Type = type;
            model.Snow = snow;
            return model;
        }
    }
}
