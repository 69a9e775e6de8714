// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.UI
{
    /// <summary>Named arguments handed to an operation that takes them.</summary>
    public partial class GuiOperationArgs : Dictionary<string, object>
    {
    }
}
