// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Linq;

namespace Melmedex.Core.DataModel
{
    public partial class DataEntitySpec
    {
        public string[] GetMemberNames() { return Members.Keys.ToArray(); }
    }
}
