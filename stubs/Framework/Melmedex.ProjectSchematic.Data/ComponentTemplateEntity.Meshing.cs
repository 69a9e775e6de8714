// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataSpecs;

namespace Melmedex.ProjectSchematic.Data
{
    public partial class ComponentTemplateEntity
    {
        /// <summary>The licence capabilities a cell of the template needs (comma separated); null where it names none.</summary>
        [Spec]
        public string ValidationCodes;
    }
}
