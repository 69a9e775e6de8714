// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.Core.Addins
{
    public partial class ComponentTemplateRecord
    {
        /// <summary>Whether an update of only some design points updates the cell too.</summary>
        public bool IncludeInPartialUpdate { get; private set; }

        public ComponentTemplateRecord SetIncludeInPartialUpdate(bool value) { IncludeInPartialUpdate = value; return this; }
    }

    public partial class RequiredInput
    {
        /// <summary>One input of the type.</summary>
        public RequiredInput(string type) : this(type, 1) { }
    }

    public partial class ComponentTemplateRecord
    {
        /// <summary>The sets of inputs the cell takes, any one of which it may be connected to.</summary>
        public ComponentTemplateRecord SetRequiredInputTypes(IEnumerable<IEnumerable<RequiredInput>> value)
        {
            return SetRequiredInputTypes(value.Select(set => set.ToArray()).ToArray());
        }
    }

    public partial class SystemTemplateRecord
    {
        public SystemTemplateRecord SetPhysics(string value) { return SetPhysics(new[] { value }); }

        /// <summary>Further named properties of the system template.</summary>
        public Dictionary<string, string> Attributes { get; } = new Dictionary<string, string>();

        public SystemTemplateRecord SetAttribute(string name, string value) { Attributes[name] = value; return this; }
    }
}
