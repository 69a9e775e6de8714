// Missing from the first commit: what the detail model reads of a qualifier that chooses a property's table (its
// definition method), written from the detail model's calls.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.EngineeringData.Core;
using Melviren.TabularData;

namespace Melmedex.EngineeringData.Gui.Models
{
    internal static class QualifierTypeDefinitionMethodHelper
    {
        /// <summary>The name of the table the qualifier has chosen: its active option.</summary>
        internal static string GetActiveTableName(IQualifier qualifier)
        {
            return qualifier == null ? string.Empty : qualifier.Qualification;
        }

        /// <summary>The name of the table the qualifier has chosen, or the table's own definition method where the
        /// qualifier chooses none.</summary>
        internal static string GetActiveTableName(IQualifier qualifier, IVariableTable table)
        {
            string name = GetActiveTableName(qualifier);
            return string.IsNullOrEmpty(name) && table != null ? table.DefinitionMethod : name;
        }

        /// <summary>The variable fitted by a curve fit of the property data: none, 036's tables keep no fit.</summary>
        internal static bool TryGetFittedVariable(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference container, DataReference propertyData, IQueryContext context, out IMaterialPropertyDataVariable variable)
        {
            variable = null;
            return false;
        }

        /// <summary>Definition methods given by a formula (the curve-fit forms), not by a table.</summary>
        internal static bool IsFormulaType(string definitionMethod)
        {
            return !string.IsNullOrEmpty(definitionMethod) && definitionMethod != "Tabular" && definitionMethod != "Derive from" && definitionMethod != "Piecewise Linear";
        }

        internal static string GetFittedVariableName(int index) { return Locale.LocalizeString(index == 0 ? "Dependent" : "Independent"); }

        internal static string GetIndependentVariableName(string axisLabel) { return Locale.LocalizeString(axisLabel); }
    }
}
