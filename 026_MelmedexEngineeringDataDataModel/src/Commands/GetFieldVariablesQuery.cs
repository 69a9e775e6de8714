// Missing from the first commit (the EngineeringData command assembly): written from the call of 044's FieldVariableDataHelper; built into 026, whose add-in registers the commands of its assembly.
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.EngineeringData.DataModel;

namespace Melmedex.EngineeringData.Commands
{
    /// <summary>The field variables of the toolbox: each variable's name and its quantity type.</summary>
    [Query("GetFieldVariablesQuery", Namespace = "EngineeringData")]
    public class GetFieldVariablesQuery : IQuery
    {
        [Parameter(IsOptional = true, IsReturnValue = true)] public Output<Dictionary<string, string>> FieldVariableColl;

        public void Execute(IQueryContext context)
        {
            Output.SetIfNotNull(FieldVariableColl, FieldVariableRegistry.Instance().ToolboxFieldVariables
                .GroupBy(v => v.VariableName).ToDictionary(g => g.Key, g => g.First().QuantityType));
        }
    }
}
