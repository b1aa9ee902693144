/*
 * Base types for cells of a cycled table. A cell subscribes to its container's scroll events when
 * Container is assigned and unsubscribes on release. The generic controller routes every model
 * change to a typed handler, and each cell model reports a controller Type.
 */
using SyroLio.Core;
using SyroLio.UI;
using System;
using UnityEngine;

namespace FootbalTycoon.Components.CycledTable
{
    public abstract class CycledTableCell : MGComponentWithModel<CycledTableCellModel>
    {
        private CycledTableController _container;

        public CycledTableController Container
        {
            get { return _container; }
            set
            {
                // Assign once per cell. Each assignment adds handlers to the given container, but
                // release removes them only from the container held at that time.
                _container = value;
                _container.ScrollOverrideActivated += OnContainerScrollOverrideActivated;
                _container.ScrollEnded += OnContainerScrollEnded;
            }
        }

        /// <summary>
        /// Public delegate field, settable by any code, left for subclasses or callers to invoke.
        /// </summary>
        public Action<bool> ScrollBlockSetActive;

        protected virtual void OnContainerScrollEnded()
        {

        }

        protected virtual void OnContainerScrollOverrideActivated()
        {

        }
    }

    public abstract class CycledTableCellController<T> : CycledTableCell where T : CycledTableCellModel
    {
        public T CellModel
        {
            // The cast throws InvalidCastException when Model holds a different
            // CycledTableCellModel subtype.
            get { return (T)Model; }
            set { Model = value; }
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();

            if(null != Container)
            {
                Container.ScrollOverrideActivated -= OnContainerScrollOverrideActivated;
                Container.ScrollEnded -= OnContainerScrollEnded;
            }
        }

        /// <seealso cref="SyroLio.UI.MGComponentWithModel{CycledTableCellModel}.OnModelChanged(CycledTableCellModel)"/>
        protected sealed override void OnModelChanged(CycledTableCellModel model)
        {
            // Sealed so subclasses only see the typed handler. It reads CellModel rather than
            // using the argument.
            OnCellModelChanged(CellModel);
        }

        protected abstract void OnCellModelChanged(T cellModel);
    }


    public abstract class CycledTableCellModel : Observable
    {
        /// <summary>
        /// Each concrete model must supply this Type.
        /// </summary>
        public abstract Type ControllerType { get; }
    }
}
