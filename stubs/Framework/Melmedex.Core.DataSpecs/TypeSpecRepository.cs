// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.DataSpecs
{
    /// <summary>The registered type specs of the project.</summary>
    public static partial class TypeSpecRepository
    {
        /// <summary>No spec is registered under the type name.</summary>
        public class TypeSpecNotFoundException : Exception
        {
            public TypeSpecNotFoundException(string typeName) : base("No type spec is registered as '" + typeName + "'.")
            {
                TypeName = typeName;
            }

            public string TypeName { get; private set; }
        }
    }
}
