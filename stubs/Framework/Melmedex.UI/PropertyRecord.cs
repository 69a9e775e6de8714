// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;

namespace Melmedex.UI
{
    /// <summary>A row of the properties view: the property, its spec and its shown values.</summary>
    public partial class PropertyRecord
    {
        public PropertyRecord(DataReference entity, DataSpec spec, string memberName, string[] values, bool isReadOnly, int position)
        {
            Entity = entity;
            Spec = spec;
            MemberName = memberName;
            Values = values;
            IsReadOnly = isReadOnly;
            Position = position;
        }

        /// <summary>A row of one value, shown as its text.</summary>
        public PropertyRecord(DataReference entity, DataSpec spec, string memberName, object value, bool isReadOnly, int position)
            : this(entity, spec, memberName, value as string[] ?? new[] { value == null ? string.Empty : value.ToString() }, isReadOnly, position)
        {
        }

        public DataReference Entity { get; private set; }
        public DataSpec Spec { get; private set; }
        public string MemberName { get; private set; }
        public string[] Values { get; private set; }
        public bool IsReadOnly { get; private set; }
        public int Position { get; private set; }
    }
}
