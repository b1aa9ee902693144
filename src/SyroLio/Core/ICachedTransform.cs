/*
 * Exposes a Transform through a read-only property named CachedTransform.
 */
using UnityEngine;

namespace SyroLio.Core
{
    public interface ICachedTransform
    {
        Transform CachedTransform { get; }
    }
}
