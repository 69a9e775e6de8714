// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Globalization;

namespace Melmedex.Core.DataSpecs
{
    public partial class DataSpec
    {
        /// <summary>The text a value of this spec shows: its invariant-culture form, empty for null.</summary>
        public virtual string ConvertToString(object value, IExecutionContext context)
        {
            return value == null ? string.Empty : Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }
}
