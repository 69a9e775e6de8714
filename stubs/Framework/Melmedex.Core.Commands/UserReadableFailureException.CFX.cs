// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Core.Commands
{
    public partial class UserReadableFailureException
    {
        public UserReadableFailureException SetDataContainerReference(DataContainerReference container) { DataContainerReference = container; return this; }
    }
}
