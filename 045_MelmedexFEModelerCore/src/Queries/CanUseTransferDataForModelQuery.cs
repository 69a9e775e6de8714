/*
 * Decides which offered transfer data types an upstream source component may pass to this model.
 * An empty list rejects the link. Execute rejects a topological optimization source outright.
 * Otherwise it starts from the full offered list and empties it for simulation sources whose
 * solver or analysis properties match.
 */
using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.ProjectSchematic;
using Melmedex.Core.ProgressMonitoring;

namespace Melmedex.FEModeler.Core.Queries
{
    /// <summary>
    /// This callback query forbids the upstream link to any mechanical component that has MBD as its system Solver (for instance: Transient MBD).
    /// </summary>
    [Query("CanUseTransferDataForModel", Namespace = "FEModeler", Exposure = ExposureLevel.Callback)]
    public class CanUseTransferDataForModelQuery : IQuery
    {
        
        [Parameter]
        public DataReference SourceComponentTemplate;
        
        [Parameter]
        public DataReference TargetComponentTemplate;
        
        [Parameter(IsOptional=true)]
        public string TransferName;
        
        [Parameter]
        public SystemPropertyDictionary SourceSystemProperties;
        
        [Parameter]
        public SystemPropertyDictionary TargetSystemProperties;
        
        [Parameter]
        public IEnumerable<string> TransferDataTypes;
        
        /// <summary>
        /// Result: the transfer data types allowed. An empty list means none can be used.
        /// </summary>
        [Parameter(IsReturnValue=true)]
        public Output<List<string>> CanUseDataTypes;
        
        public void Execute(IQueryContext context)
        {
            List<string> soltype;
            // Only the first value of the SystemType entry is compared. A missing entry leaves
            // soltype null, which skips the check.
            SourceSystemProperties.TryGetValue("SystemType", out soltype);
            if (SourceSystemProperties != null && soltype  != null && soltype.Count != 0 && soltype[0] == "Topological Optimization (MELMEDEX)")
            {
                // we return false.
                CanUseDataTypes.Set(new List<string>());
                return;
            }
            
            // we return true.
            if (CanUseDataTypes != null)
            {
                // Starts from a copy of every offered type, which the checks below may replace
                // with an empty list.
                CanUseDataTypes.Set(new List<string>(TransferDataTypes));
            }
            
            if (SourceComponentTemplate.Name.StartsWith("SimulationModelCellTemplate") ||
                SourceComponentTemplate.Name.StartsWith("SimulationSetupCellTemplate"))
            {
                List<string> solType;
                // For example, SolverType ["MBD"] on a model cell sets the result to empty, even
                // though all types were set above.
                if (SourceSystemProperties.TryGetValue("SolverType", out solType) && solType.Count > 0 && solType[0] == "MBD")
                {
                    CanUseDataTypes.Set(new List<string>());
                }
                // A DesignAssessment analysis empties the result only for setup cells, not model
                // cells.
                if (SourceSystemProperties.TryGetValue("AnalysisType", out solType) && 
                    solType.Count > 0 &&
                    solType[0] == "DesignAssessment" && 
                    SourceComponentTemplate.Name.StartsWith("SimulationSetupCellTemplate"))
                {
                    CanUseDataTypes.Set(new List<string>());
                }
            }
        }
    }
}
