// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;

namespace Melmedex.Core.DataModel.ProjectSystem
{
    public partial class Project
    {
        /// <summary>Removes a container on behalf of a command.</summary>
        public void RemoveContainer(DataContainerReference reference, IProtectedContext context)
        {
            RemoveContainer(reference);
        }
    }
}
