// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Melmedex.Core.DataSpecs
{
    public partial class TypeSpec
    {
        /// <summary>The spec of one member: its name and usage.</summary>
        public virtual DataSpec GetMember(string name)
        {
            MemberInfo member = GetSpecMembers(SystemType).FirstOrDefault(m => m.Name == name);
            if (member == null) throw new KeyNotFoundException(AbstractTypeString + " has no member " + name + ".");
            SpecAttribute spec = (SpecAttribute)System.Attribute.GetCustomAttribute(member, typeof(SpecAttribute));
            return new DataSpec(name) { Usage = spec.Usage };
        }
    }
}
