// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Core.DataModel.DataObjects
{
    public partial class StandardDataObjectReplicator
    {
        /// <summary>Copies the source's objects of the given entity types (with their [Spec] values) into the target; the caller holds the locks.</summary>
        public void Replicate(IEnumerable<string> entityTypes)
        {
            var noMap = new Dictionary<DataContainerReference, DataContainerReference>();
            foreach (DataObject original in source.GetAllDataObjects().Where(o => entityTypes.Contains(o.EntityType)).ToList())
            {
                DataObject copy = (DataObject)Activator.CreateInstance(original.GetType(), BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { original.BaseName, target }, null);
                foreach (MemberInfo member in TypeSpec.GetSpecMembers(original.GetType()))
                {
                    var field = member as FieldInfo;
                    var property = member as PropertyInfo;
                    if (property != null && (!property.CanRead || !property.CanWrite)) continue;
                    object value = Map(field != null ? field.GetValue(original) : property.GetValue(original, null), noMap);
                    if (field != null) field.SetValue(copy, value);
                    else property.SetValue(copy, value, null);
                }
            }
        }
    }
}
