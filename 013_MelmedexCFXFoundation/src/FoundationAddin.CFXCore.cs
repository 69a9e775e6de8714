using Melmedex.Core.Analysis.Schema;

namespace Melmedex.CFX.Foundation
{
    /// <summary>
    /// The names the CFX family's add-ins share: the command namespace of the CFX commands and the
    /// component template of a CFX solution cell.
    /// </summary>
    public partial class FoundationAddin
    {
        /// <summary>The command namespace of the CFX commands.</summary>
        internal const string CommandNamespace = "CFX";

        /// <summary>The component template base name of a CFX solution (results) cell.</summary>
        internal const string CFXResultsTemplate = "CFXResultsTemplate";

        private static readonly AddInDataModelServices dataModelServices = new AddInDataModelServices();

        /// <summary>The data model services of the CFX add-ins.</summary>
        internal static AddInDataModelServices GetAddInDataModelServices()
        {
            return dataModelServices;
        }
    }
}
