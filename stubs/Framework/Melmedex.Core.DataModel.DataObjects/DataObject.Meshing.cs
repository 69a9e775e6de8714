// Stand-in of the host framework (see README): plain working replacement, written from its callers (a data
// object's properties; 018 reads them of any property object).
using System.Collections.Generic;
using System.Reflection;

namespace Melmedex.Core.DataModel.DataObjects
{
    public abstract partial class PropertyObject
    {
        /// <summary>The values of the object's [Spec] members, by member name (what SetProperties takes); a data object's
        /// own lookup gives those it looks up, as the project's GetProperty does (017's inputs look up Enabled).</summary>
        public Melmedex.Utilities.Collections.ReadOnlyDictionary<string, object> GetProperties()
        {
            var values = new Dictionary<string, object>();
            DataObject data = this as DataObject;
            object looked;
            foreach (MemberInfo member in Melmedex.Core.DataSpecs.TypeSpec.GetSpecMembers(GetType()))
                values[member.Name] = data != null && data.DoPropertyLookup(member.Name, out looked) ? looked
                    : member is FieldInfo ? ((FieldInfo)member).GetValue(this) : ((PropertyInfo)member).GetValue(this, null);
            return new Melmedex.Utilities.Collections.ReadOnlyDictionary<string, object>(values);
        }
    }
}
