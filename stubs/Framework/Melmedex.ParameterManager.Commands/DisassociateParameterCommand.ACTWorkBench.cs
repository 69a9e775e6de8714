// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.ParameterManager.Data;

namespace Melmedex.ParameterManager.Commands
{
    /// <summary>The forms without a context: they run in the session's context.</summary>
    public partial class DisassociateParameterCommand
    {
        public static void InvokeAndWait(DataReference Parameter, DataReference Entity, string Property)
        {
            InvokeAndWait(CurrentContext.AsCommandContext, Parameter, Entity, Property);
        }
    }
}
