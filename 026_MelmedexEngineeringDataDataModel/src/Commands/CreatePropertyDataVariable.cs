// Missing from the first commit (the EngineeringData command assembly): written from the calls of 035, 022 and 040; built into 026, whose add-in registers the commands of its assembly.
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Material;

namespace Melmedex.EngineeringData.Commands
{
    /// <summary>Adds a variable (a column) of the given type to a property data table, with its data object.</summary>
    [Command("CreatePropertyDataVariable")]
    public class CreatePropertyDataVariable : ICommand
    {
        [Parameter] public DataReference PropertyData;
        [Parameter] public string VariableType;
        /// <summary>The variable's qualifiers (name, qualification).</summary>
        [Parameter(IsOptional = true)] public Dictionary<string, string> Qualifiers;
        /// <summary>Data the solver reads of the variable: "Independent" ("True" for a field variable, which the
        /// table's values depend on), "Quantity Type", "Units", "Data" (its value).</summary>
        [Parameter(IsOptional = true)] public Dictionary<string, string> CustomData;
        [Parameter(IsOptional = true, IsReturnValue = true)] public Output<DataReference> Variable;

        public void Execute(IFullContext context)
        {
            IVariableTable table = context.Project.TryBind<IVariableTable>(PropertyData);
            IDataVariable variable = table.CreateVariable(VariableType);
            variable.TypeName = VariableType;
            if (Qualifiers != null)
                foreach (KeyValuePair<string, string> pair in Qualifiers)
                {
                    Melviren.TabularData.IQualifier qualifier = variable.QualifierColl.AddNew();
                    qualifier.Name = pair.Key;
                    qualifier.Qualification = pair.Value;
                }
            string independent, units, quantity;
            if (CustomData != null && CustomData.TryGetValue(MaterialPropertyDataCustomData.QUANTITY_TYPE, out quantity))
                variable.QuantityType = quantity;
            // A variable given no units and no field units qualifier has none (a dimensionless one of a custom model).
            if (CustomData != null && (CustomData.TryGetValue(MaterialPropertyDataCustomData.UNITS, out units)
                    || variable.GetQualifierByName(Melviren.TabularData.Constants.FieldUnitsName) == null))
                variable.DefaultUnits = units ?? string.Empty;
            bool isDependent = CustomData == null || !CustomData.TryGetValue(MaterialPropertyDataCustomData.INDEPENDENT, out independent) || independent != "True";
            table.AddVariable(variable, isDependent);
            if (table.RowsCount > variable.DatumColl.Count)
                for (int i = variable.DatumColl.Count; i < table.RowsCount; i++) variable.AddDatum();
            string data;
            // The value of a custom model's variable, in the table's first row.
            if (CustomData != null && CustomData.TryGetValue(MaterialPropertyDataCustomData.DATA, out data))
            {
                if (table.RowsCount == 0) table.AddRows(1);
                variable.SetDoubleData(0, double.Parse(data, System.Globalization.CultureInfo.InvariantCulture));
            }
            DataObjectContainer container = context.Project.GetDataObject(PropertyData).Container;
            var dataObject = new MaterialVariableDataObject(variable as IMaterialVariable, container);
            DataModel.Addin.AddParentRelation(dataObject.GetDataReference(), PropertyData);
            Output.SetIfNotNull(Variable, dataObject.GetDataReference());
        }

        public static DataReference InvokeAndWait(IProtectedContext context, DataReference propertyData, string variableType)
        {
            return InvokeAndWait(context, propertyData, variableType, null, null);
        }

        public static DataReference InvokeAndWait(IProtectedContext context, DataReference propertyData, string variableType,
            Dictionary<string, string> qualifiers, Dictionary<string, string> customData)
        {
            var command = new CreatePropertyDataVariable
            {
                PropertyData = propertyData, VariableType = variableType, Qualifiers = qualifiers, CustomData = customData,
                Variable = new Output<DataReference>()
            };
            context.InvokeAsync(command).Wait();
            return command.Variable.Get();
        }
    }
}
