// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.ParameterManager.Data;
using System;

namespace Melmedex.ParameterManager.Commands
{
    /// <summary>The forms without a context: they run in the session's context.</summary>
    public partial class SetParameterInDesignPointCommand
    {
        public static void InvokeAndWait(DataReference DesignPoint, DataReference Parameter, string Expression)
        {
            InvokeAndWait(CurrentContext.AsCommandContext, DesignPoint, Parameter, Expression);
        }
    }
}
