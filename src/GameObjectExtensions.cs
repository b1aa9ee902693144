using SyroLio.Core;
using UnityEngine;

/// <summary>
/// Game object shortcuts.
/// </summary>
public static class GameObjectExtensions
{
    /// <summary>
    /// The first T on the object itself or on one of its parents; null when there is none.
    /// </summary>
    public static T FindInParents<T>(this GameObject gameObject) where T : Component
    {
        for (var current = gameObject.transform; current != null; current = current.parent)
        {
            var component = current.GetComponent<T>();
            if (component != null)
                return component;
        }

        return null;
    }

    public static T ExecuteOn<T>(this GameObject gameObject, params object[] args) where T : MonoCommand, new()
    {
        return MonoCommand.ExecuteOn<T>(gameObject, args);
    }
}
