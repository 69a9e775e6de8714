// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.DataSpecs
{
    public static partial class TypeSpecRepository
    {
        /// <summary>The spec of the data objects of the class (its [Spec] members).</summary>
        public static TypeSpec GetTypeSpecForType(Type type)
        {
            return TypeSpec.Of(type);
        }
    }
}
