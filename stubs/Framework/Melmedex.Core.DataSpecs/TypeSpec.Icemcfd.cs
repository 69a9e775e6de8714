// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Melmedex.Core.DataSpecs
{
    public partial class TypeSpec
    {
        /// <summary>The members of a dynamic object's spec, by name.</summary>
        public Dictionary<string, DataSpec> DynamicMembers { get; set; }

        /// <summary>The spec of one member: its value type and usage.</summary>
        public DataSpec GetMember(string name)
        {
            DataSpec dynamic;
            if (DynamicMembers != null && DynamicMembers.TryGetValue(name, out dynamic)) return dynamic;
            MemberInfo member = GetSpecMembers(SystemType).FirstOrDefault(m => m.Name == name);
            if (member == null) throw new KeyNotFoundException(AbstractTypeString + " has no member " + name + ".");
            SpecAttribute spec = (SpecAttribute)System.Attribute.GetCustomAttribute(member, typeof(SpecAttribute));
            return new DataSpec(member is FieldInfo ? ((FieldInfo)member).FieldType : ((PropertyInfo)member).PropertyType) { Usage = spec.Usage };
        }
    }
}
