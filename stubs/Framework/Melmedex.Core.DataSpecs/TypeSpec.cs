// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Melmedex.Core.DataSpecs
{
    /// <summary>Describes the class behind an entity type: its system type and its [Spec] members.</summary>
    public partial class TypeSpec
    {
        public TypeSpec(Type systemType, string abstractTypeString)
        {
            SystemType = systemType;
            AbstractTypeString = abstractTypeString;
        }

        public Type SystemType { get; private set; }
        public string AbstractTypeString { get; private set; }

        public static IEnumerable<MemberInfo> GetSpecMembers(Type type)
        {
            return type.GetMembers(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                .Where(m => (m is FieldInfo || m is PropertyInfo) && Attribute.IsDefined(m, typeof(SpecAttribute)));
        }

        public bool HasMember(string name)
        {
            return SystemType != null && GetSpecMembers(SystemType).Any(m => m.Name == name);
        }
    }
}
