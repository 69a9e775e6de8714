// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;

namespace Melmedex.UI
{
    public partial class PropertyRecord
    {
        public PropertyRecord(DataReference entity, DataSpec spec, string memberName, string[] values, bool isReadOnlyProperty)
            : this(entity, spec, memberName, values, isReadOnlyProperty, 0)
        {
        }
    }
}
