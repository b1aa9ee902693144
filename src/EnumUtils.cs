using System;
using System.Collections.Generic;

/// <summary>
/// Enum values in declaration order, and attributes placed on single enum values.
/// </summary>
public static class EnumUtils
{
    public static List<T> GetValues<T>()
    {
        return new List<T>((T[]) Enum.GetValues(typeof(T)));
    }

    /// <summary>
    /// Null when the value has no such attribute.
    /// </summary>
    public static TAttribute GetAttribute<TAttribute>(Enum value) where TAttribute : Attribute
    {
        var field = value.GetType().GetField(value.ToString());
        return field == null ? null : (TAttribute) Attribute.GetCustomAttribute(field, typeof(TAttribute));
    }

    public static bool HasAttribute<TAttribute>(Enum value) where TAttribute : Attribute
    {
        return GetAttribute<TAttribute>(value) != null;
    }
}
