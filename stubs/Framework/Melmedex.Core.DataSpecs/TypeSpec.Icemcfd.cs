// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Melmedex.Core.DataSpecs
{
    public partial class TypeSpec
    {
        /// <summary>The members of a dynamic object's spec, by name.</summary>
        public Dictionary<string, DataSpec> DynamicMembers { get; set; }

    }
}
