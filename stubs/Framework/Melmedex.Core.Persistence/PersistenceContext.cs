// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Core.Persistence
{
    /// <summary>Handed to add-ins while the project loads or saves.</summary>
    public partial class PersistenceContext
    {
        public PersistenceContext(Project project) { Project = project; }

        public Project Project { get; private set; }

        /// <summary>Gives a loaded container a new reference; container ids are not saved.</summary>
        public DataContainerReference ReKeyContainer(DataContainerReference reference, string reason)
        {
            IDataContainer container = Project.GetContainerObject(reference, reason);
            Project.RemoveContainer(reference);
            return Project.AddContainer(container, reference.BaseName, reason);
        }
    }
}
