// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.DataSpecs
{
    public partial class DataEntityAttribute
    {
        /// <summary>The type whose members say which properties apply.</summary>
        public Type MemberApplicabilityHandler { get; set; }

        /// <summary>The container types the entity lives in.</summary>
        public string ContainerTypes { get; set; }

        /// <summary>Whether the entity is saved with the project.</summary>
        public bool IsPersistent { get; set; }
    }
}
