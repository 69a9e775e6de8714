// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Linq;

namespace Melmedex.Core.Addins
{
    public partial class ComponentTemplateRecord
    {
        /// <summary>The allowed input sets, each a list of input types taken once.</summary>
        public ComponentTemplateRecord SetRequiredInputTypes(string[][] value)
        {
            return SetRequiredInputTypes(value.Select(set => set.Select(type => new RequiredInput(type, 1)).ToArray()).ToArray());
        }
    }
}
