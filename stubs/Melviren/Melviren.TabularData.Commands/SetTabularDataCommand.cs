// Stand-in of the host tabular-data commands (see README): plain working replacement, written from the EngineeringData callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.EngineeringData.Core;

namespace Melviren.TabularData.Commands
{
    /// <summary>Sets values of one variable of an entity's table, from row Index on, adding rows as needed.</summary>
    [Command("SetTabularData")]
    public partial class SetTabularDataCommand : ICommand
    {
        [Parameter] public DataReference Entity;
        [Parameter] public string VariableName;
        [Parameter(IsOptional = true)] public int Index;
        [Parameter] public double[] Values;
        [Parameter(IsOptional = true)] public string Unit;

        public void Execute(IFullContext context)
        {
            IVariableTable table = context.Project.TryBind<IVariableTable>(Entity);
            IDataVariable variable = table.GetVariableByType(VariableName);
            if (variable == null) throw new System.ArgumentException("no variable " + VariableName, "VariableName");
            if (table.RowsCount < Index + Values.Length) table.AddRows((uint)(Index + Values.Length - table.RowsCount));
            for (int i = 0; i < Values.Length; i++) variable.SetDatum((uint)(Index + i), Values[i], Unit);
        }
    }
}
