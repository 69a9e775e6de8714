// Stand-in of the host framework (see README): plain working replacement, written from the EngineeringData callers.
using System;

namespace Melmedex.Core.DataModel.DataObjects
{
    /// <summary>A data object that stands for an object of the add-in's own model, its AdaptedObject.</summary>
    public abstract partial class TypedAdapterDataObject<T> : AdapterDataObject, IDisposable
    {
        protected TypedAdapterDataObject(T adaptedObject, string name, DataObjectContainer container)
            : this(adaptedObject, name, container, false, true) { }

        protected TypedAdapterDataObject(T adaptedObject, string name, DataObjectContainer container, bool allowNoObject, bool allowDtorControl)
            : base(name, container)
        {
            AdaptedObject = adaptedObject;
        }

        public T AdaptedObject { get; private set; }

        internal override bool HoldsAdaptedObject { get { return AdaptedObject != null; } }

        /// <summary>Puts back the adapted object, e.g. after an undo.</summary>
        protected void RestoreAdaptedObject(T adaptedObject) { AdaptedObject = adaptedObject; }

        protected virtual bool IsNullObject(T adaptedObject) { return adaptedObject == null; }

        /// <summary>Sets the object's properties from the adapted object.</summary>
        protected virtual void AssignDefaultPropertyValues() { RefreshPropertyValues(); }

        /// <summary>The object itself, or its adapted object, as the interface asked for.</summary>
        public override TInterface Bind<TInterface>() { return this as TInterface ?? AdaptedObject as TInterface; }

        public virtual void Dispose() { }
    }
}
