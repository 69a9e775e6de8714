using System;
using System.Collections.Generic;
using Melviren.Simulation.RemoteItf;
using Melmedex.Addins.Infrastructure;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Addins.Infrastructure.Xml.TemplatesLoader;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Simulation.Core.DataModel;
using Melmedex.Simulation.Core.DataModel.StringConstants;
using Melmedex.Utilities;
using System.Linq;
using Melmedex.Addins.Infrastructure.Xml;
using StringConstants = Melmedex.Simulation.Core.DataModel.StringConstants;
using TemplatesLoader = Melmedex.Addins.Infrastructure.Xml.TemplatesLoader;

namespace Melmedex.Simulation.Core.Commands
{
    /// <summary>
    /// Base class for a populated setup's replacement, forwards the copy operations to the derived classed depending on whether the data is being replaced from an
    /// upstream model or an upstream setup.
    /// </summary>
    public class DuplicateSetupForReplaceBase : DuplicateSetupBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="duplicateSetup">DuplicateSetup object</param>
        /// <param name="context">API context</param>
        public DuplicateSetupForReplaceBase(DuplicateSetup duplicateSetup, Melmedex.Core.Commands.IFullContext context)
            : base(duplicateSetup, context)
        {
        }

        /// <summary>
        /// Cleans up old data transfer links
        /// </summary>
        protected override void CleanupDataTransferLinks()
        {
            //
            // Cleanup our bad links on the target that would cause the below Duplicate to fail.
            //
            base.CleanupDataTransferLinks();
            // The order matters: generic cleanup runs first, then the setup's upstream links are
            // cleaned.
            _DuplicateSetup.CleanupBadUpstreamLinks(_Context);
        }

        /// <summary>
        /// Removes old data references
        /// </summary>
        /// <param name="connection">Simulation connection object</param>
        protected void RemoveOldDataReferences(SimulationConnection connection)
        {
            // Walks the components of the source system. Solution and results entities are
            // unregistered from the connection so they no longer refer to the data being replaced.
            // Other container types are left alone.
            DataReference containerRef = ProjectHierarchyHelpers.GetSystemReferenceFromContainer(_Context, _containerRefSource);
            DataContainerReference connectedContainer = null;
            IEnumerable<DataReference> containerReferences = DataModelHelper.GetProperty<IEnumerable<DataReference>>
                (_Context, containerRef, SystemProperty.Components);
            
            foreach (DataReference childRef in containerReferences)
            {
                connectedContainer = DataModelHelper.GetProperty<DataContainerReference>(_Context, childRef, StringConstants.AddinDataStrings.Children.DataContainer);
                // The container type strings must match exactly. Any other type falls through
                // without being unregistered.
                if (_Context.Project.GetContainerType(connectedContainer) == "Melmedex.Simulation.Core.Addin:SimulationSolution")
                {
                    DataReference simulationSolutionEntity = _DataSourceHelper.GetEntity(connectedContainer, _DataSourceHelper.GetSimulationSolutionEntityType(connectedContainer));
                    connection.CellUnRegisterDSId(simulationSolutionEntity);  
                }
                else
                    if (_Context.Project.GetContainerType(connectedContainer) == "Melmedex.Simulation.Core.Addin:SimulationResults")
                    {
                        DataReference simulationResultEntity = _DataSourceHelper.GetEntity(connectedContainer, _DataSourceHelper.GetSimulationResultsEntityType(connectedContainer));
                        connection.CellUnRegisterDSId(simulationResultEntity);  
                    }
            }
        }

        /// <summary>
        /// Create a new setup using the existing setup as a template, harvest parameters, expose the setup and model, then sync the setups
        /// </summary>
        /// <param name="envIdSource">Source environment id</param>
        /// <param name="connectionObject">Simulation connection object</param>
        /// <param name="modelRef">Model reference</param>
        protected void HandleCopySetup(int envIdSource, SimulationConnection connectionObject, DataReference modelRef)
        {
            int environmentIdToKeep = envIdSource;

            // Cell-state events are cached only while UpdateData runs. The helper is disposed
            // before CleanSetup and filtering.
            using (new SimulationEventHandlers.CacheCellStateEventsHelper(_Context, modelRef))
            {
                UpdateData(connectionObject, environmentIdToKeep);
            }

            connectionObject.MechanicalApplicationApi.CleanSetup(environmentIdToKeep);
            connectionObject.MechanicalApplicationApi.ApplyFiltering(false, true);
        }

