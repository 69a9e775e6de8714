/*
 * Holds add-in helper functions; the one shown reads the name of the project's unit system.
 */
using System.Windows.Forms;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.FEModeler.Core.DataModel;
using Melmedex.Units.Queries;
using Melmedex.Addins.Infrastructure.StaticHelpers;

namespace Melmedex.FEModeler.Core.Commands
{
    /// <summary>
    /// Add-in utility functions
    /// </summary>
    static class Utilities
    {
        public static string GetDefaultProjectUnitSystem(IProtectedContext context)
        {
            // Asks for the project's unit system reference, then reads its UnitSystemName property
            // as the result.
            DataReference projectUnitSystem = GetProjectUnitSystemQuery.InvokeAndWait(context);
            string unitSystemName = DataModelHelper.GetProperty<string>(context, projectUnitSystem, "UnitSystemName");
            return unitSystemName;
        }
    }
}
