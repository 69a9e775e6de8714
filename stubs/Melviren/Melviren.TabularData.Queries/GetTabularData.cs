// Stand-in of the host tabular-data commands (see README): plain working replacement, written from the EngineeringData callers.
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.EngineeringData.Core;

namespace Melviren.TabularData.Queries
{
    /// <summary>Reads the values of one variable of an entity's table, row by row.</summary>
    [Query("GetTabularData")]
    public partial class GetTabularData : IQuery
    {
        [Parameter] public DataReference Entity;
        [Parameter] public string VariableName;
        [Parameter(IsOptional = true, IsReturnValue = true)] public Output<List<double>> Values;

        public void Execute(IQueryContext context)
        {
            IVariableTable table = context.Project.TryBind<IVariableTable>(Entity);
            IDataVariable variable = table.GetVariableByType(VariableName);
            if (variable == null) throw new System.ArgumentException("no variable " + VariableName, "VariableName");
            var values = new List<double>();
            for (uint i = 0; i < table.RowsCount; i++) values.Add(variable.GetDatum(i).Value);
            Output.SetIfNotNull(Values, values);
        }
    }
}
