// Missing from the first commit: what the detail model reads of a qualifier that chooses a property's table (its
// definition method), written from the detail model's calls.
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
    }
}
