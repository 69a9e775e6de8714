// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.DataSpecs
{
    public static partial class SpecFactory
    {
        /// <summary>A member spec for values of the type.</summary>
        public static DataSpec CreateDataSpec(Type valueType)
        {
            if (valueType == typeof(string)) return new StringSpec();
            if (valueType == typeof(bool)) return new BooleanSpec();
            return new DataSpec(valueType);
        }
    }
}
