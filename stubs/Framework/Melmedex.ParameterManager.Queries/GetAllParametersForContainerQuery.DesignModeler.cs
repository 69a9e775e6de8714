// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ParameterManager.Queries
{
    public static partial class GetAllParametersForContainerQuery
    {
        /// <summary>Runs in the context in use (the session's when none is).</summary>
        public static DataReferenceSet InvokeAndWait(DataContainerReference container)
        {
            return InvokeAndWait(CurrentContext.Used ?? CurrentContext.AsQueryContext, container);
        }
    }
}
