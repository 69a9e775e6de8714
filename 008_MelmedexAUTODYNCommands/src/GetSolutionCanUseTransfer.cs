using Melmedex.ProjectSchematic;
using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;

namespace Melmedex.AUTODYN.Commands
{
    /// <summary>
    /// Returns true or false depending on which compoenent of the target
    /// system you are dropping AUTODYN on.
    /// </summary>
    [Query("GetSetupCanUseTransfer", DeprecatedAlias = "GetSolutionCanUseTransfer", Namespace = "Autodyn", Exposure = ExposureLevel.Internal)]
    public class GetSolutionCanUseTransfer : IQuery
    {
        /// <summary>
        /// The cource component reference.
        /// </summary>
        [Parameter]
        public DataReference SourceComponentTemplate;

        /// <summary>
        /// The target component reference.
        /// </summary>
        [Parameter]
        public DataReference TargetComponentTemplate;

        /// <summary>
        /// The name of the transfer type.
        /// </summary>
        [Parameter(IsOptional = true)]
        public string TransferName;

        /// <summary>
        /// A list of the source system properties.
        /// </summary>
        [Parameter]
        public SystemPropertyDictionary SourceSystemProperties;

        /// <summary>
        /// A list of the target system properties.
        /// </summary>
        [Parameter]
        public SystemPropertyDictionary TargetSystemProperties;

        /// <summary>
        /// A list of the data types.
        /// </summary>
        [Parameter]
        public IEnumerable<string> TransferDataTypes;

        /// <summary>
        /// True if the transfer is allowed otherwise false.
        /// </summary>
        [Parameter(IsReturnValue = true)]
        public Output<List<string>> CanUseDataTypes;

        /// <summary>
        /// AnalysisType is read but never consulted when deciding.
        /// </summary>
        public void Execute(IQueryContext context)
        {
            List<string> sourceSystemTypes = null;
            List<string> sourceAnalysisTypes = null;
            List<string> sourceSolverTypes = null;
            bool canTransferMesh = false;
            // Missing keys leave these lists null, and the null checks below then simply skip that
            // rule, so a source with no SystemType or SolverType entry can only fail to match.
            SourceSystemProperties.TryGetValue("SystemType", out sourceSystemTypes);
            SourceSystemProperties.TryGetValue("AnalysisType", out sourceAnalysisTypes);
            SourceSystemProperties.TryGetValue("SolverType", out sourceSolverTypes);
            if (sourceSolverTypes != null)
            {
                foreach (string solverType in sourceSolverTypes)
                {
                    // Both conditions must hold on the same pass: an AUTODYN solver type alone is
                    // not enough unless the source component is the explicit AUTODYN setup
                    // template.
                    if (solverType.Equals("AUTODYN") && 
                        SourceComponentTemplate.Name.Equals("SimulationSetupCellTemplate_StructuralExplicitAUTODYN"))
                    {
                        canTransferMesh = true;
                    }
                }
            }
            // This rule is independent of the one above; either one setting the flag allows the
            // transfer, and neither can clear it once set.
            if (sourceSystemTypes != null)
            {
                foreach (string systemType in sourceSystemTypes)
                {
                    if (systemType.Equals("Mesh"))
                    {
                        canTransferMesh = true;
                    }
                }
            }
            // Either match passes through every requested data type unchanged; with no match the
            // result is an empty list rather than null, so callers see "nothing transferable"
            // instead of a missing answer.
            Output.SetIfNotNull(CanUseDataTypes, canTransferMesh ? new List<string>(TransferDataTypes) : new List<string>());
        }
    }
}
