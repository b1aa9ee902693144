using System;

namespace SyroLio.UI
{
    /// <summary>
    /// Marks an MGComponentWithModel whose GameObject is active only while it has a model.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public sealed class ActivationWithModelAttribute : Attribute
    {
    }
}
