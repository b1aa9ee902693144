using System;
using FootbalTycoon.Enums;
using UnityEngine;

namespace FootbalTycoon.Services
{
    /// <summary>
    /// Movement rules shared by the mini-games' players.
    /// </summary>
    public static class MatchService
    {
        /// <summary>
        /// Nearest of the eight directions to an angle in degrees (0 = right, anticlockwise).
        /// </summary>
        public static PlayerAnimationDirection DirectionByAngle(float angle)
        {
            var normalized = (angle % 360f + 360f) % 360f;
            return (PlayerAnimationDirection) ((int) Math.Floor((normalized + 22.5f) / 45f) % 8);
        }

        /// <summary>
        /// Point an opponent runs to: the chaser goes for the ball, the interceptor for the spot
        /// between the ball and the player's target, the defender covers the goal, and the flexible
        /// one covers the goal while the first opponent is nearer the ball, else chases it.
        /// </summary>
        public static Vector2 RunBehaviour(RunOponentType type, Vector2 position, Vector2 ballPosition,
            Vector2 firstOponentPosition, Vector2 defencePosition, Vector2 targetPosition)
        {
            switch (type)
            {
                case RunOponentType.Chaser:
                    return ballPosition;
                case RunOponentType.Interceptor:
                    return Vector2.Lerp(ballPosition, targetPosition, 0.5f);
                case RunOponentType.Defender:
                    return Vector2.Lerp(defencePosition, ballPosition, 0.3f);
                default:
                    return Vector2.Distance(firstOponentPosition, ballPosition) < Vector2.Distance(position, ballPosition)
                        ? Vector2.Lerp(defencePosition, ballPosition, 0.5f)
                        : ballPosition;
            }
        }
    }
}
