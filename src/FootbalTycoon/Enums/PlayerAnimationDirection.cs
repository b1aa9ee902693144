/*
 * Eight directions counter-clockwise from Right in 45-degree steps, valued 0 to 7.
 */
namespace FootbalTycoon.Enums
{
    public enum PlayerAnimationDirection
    {
        Right,
        TopRight,
        Top,
        TopLeft,
        Left,
        BotLeft,
        Bot,
        BotRight
    }
}
