// Stand-in of the host tabular-data commands (see README): plain working replacement, written from the EngineeringData callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.EngineeringData.Core;

namespace Melviren.TabularData.Commands
{
    /// <summary>Deletes rows Index through LastIndex of an entity's table.</summary>
    [Command("DeleteTabularDataRow")]
    public partial class DeleteTabularDataRowCommand : ICommand
    {
        [Parameter] public DataReference Entity;
        [Parameter] public int Index;
        [Parameter(IsOptional = true)] public int? LastIndex;

        public void Execute(IFullContext context)
        {
            IVariableTable table = context.Project.TryBind<IVariableTable>(Entity);
            table.RemoveRows((uint)Index, (uint)(LastIndex ?? Index));
        }
    }
}
