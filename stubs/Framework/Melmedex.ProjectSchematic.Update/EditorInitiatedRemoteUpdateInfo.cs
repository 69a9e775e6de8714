// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataModel;

namespace Melmedex.ProjectSchematic.Update
{
    /// <summary>A remote update an editor started for a design point, by the remote task's id.</summary>
    public class EditorInitiatedRemoteUpdateInfo
    {
        public DataReference DesignPoint { get; set; }
        public string RemoteTaskId { get; set; }
    }
}
