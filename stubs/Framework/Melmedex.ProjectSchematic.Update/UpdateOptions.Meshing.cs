// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.ProjectSchematic.Update
{
    public partial class UpdateOptions
    {
        /// <summary>The update prepares a run through the remote solve manager (RSM).</summary>
        public bool IsPreRsmUpdate { get; set; }
    }
}
