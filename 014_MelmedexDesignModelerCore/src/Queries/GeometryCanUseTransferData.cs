namespace Melmedex.DesignModeler.Core.Queries
{
    using System.Collections.Generic;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataSpecs;
    using Melmedex.DesignModeler.Core.Commands;
    using Melmedex.ProjectSchematic;
    using Melmedex.Utilities;
    using System.CodeDom.Compiler;
    using System.Linq;

    /// <summary>
    ///  CanUseTransferData command - Determines whether geometry cell can accept transfer
    ///  data from another cell
    /// </summary>
    [GenerateImplementation]
    [Query("GeometryCanUseTransferData", Namespace = "DesignModeler", Exposure = ExposureLevel.Remote)]
    public class GeometryCanUseTransferData : IQuery
    {
        /// <summary>
        /// Source cell template
        /// </summary>
		[Parameter]
		public DataReference SourceComponentTemplate; 
        /// <summary>
        /// The cell which will receive the input data
        /// </summary>
		[Parameter]
		public DataReference TargetComponentTemplate; 
        /// <summary>
        /// Source System Properties
        /// </summary>
		[Parameter]
		public SystemPropertyDictionary SourceSystemProperties; 
        /// <summary>
        /// Target System Properties
        /// </summary>
		[Parameter]
		public SystemPropertyDictionary TargetSystemProperties; 
        /// <summary>
        /// Transfer data types
        /// </summary>
		[Parameter]
		public IEnumerable<string> TransferDataTypes; 
        /// <summary>
        /// The return value, TRUE if the transfer is permitted
        /// </summary>
		[Parameter(IsReturnValue=true)]
		public Output<List<string>> CanUseDataTypes; 
        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name = "context">The execution context for the command.</param>
        public void Execute(IQueryContext context)
        {
            // With no output to write to, nothing is computed.
            if (CanUseDataTypes == null)
            {
                return;
            }
            // Start from every offered type; each rule below can only clear the list, never
            // restore it, so once any rule rejects, the result stays empty.
            CanUseDataTypes.Set(new List<string>(this.TransferDataTypes));

            string sourceComponentTemplateType = SourceComponentTemplate.Name;
            string targetComponentTemplateType = TargetComponentTemplate.Name;
                        
            // If Geometry not yet created, we cannot use the FESetup via GUI
            if (sourceComponentTemplateType == "FESetupCellTemplate")
            {
                if (targetComponentTemplateType == "GeometryCellTemplate")
                {
                    // Requires a "SystemTypeAbbreviation" entry with at least one value; plain
                    // geometry systems skip the created check.
                    if (TargetSystemProperties["SystemTypeAbbreviation"].First() != DesignModelerStringConstants.geometrySystemTypeAbbr)
                    {
                        // The flag is matched as the text "True" (what true.ToString() gives); if
                        // the key is missing or holds any other text, the target counts as not yet
                        // created.
                        if (!(TargetSystemProperties.ContainsKey("IsCreated") && TargetSystemProperties["IsCreated"].First() == true.ToString()))
                            CanUseDataTypes.Set(new List<string>());
                    }
                }
            }

            // Only allow simulation results to be transferred when the result system is from Topology Optimization
            bool canIncludeDirectBodies;
            List<string> systemTypes;

            // Compares 16 characters starting at index 1 of both strings, so the first character
            // and anything after the 17th are ignored; "SimulationResultsCellTemplate" matches.
            if (string.Compare("SimulationResults", 1, sourceComponentTemplateType, 1, 16) == 0 && targetComponentTemplateType == "GeometryCellTemplate")
            {
                canIncludeDirectBodies = false;
                // A missing key leaves systemTypes null, which is treated as not Topology
                // Optimization and clears the list.
                SourceSystemProperties.TryGetValue("SystemType", out systemTypes);
                if (systemTypes != null && systemTypes.Count != 0)
                {
                    if (systemTypes[0] == "Topology Optimization (MELMEDEX)")
                        canIncludeDirectBodies = true;
                }
                if (!canIncludeDirectBodies)
                {
                    CanUseDataTypes.Set(new List<string>());
                }
            }

            if (sourceComponentTemplateType == "GeometryCellTemplate" && targetComponentTemplateType == "GeometryCellTemplate")
            {
                // Both property dictionaries must hold "SystemTypeAbbreviation" with at least one
                // value, or this lookup throws.
                string sourceSystemTypeAbbr = SourceSystemProperties["SystemTypeAbbreviation"].First();
                string targetSystemTypeAbbr = TargetSystemProperties["SystemTypeAbbreviation"].First();
                if (sourceSystemTypeAbbr != DesignModelerStringConstants.geometrySystemTypeAbbr ||
                    targetSystemTypeAbbr != DesignModelerStringConstants.geometrySystemTypeAbbr)
                {
                    CanUseDataTypes.Set(new List<string>());
                }
            }
        }
    }
}
