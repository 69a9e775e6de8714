// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;

namespace Melmedex.Core.DataSpecs
{
    public partial class TypeSpec : StructSpec
    {
        private static readonly ConcurrentDictionary<Type, TypeSpec> shared = new ConcurrentDictionary<Type, TypeSpec>();
        private readonly ConcurrentDictionary<string, DataSpec> members = new ConcurrentDictionary<string, DataSpec>();

        /// <summary>The type spec shared by the objects of the class.</summary>
        public static TypeSpec Of(Type type)
        {
            return shared.GetOrAdd(type, t => new TypeSpec(t, t.Name));
        }

        /// <summary>The spec of the [Spec] member: an OptionSpec for a string[] member, a DataReferenceSpec or ListSpec of
        /// references for a reference or a list of them, else a DataSpec of its value type (a
        /// type made at run time has the specs set on it).</summary>
        public override DataSpec GetMember(string name)
        {
            DataSpec dynamic;
            if (DynamicMembers != null && DynamicMembers.TryGetValue(name, out dynamic)) return dynamic;
            if (SystemType == null) return base.GetMember(name);
            return members.GetOrAdd(name, n =>
            {
                MemberInfo member = GetSpecMembers(SystemType).FirstOrDefault(m => m.Name == n);
                if (member == null) return null;
                Type valueType = member is FieldInfo ? ((FieldInfo)member).FieldType : ((PropertyInfo)member).PropertyType;
                // A reference's spec is a reference spec, a list of references' a list spec of them (017 skips such members
                // when it copies a chart's properties to its duplicate).
                if (valueType == typeof(Melmedex.Core.DataModel.DataReference) || valueType == typeof(System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference>))
                    return ElementSpecs.Of(valueType);
                return valueType == typeof(string[]) ? new OptionSpec() : new DataSpec(valueType);
            });
        }
    }
}
