// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.ProjectSchematic.Data
{
    /// <summary>A component's settings for updating design points through the remote solve manager.</summary>
    public class ComponentSettingsForRsmDpUpdateEntity
    {
        public bool UpdateOnRemote { get; set; }
    }
}
