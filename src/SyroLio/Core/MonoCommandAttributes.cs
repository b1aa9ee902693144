/*
 * Marker and configuration attributes that commands and singletons read through reflection when
 * they are created or started.
 */
using System;

namespace SyroLio.Core
{
    public sealed class SingletonAttribute : System.Attribute
    {
        public SingletonAttribute()
        {

        }
    }

    /// <summary>
    /// MonoCommand.Execute reads this. Application scope parents the new host under the shared
    /// singleton object, which is kept across scene loads, and scene scope leaves the host at the
    /// root.
    /// </summary>
    public class MonoCommandScopeAttribute : System.Attribute
    {
        public readonly bool IsApplication;

        public MonoCommandScopeAttribute(bool application)
        {
            IsApplication = application;
        }
    }

    public sealed class MonoCommandScopeApplicationAttribute : MonoCommandScopeAttribute
    {
        public MonoCommandScopeApplicationAttribute()
            : base(true)
        {

        }
    }

    public sealed class MonoCommandScopeSceneAttribute : MonoCommandScopeAttribute
    {
        public MonoCommandScopeSceneAttribute()
            : base(false)
        {

        }
    }

    /// <summary>
    /// Execute keeps one host game object for each command type marked with this and reuses it
    /// until that object is destroyed.
    /// </summary>
    public sealed class MonoCommandCache : System.Attribute
    {
        public MonoCommandCache()
        {

        }
    }

    public abstract class MonoCommandTriggerAttribute : System.Attribute
    {
        protected MonoCommandTriggerAttribute()
        {

        }

        /// <summary>
        /// Called for each trigger on the command's type before its OnStart, with the same
        /// arguments.
        /// </summary>
        public virtual void OnCommandStart(MonoCommand command, object[] args)
        {
        }
    }

    /// <summary>
    /// Instance does not set up a MonoSingleton type marked with this, so Initialize must be called
    /// first, or Instance returns null.
    /// </summary>
    internal class CustomInitializedMonoAttribute : System.Attribute 
    {
        public CustomInitializedMonoAttribute()
        {
        }
    }

}
