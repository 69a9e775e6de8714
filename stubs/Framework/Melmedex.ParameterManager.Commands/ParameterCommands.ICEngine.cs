// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.ParameterManager.Commands
{
    public partial class CreateInputParameterCommand
    {
        public static DataReference InvokeAndWait(string Description, DataReference Entity, string Property)
        {
            return InvokeAndWait(CurrentContext.AsCommandContext, Description, Entity, Property);
        }
    }

    public partial class DisassociateParameterCommand
    {
        public static void InvokeAndWait(DataReference Parameter, DataReference Entity, string Property)
        {
            InvokeAndWait(CurrentContext.AsCommandContext, Parameter, Entity, Property);
        }
    }

    public partial class DeleteParameterCommand
    {
        public static void InvokeAndWait(DataReference Parameter)
        {
            InvokeAndWait(CurrentContext.AsCommandContext, Parameter);
        }
    }
}
