// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Core.DataModel
{
    public partial class DataEntitySpec
    {
        /// <summary>A copy whose member specs may be changed without changing this one's set of members.</summary>
        public DataEntitySpec Clone()
        {
            var copy = (DataEntitySpec)MemberwiseClone();
            copy.Members = new Dictionary<string, DataSpec>(Members);
            return copy;
        }
    }
}
