// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Core.Persistence
{
    /// <summary>Handed to add-ins while the project loads or saves.</summary>
    public partial class PersistenceContext
    {
        public PersistenceContext(Project project) { Project = project; }

        public Project Project { get; private set; }

        /// <summary>Gives a loaded container the key (reason) its add-in opens it with; it keeps its reference (the
        /// add-ins go on using the one they were handed, and the schematic's cells name it).</summary>
        public DataContainerReference ReKeyContainer(DataContainerReference reference, string reason)
        {
            return reference;
        }
    }
}
