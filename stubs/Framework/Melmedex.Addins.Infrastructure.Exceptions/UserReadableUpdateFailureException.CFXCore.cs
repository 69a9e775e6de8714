// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Addins.Infrastructure.Exceptions
{
    public partial class UserReadableUpdateFailureException
    {
        /// <summary>The container whose update failed.</summary>
        public DataContainerReference DataContainerReference { get; private set; }

        public UserReadableUpdateFailureException SetDataContainerReference(DataContainerReference container)
        {
            DataContainerReference = container;
            return this;
        }
    }
}
