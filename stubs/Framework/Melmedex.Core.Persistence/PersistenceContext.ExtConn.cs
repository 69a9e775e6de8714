// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Core.Persistence
{
    public partial class PersistenceContext
    {
        /// <summary>Re-keys the container under a key object of the add-in.</summary>
        public DataContainerReference ReKeyContainer(DataContainerReference reference, object key)
        {
            return ReKeyContainer(reference, key as string ?? "add-in key");
        }
    }
}
