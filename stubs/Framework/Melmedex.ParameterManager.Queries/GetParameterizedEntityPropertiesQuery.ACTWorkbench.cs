// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel;
using Melmedex.ParameterManager.Data;
using System.Collections.Generic;

namespace Melmedex.ParameterManager.Queries
{
    /// <summary>The forms without a context: they run in the session's context.</summary>
    public partial class GetParameterizedEntityPropertiesQuery
    {
        public static ParameterizedEntityPropertiesCollection InvokeAndWait(DataReference Parameter, DataContainerReference Container)
        {
            return InvokeAndWait(CurrentContext.AsQueryContext, Parameter, Container);
        }
    }
}
