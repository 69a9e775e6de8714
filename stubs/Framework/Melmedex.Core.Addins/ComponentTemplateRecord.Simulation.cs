// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.Core.Addins
{
    public partial class ComponentTemplateRecord
    {
        public ComponentTemplateRecord SetOutputTypes(IEnumerable<string> value) { return SetOutputTypes(value.ToArray()); }
    }
}
