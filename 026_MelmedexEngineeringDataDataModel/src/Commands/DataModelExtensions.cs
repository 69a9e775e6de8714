// Missing from the first commit (the EngineeringData command assembly): written from the calls of 035, 022 and 040; built into 026, whose add-in registers the commands of its assembly.
using Melmedex.Core.DataModel;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Material;

// It stands in Melmedex.EngineeringData, so that every Engineering Data namespace sees it (031's detail model imports no
// Commands namespace).
namespace Melmedex.EngineeringData
{
    /// <summary>The data references the add-in keeps for the objects of the material model.</summary>
    public static class DataModelExtensions
    {
        public static DataReference GetVariableDataReference(this IDataVariable variable) { return DataModel.Addin.GetVariableDataReference(variable); }

        public static DataReference GetPropertyDataDataReference(this IVariableTable table) { return DataModel.Addin.GetPropertyDataDataReference(table); }

        public static DataReference GetPropertyDataReference(this IMaterialProperty property) { return DataModel.Addin.GetPropertyDataReference(property); }

        public static DataReference GetParentRelation(this DataReference child) { return DataModel.Addin.GetParentRelation(child); }

        /// <summary>Gives the table the definition method of that name.</summary>
        public static void SetDefinitionMethodByName(this IVariableTable table, string definitionMethod)
        {
            table.DefinitionMethod = definitionMethod;
        }

        /// <summary>The field variables of a table: its independent variables (temperature, ...), which its values
        /// depend on.</summary>
        public static System.Collections.Generic.List<Melviren.TabularData.IVariable> GetFieldVariables(this IVariableTable table)
        {
            var variables = new System.Collections.Generic.List<Melviren.TabularData.IVariable>();
            for (int i = 0; i < table.Independents.Count; i++)
                variables.Add(table.Independents.Get(i));
            return variables;
        }

        /// <summary>The field variables of all the tables of a property.</summary>
        public static System.Collections.Generic.List<Melviren.TabularData.IVariable> GetFieldVariables(this IMaterialProperty property)
        {
            var variables = new System.Collections.Generic.List<Melviren.TabularData.IVariable>();
            foreach (IVariableTable table in property.MaterialPropertyDatas)
                variables.AddRange(table.GetFieldVariables());
            return variables;
        }
    }
}
