// Stand-in of the host framework (see README): written from part 017's calls.
using System.Collections.Generic;

namespace Melmedex.Core.Framework
{
    public partial class Session
    {
        /// <summary>The values commands keep for later ones in this session (IFullContext.AddData).</summary>
        internal Dictionary<string, object> ContextData { get; } = new Dictionary<string, object>();
    }
}
