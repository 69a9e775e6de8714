// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Core.Commands
{
    public partial class UserReadableFailureException
    {
        /// <summary>The container the failure is about, if any.</summary>
        public DataContainerReference DataContainerReference { get; set; }
    }
}
