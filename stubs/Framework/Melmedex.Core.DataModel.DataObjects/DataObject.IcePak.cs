// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Core.DataModel.DataObjects
{
    public abstract partial class DataObject
    {

        /// <summary>A new object's [Spec] members start with their Default where one is given.</summary>
        private void ApplySpecDefaults()
        {
            foreach (MemberInfo member in Melmedex.Core.DataSpecs.TypeSpec.GetSpecMembers(GetType()))
            {
                SpecAttribute spec = (SpecAttribute)Attribute.GetCustomAttribute(member, typeof(SpecAttribute));
                var field = member as FieldInfo;
                var property = member as PropertyInfo;
                Type type = field != null ? field.FieldType : property.PropertyType;
                // A quantity's default is written as its text ("0.6 [kg s^-1]").
                object value = spec.Default is string && type == typeof(Melmedex.Core.Units.Quantity) ? new Melmedex.Core.Units.Quantity((string)spec.Default) : spec.Default;
                // A whole number given as a real member's default (Default = 1 on a double) is that number.
                if (value != null && !type.IsInstanceOfType(value) && type.IsPrimitive && value.GetType().IsPrimitive)
                    value = Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
                if (value == null || !type.IsInstanceOfType(value)) continue;
                if (field != null) field.SetValue(this, value);
                else if (property.CanWrite) property.SetValue(this, value, null);
            }
        }

        /// <summary>Sets the [Spec] members named (by member name or label) in the dictionary; other names are left out.</summary>
        public void SetProperties(IDictionary<string, object> values)
        {
            foreach (MemberInfo member in Melmedex.Core.DataSpecs.TypeSpec.GetSpecMembers(GetType()))
            {
                SpecAttribute spec = (SpecAttribute)Attribute.GetCustomAttribute(member, typeof(SpecAttribute));
                object value;
                if (!values.TryGetValue(member.Name, out value) && (spec.Label == null || !values.TryGetValue(spec.Label, out value))) continue;
                Type type = member is FieldInfo ? ((FieldInfo)member).FieldType : ((PropertyInfo)member).PropertyType;
                if (value != null && !type.IsInstanceOfType(value)) value = Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
                // A collection member is never left null: set to nothing, it is empty.
                if (value == null && (typeof(System.Collections.IList).IsAssignableFrom(type) || typeof(System.Collections.IDictionary).IsAssignableFrom(type)) && !type.IsArray && !type.IsAbstract && !type.IsInterface)
                    value = Activator.CreateInstance(type);
                if (member is FieldInfo) ((FieldInfo)member).SetValue(this, value);
                else ((PropertyInfo)member).SetValue(this, value, null);
            }
            // A dynamic object's properties are those of its spec.
            DynamicDataObject dynamic = this as DynamicDataObject;
            if (dynamic != null)
                foreach (KeyValuePair<string, object> value in values)
                    if (dynamic.Spec.Members.ContainsKey(value.Key)) dynamic.SetDynamicProperty(value.Key, value.Value);
        }
    }
}
