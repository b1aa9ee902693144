using System;
using UnityEngine;

/// <summary>
/// Plane geometry with angles in degrees, counter-clockwise from the x axis.
/// </summary>
public static class VectorUtils
{
    public static Vector2 PointByAngleAndDistance(this Vector2 from, float angle, float distance)
    {
        var radians = angle * Math.PI / 180.0;
        return new Vector2(from.x + (float) Math.Cos(radians) * distance, from.y + (float) Math.Sin(radians) * distance);
    }

    /// <summary>
    /// The direction from a to b, from -180 to 180.
    /// </summary>
    public static float TwoPointsAngle(this Vector2 a, Vector2 b)
    {
        return (float) (Math.Atan2(b.y - a.y, b.x - a.x) * 180.0 / Math.PI);
    }

    public static Vector2 ToVector2(this Vector3 vector)
    {
        return new Vector2(vector.x, vector.y);
    }
}
