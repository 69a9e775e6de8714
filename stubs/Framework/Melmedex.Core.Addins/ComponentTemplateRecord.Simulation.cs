// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.Core.Addins
{
    public partial class ComponentTemplateRecord : IComponentTemplate
    {
        public ComponentTemplateRecord SetOutputTypes(IEnumerable<string> value) { return SetOutputTypes(value.ToArray()); }

        /// <summary>Whether a cell of the template may be replaced by another.</summary>
        public bool IsReplaceable { get; private set; }

        public ComponentTemplateRecord SetIsReplaceable(bool value) { IsReplaceable = value; return this; }
    }
}
