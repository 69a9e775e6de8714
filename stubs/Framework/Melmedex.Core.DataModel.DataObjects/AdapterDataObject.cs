// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.DataModel.DataObjects
{
    /// <summary>A data object that shows the properties of another object (the base of the typed adapters).</summary>
    public abstract partial class AdapterDataObject : DataObject
    {
        protected AdapterDataObject(string name, DataObjectContainer container) : base(name, container) { }

        private bool refreshing;

        /// <summary>Each read of a property fills the object's [Spec] members from its lookups (RefreshPropertyValues), as the
        /// host does (017's TriggerRefreshPropertyValues reads DisplayText to refresh a table after each evaluation): a copy made
        /// from another object's adapted object (017's parameters of a cell's sources) holds what the adapted object gives, a
        /// table its adapted table's DimRow/DimCol.</summary>
        internal void RefreshOnRead()
        {
            if (refreshing) return;
            refreshing = true;
            try { RefreshPropertyValues(); }
            finally { refreshing = false; }
        }

        /// <summary>Told that properties changed, the adapter reads those [Spec] members again from its lookups (017 signals
        /// its model's SolveStatus after a run and then reads its field), leaving a member whose lookup gives another type.</summary>
        internal void RefreshSignalled(string[] propertyNames)
        {
            if (refreshing) return;
            foreach (System.Reflection.MemberInfo member in Melmedex.Core.DataSpecs.TypeSpec.GetSpecMembers(GetType()))
            {
                object value;
                if (System.Array.IndexOf(propertyNames, member.Name) < 0 || !DoPropertyLookup(member.Name, out value)) continue;
                var field = member as System.Reflection.FieldInfo;
                var property = member as System.Reflection.PropertyInfo;
                if (value != null && !(field != null ? field.FieldType : property.PropertyType).IsInstanceOfType(value)) continue;
                if (field != null && !field.IsInitOnly) field.SetValue(this, value);
                else if (property != null && property.CanWrite) property.SetValue(this, value, null);
            }
        }
    }
}
