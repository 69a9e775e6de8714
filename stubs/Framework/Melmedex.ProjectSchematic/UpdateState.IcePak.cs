// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.DataModel;

namespace Melmedex.ProjectSchematic
{
    public partial class UpdateState
    {
        /// <summary>The data object that runs the update in the background.</summary>
        public DataReference BackgroundTask { get; set; }

        /// <summary>What the add-in needs to reconnect to its background update.</summary>
        public Dictionary<string, string> AddinBackgroundTaskInfo { get; set; }
    }
}
