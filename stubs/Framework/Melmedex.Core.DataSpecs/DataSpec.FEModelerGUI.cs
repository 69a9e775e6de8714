// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.Core.DataSpecs
{
    public partial class DataSpec
    {
        /// <summary>A copy of the spec that can be changed without changing this one.</summary>
        public DataSpec Clone()
        {
            DataSpec copy = (DataSpec)MemberwiseClone();
            if (Properties != null) copy.Properties = new Dictionary<string, object>(Properties);
            return copy;
        }
    }
}
