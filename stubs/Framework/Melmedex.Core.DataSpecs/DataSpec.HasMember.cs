// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Globalization;

namespace Melmedex.Core.DataSpecs
{
    public partial class DataSpec
    {
        /// <summary>Whether the spec (of an entity type) has a member spec of that name; a value's spec has none.</summary>
        public virtual bool HasMember(string name)
        {
            return MemberSpecOf(name) != null;
        }

        /// <summary>The member spec of that name; null where the spec has none.</summary>
        public DataSpec MemberSpecOf(string name)
        {
            DataSpec member;
            if (members.TryGetValue(name, out member)) return member;
            var entity = this as Melmedex.Core.DataModel.DataEntitySpec;
            return entity != null && entity.Members.TryGetValue(name, out member) ? member : null;
        }

        /// <summary>The value converted to the spec's value type (text is parsed invariantly).</summary>
        public virtual object ConvertToImplementationType(object value, IExecutionContext context)
        {
            if (value == null || ValueType == null || ValueType.IsInstanceOfType(value)) return value;
            if (ValueType.IsEnum) return Enum.Parse(ValueType, Convert.ToString(value, CultureInfo.InvariantCulture));
            return Convert.ChangeType(value, ValueType, CultureInfo.InvariantCulture);
        }

        /// <summary>The name of the spec's kind (its class without "Spec"), by which property edit actions are registered.</summary>
        public string TypeString
        {
            get
            {
                Type type = GetType();
                while (type.Assembly != typeof(DataSpec).Assembly) type = type.BaseType;
                string name = type.Name;
                int tick = name.IndexOf('`');
                if (tick >= 0) name = name.Substring(0, tick);
                return name.EndsWith("Spec") ? name.Substring(0, name.Length - 4) : name;
            }
        }
    }
}
