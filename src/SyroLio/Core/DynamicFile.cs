/*
 * Base for a file loaded from a WWW request. Setting IsLoaded raises Updated with the file.
 * Subclasses supply Load.
 */
using System;
using UnityEngine;

namespace SyroLio.Core
{
    public abstract class DynamicFile
    {
        public event Action<DynamicFile> Updated;

        public string FileName;
        public string Path;
        public bool IsLoaded
        {
            get
            {
                return _loaded;
            }
            set
            {
                _loaded = value;
                // Raised on every assignment, even when the value does not change.
                if (Updated != null)
                {
                    Updated(this);
                }
            }
        }

        private bool _loaded = false;

        public abstract void Load(WWW www);
    }
}
