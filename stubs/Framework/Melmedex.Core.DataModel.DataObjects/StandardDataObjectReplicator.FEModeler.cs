// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Reflection;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Core.DataModel.DataObjects
{
    public partial class StandardDataObjectReplicator
    {
        /// <summary>A new data object of the source object's type in the container; null leaves it out of the copy.</summary>
        public virtual DataObject CreateDataObject(DataObjectContainer inContainer, string type, string name, DataObject fromObject)
        {
            // A run-time object of an add-in's type made only from its spec (005's parameter adapter) is copied as such.
            if (fromObject is DynamicDataObject && fromObject.GetType().GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance,
                null, new[] { typeof(string), typeof(DataObjectContainer) }, null) == null) return ((DynamicDataObject)fromObject).CopyInto(inContainer);
            return (DataObject)Activator.CreateInstance(fromObject.GetType(), BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance,
                null, new object[] { name, inContainer }, null);
        }

        /// <summary>Copies the [Spec] values of the source object onto its copy, its references mapped as the replication maps them.</summary>
        public virtual void UpdateDataObject(DataObject destObj, DataObject srcObj)
        {
            foreach (MemberInfo member in TypeSpec.GetSpecMembers(srcObj.GetType()))
            {
                var field = member as FieldInfo;
                var property = member as PropertyInfo;
                if (field != null) field.SetValue(destObj, Map(field.GetValue(srcObj), containerMap));
                else if (property.CanRead && property.CanWrite) property.SetValue(destObj, Map(property.GetValue(srcObj, null), containerMap), null);
            }
        }
    }
}
