// Stand-in of the host tabular-data commands (see README): plain working replacement, written from the EngineeringData callers.
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.Units;
using Melmedex.EngineeringData.Core;

namespace Melviren.TabularData.Commands
{
    /// <summary>
    /// Writes values into an entity's table from row Index on (a negative Index appends), adding rows as
    /// needed: Data holds, for each of VariableTypes, its values (numbers, or quantities with their unit).
    /// An entity that holds several tables (a property) takes the one named by SheetName.
    /// </summary>
    [Command("SetTabularData")]
    public partial class SetTabularDataCommand : ICommand
    {
        [Parameter] public DataReference Entity;
        [Parameter(IsOptional = true)] public string SheetName;
        [Parameter(IsOptional = true)] public Dictionary<string, string> SheetQualifiers;
        [Parameter(IsOptional = true)] public int Index;
        [Parameter] public List<string> VariableTypes;
        [Parameter] public List<List<object>> Data;

        public void Execute(IFullContext context)
        {
            IVariableTable table = context.Project.TryBind<IVariableTable>(Entity) ?? SheetOf(context.Project.GetDataObject(Entity));
            if (table == null) throw new System.ArgumentException("no table " + SheetName, "SheetName");
            int start = Index < 0 ? table.RowsCount : Index;
            for (int column = 0; column < VariableTypes.Count; column++)
            {
                IDataVariable variable = table.GetVariableByType(VariableTypes[column]);
                if (variable == null) throw new System.ArgumentException("no variable " + VariableTypes[column], "VariableTypes");
                List<object> values = Data[column];
                if (table.RowsCount < start + values.Count) table.AddRows((uint)(start + values.Count - table.RowsCount));
                for (int i = 0; i < values.Count; i++)
                {
                    Quantity quantity = values[i] as Quantity;
                    if (quantity != null) variable.SetDatum((uint)(start + i), quantity.Value, quantity.Unit);
                    else variable.SetDatum((uint)(start + i), System.Convert.ToDouble(values[i]));
                }
            }
        }

        /// <summary>The table named SheetName of the object a property's data object adapts.</summary>
        private IVariableTable SheetOf(object dataObject)
        {
            object adapted = dataObject.GetType().GetProperty("AdaptedObject").GetValue(dataObject, null);
            var tables = adapted.GetType().GetProperty("MaterialPropertyDatas").GetValue(adapted, null) as IVariableTableColl;
            return tables == null ? null : tables.GetByType(SheetName);
        }

        public static void InvokeAndWait(IProtectedContext context, DataReference entity, string sheetName, Dictionary<string, string> sheetQualifiers,
            int index, List<string> variableTypes, List<List<object>> data)
        {
            context.InvokeAsync(new SetTabularDataCommand
            {
                Entity = entity, SheetName = sheetName, SheetQualifiers = sheetQualifiers, Index = index, VariableTypes = variableTypes, Data = data
            }).Wait();
        }

        public static void InvokeAndWait(DataReference entity, string sheetName, Dictionary<string, string> sheetQualifiers,
            int index, List<string> variableTypes, List<List<object>> data)
        {
            InvokeAndWait(CurrentContext.AsCommandContext, entity, sheetName, sheetQualifiers, index, variableTypes, data);
        }
    }
}
