// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.DataModel.DataObjects
{
    /// <summary>A data object that shows the properties of another object (the base of the typed adapters).</summary>
    public abstract partial class AdapterDataObject : DataObject
    {
        protected AdapterDataObject(string name, DataObjectContainer container) : base(name, container) { }

        private bool propertiesRefreshed, refreshing;

        /// <summary>The first read of a property fills the object's [Spec] members from its lookups (RefreshPropertyValues), as
        /// the host does before its first read: a copy made from another object's adapted object (017's parameters of a
        /// cell's sources) holds what the adapted object gives.</summary>
        internal void RefreshOnFirstRead()
        {
            if (propertiesRefreshed || refreshing) return;
            refreshing = true;
            try { RefreshPropertyValues(); propertiesRefreshed = true; }
            finally { refreshing = false; }
        }
    }
}
