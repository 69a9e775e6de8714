// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.DataModel.ProjectSystem
{
    public partial class ProjectStatus
    {
        /// <summary>Set while the design points of the project are being updated.</summary>
        public bool IsUpdatingDesignPoints { get; set; }
    }
}
