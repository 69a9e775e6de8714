// Stand-in of the host framework (see README): written from part 017's calls.
using System;
using System.Linq;
using System.Reflection;

namespace Melmedex.Core.DataModel.DataObjects
{
    public abstract partial class PropertyObject
    {
        /// <summary>Reads the [Spec] member of that name (a data object also reads its dynamic and looked-up properties).</summary>
        public virtual object GetProperty(string property)
        {
            MemberInfo member = GetType().GetMember(property, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).FirstOrDefault(m => m is FieldInfo || m is PropertyInfo);
            if (member == null) throw new MissingMemberException(GetType().Name, property);
            return member is FieldInfo ? ((FieldInfo)member).GetValue(this) : ((PropertyInfo)member).GetValue(this, null);
        }

        public T GetProperty<T>(string property)
        {
            return (T)GetProperty(property);
        }
    }
}
