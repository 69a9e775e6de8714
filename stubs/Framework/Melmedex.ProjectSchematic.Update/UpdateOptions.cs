// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.ProjectSchematic.Update
{
    /// <summary>How an update is run: here, or through the remote solve manager.</summary>
    public partial class UpdateOptions
    {
        public bool ViaRsm { get; set; }
    }
}
