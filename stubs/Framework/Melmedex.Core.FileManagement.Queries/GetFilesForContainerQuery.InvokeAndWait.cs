// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel;
using Melmedex.Core.FileManagement.DataObjects;
using System.Linq;

namespace Melmedex.Core.FileManagement.Queries
{
    /// <summary>The forms without a context: they run in the session's context.</summary>
    public partial class GetFilesForContainerQuery
    {
        public static DataReferenceSet InvokeAndWait(DataContainerReference Container)
        {
            return InvokeAndWait(CurrentContext.AsQueryContext, Container);
        }
    }
}
