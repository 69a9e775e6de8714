// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Melmedex.Core.Persistence;

namespace Melmedex.Core.DataModel.DataObjects
{
    public abstract partial class DataObject
    {
        /// <summary>Called once the object is read back from a saved project.</summary>
        protected virtual void OnLoad(PersistenceContext context) { }

        /// <summary>The value of a member of the object, by its name.</summary>
        public object GetPropertyValue(string name)
        {
            MemberInfo member = GetType().GetMember(name, BindingFlags.Public | BindingFlags.Instance).FirstOrDefault();
            FieldInfo field = member as FieldInfo;
            if (field != null) return field.GetValue(this);
            PropertyInfo property = member as PropertyInfo;
            if (property != null) return property.GetValue(this, null);
            throw new System.MissingMemberException(GetType().Name, name);
        }

        /// <summary>A member of the object, or of the spec of an object defined at run time.</summary>
        public object GetProperty(string name)
        {
            DynamicDataObject dynamic = this as DynamicDataObject;
            return dynamic != null ? dynamic.GetDynamicProperty(name) : GetPropertyValue(name);
        }

        protected void SignalModified(params string[] memberNames)
        {
            SignalPropertyChanges(memberNames);
        }

        public void SignalPropertyChanges(IEnumerable<string> propertyNames)
        {
            SignalPropertyChanges(propertyNames.ToArray());
        }
    }
}
