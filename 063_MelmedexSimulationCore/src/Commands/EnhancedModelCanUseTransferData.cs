/*
 * Decides which of the requested transfer data types a link between two systems may use, and
 * writes that list to CanUseDataTypes. A setup-cell source feeding a target whose first physics,
 * analysis and solver values are Structural, Transient and RBD gets an empty list. Otherwise, when
 * both systems carry a system name and EnhancedModelData is requested, each system's master model
 * component is resolved through a chain of system, component, container and master lookups. If the
 * two master components differ, the result is an empty list. In every other case all requested
 * types are returned in a new list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Utilities;

namespace Melmedex.Simulation.Core.Commands
{
    /// <summary>
    /// Registered in the Mechanical namespace at internal exposure; callers read the answer from
    /// the CanUseDataTypes output.
    /// </summary>
    [Query("EnhancedModelCanUseTransferData", Namespace = "Mechanical", Exposure = ExposureLevel.Internal)]
    public class EnhancedModelCanUseTransferData : IQuery
    {
        [Parameter]
        public DataReference SourceComponentTemplate;

        [Parameter]
        public DataReference TargetComponentTemplate;

        [Parameter(IsOptional = true)]
        public string TransferName;

        [Parameter]
        public ProjectSchematic.SystemPropertyDictionary SourceSystemProperties;

        [Parameter]
        public ProjectSchematic.SystemPropertyDictionary TargetSystemProperties;

        [Parameter]
        public IEnumerable<string> TransferDataTypes;

        [Parameter(IsReturnValue = true)]
        public Output<List<string>> CanUseDataTypes;

        public void Execute(IQueryContext context)
        {
            // All three keys must be present before indexing, so a target missing any of them
            // falls through to the master-component check.
            if (SourceComponentTemplate.Name == "FESetupCellTemplate" && TargetSystemProperties.ContainsKey("PhysicsType") && TargetSystemProperties.ContainsKey("AnalysisType") && TargetSystemProperties.ContainsKey("SolverType"))
            {
                string physics = TargetSystemProperties["PhysicsType"][0];
                string analysis = TargetSystemProperties["AnalysisType"][0];
                string solver = TargetSystemProperties["SolverType"][0];
                if (physics == "Structural" && analysis == "Transient" &&
                    solver == "RBD")
                {
                    // An empty list means no data type may be transferred.
                    CanUseDataTypes.SetIfNotNull(new List<string>());
                    return;
                }
            }

            // return empty data types if source and target systems do not share the same master model component
            string volatileSystemName = string.Format("{0}SystemName", "VOLATILE:");
            // The key is "VOLATILE:SystemName". TryGetValue leaves the list null when the key is
            // absent, and the check below treats null like an empty list.
            List<string> sourceSystemNames;
            SourceSystemProperties.TryGetValue(volatileSystemName, out sourceSystemNames);
            List<string> targetSystemNames;
            TargetSystemProperties.TryGetValue(volatileSystemName, out targetSystemNames);
            // The master components are compared only when EnhancedModelData is requested. Without
            // it, or without a name on either side, all types are allowed.
            if (sourceSystemNames != null && sourceSystemNames.Count > 0 && targetSystemNames != null && targetSystemNames.Count > 0
                && ListOperations.Contains("EnhancedModelData", TransferDataTypes))
            {
                DataReference sourceMasterComponent = null;
                try
                {
                    // Only the first system name is used. Any exception in the chain is swallowed,
                    // leaving the master reference null.
                    DataReference sourceSystem = GetSystemQuery.InvokeAndWait(context, sourceSystemNames[0]);
                    DataReference sourceComponent = GetComponentQuery.InvokeAndWait(context, sourceSystem, "Model");
                    DataContainerReference sourceContainer = GetContainerForComponentQuery.InvokeAndWait(context, sourceComponent);
                    sourceMasterComponent = GetMasterComponentForContainerQuery.InvokeAndWait(context, sourceContainer);
                }
                catch(Exception)
                {
                }
                DataReference targetMasterComponent = null;
                try
                {
                    DataReference targetSystem = GetSystemQuery.InvokeAndWait(context, targetSystemNames[0]);
                    DataReference targetComponent = GetComponentQuery.InvokeAndWait(context, targetSystem, "Model");
                    DataContainerReference targetContainer = GetContainerForComponentQuery.InvokeAndWait(context, targetComponent);
                    targetMasterComponent = GetMasterComponentForContainerQuery.InvokeAndWait(context, targetContainer);
                }
                catch (Exception)
                {
                }

                // Value equality is used, so both systems must resolve to the same master
                // component, even when the lookups return distinct reference objects.
                if (!object.Equals(sourceMasterComponent, targetMasterComponent))
                {
                    // If only one side resolved, its reference differs from null and this path is
                    // taken. If both failed, both are null and compare equal, so all types are
                    // returned.
                    CanUseDataTypes.SetIfNotNull(new List<string>());
                    return;
                }
            }

            // data is compatible, can use all data types
            CanUseDataTypes.SetIfNotNull(new List<string>(TransferDataTypes));
        }
    }
}
