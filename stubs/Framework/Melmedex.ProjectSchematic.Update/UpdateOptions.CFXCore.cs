// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.ProjectSchematic.Update
{
    public partial class UpdateOptions
    {
        /// <summary>Whether the project or design point is updated through the remote solve manager; never here.</summary>
        public bool IsProjectOrDpUpdateViaRsm { get { return false; } }
    }
}