        /// <summary>
        /// Only the first system matching physics type, analysis type and the solver at index 1 is
        /// examined. Later systems with the same values are never checked. If no system matches,
        /// the result is false. Each indexed property needs at least one value, and Solvers needs
        /// at least two.
        /// </summary>
        private bool DestinationSystemCanUseDataTransfer(string dataTransferType)
        {
            // Find the cell template that matches the target system's template.  Use its preferred data transfer types to determine if destination system supports the transfer type.
            string physicsType = _DuplicateSetup.AllSystemProperties[GeneralCellStates.PhysicsType][0];
            string analysisType = _DuplicateSetup.AllSystemProperties[GeneralCellStates.AnalysisType][0];
            string solverType = _DuplicateSetup.AllSystemProperties[GeneralCellStates.SolverType][0];
            foreach (TemplatesLoader.SystemClass systemClass in Addin.StaticHelper._systemHandler.Systems)
            {
                if (systemClass.PhysicsType == physicsType && systemClass.AnalysisTypeString == analysisType && systemClass.Solvers[1] == solverType)
                {
                    foreach (string key in systemClass.AdditionalInputs.Keys)
                    {
                        // Only inputs under setup cell template keys count. Inputs for other cells
                        // do not make a transfer type usable.
                        if (key.StartsWith("SimulationSetupCellTemplate_"))
                        {
                            foreach (TemplatesLoader.ComponentInput componentInput in systemClass.AdditionalInputs[key])
                            {
                                if (componentInput.TransferType == dataTransferType)
                                    return true; // We found a match!  Source type exists within preferred target system types
                            }
                        }
                    }
                    break; // done because system matched
                }
            }
            return false;
        }

        /// <summary>
        /// Removes any external loads from the destination that don't make sense to keep.  For example: imported loads and a model that has been
        /// replaced to a system type which doesn't support imported loads.
        /// </summary>
        /// <param name="connection">Destination connection</param>
        protected void RemoveUnnecessaryExternalLoadsInDestination(SimulationConnection connection)
        {
            // The sources are keyed by transfer type, and each key may list several source
            // containers.
            SourceContainerDictionary sourcesForContainer = GetSourcesForContainerQuery.InvokeAndWait(_Context, _containerRefSource);

            // remove imported loads for custom connections where the destination does not support either the data transfer or imported load
            foreach (string transferType in sourcesForContainer.Keys)
            {
                foreach (DataContainerReference sourceRef in sourcesForContainer[transferType])
                {
                    // A load is removed only when both conditions hold: it is an external
                    // connection with imported loads, and the destination template does not list
                    // that transfer type.
                    if (DataTransferHelper.IsExternalConnectionWithImportedLoadInMechanical(transferType) && !DestinationSystemCanUseDataTransfer(transferType))
                    {
                        // typically we want to remove all load transfers from a design assessment system to a custom system
                        // just because we don't know how to map them to the custom domain, unknowns etc.
                        DataReference createdSetupReference = GetCreatedSetupReference();
                        // The created setup's environment id is used, so the loads are deleted
                        // from the new environment, matched by the source container's name.
                        int environmentId = DataModelHelper.GetProperty<int>(_Context, createdSetupReference, StringConstants.AddinDataStrings.SimulationSetup.EnvironmentId);
                        connection.MechanicalApplicationApi.DeleteImportedLoadsById(sourceRef.Name, environmentId);

                        // Unregister from model correctly
                        DataReference dataReference = _DataSourceHelper.GetEntity(sourceRef, transferType);
                        // The entity is unregistered after its loads are deleted, so the model no
                        // longer tracks that source.
                        connection.CellUnRegisterDSId(dataReference);
                    }
                }
            }
        }
    }
}
