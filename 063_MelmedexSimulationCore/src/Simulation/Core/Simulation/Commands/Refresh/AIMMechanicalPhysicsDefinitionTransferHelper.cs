/*
 * Decides whether connections from "Physics Definition" or "Meshing" components into simulation
 * model cells should be limited. It also finds a container's output provider cell and that cell's
 * transfer data object. The decision depends on a feature flag and on the target system's solver,
 * analysis and physics types.
 */
using System.Collections.Generic;
using System.Linq;

using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.Utilities;

using Melmedex.Simulation.Core.Commands;
using Melmedex.Simulation.Core.DataModel;

namespace Melmedex.Simulation.Core.Commands.Refresh
{
    public class AIMMechanicalPhysicsDefinitionTransferHelper
    {
        #region Constants

        public const string AIMPhysicsDefinitionTaskContainer = "Melmedex.Study.Addin.Addin:Task.Physics Definition";
        public const string AIMMechanicalPhysicsDefinitionOutputProvider = "AIMMechanicalPhysicsDefinitionOutputProvider";
        public const string AIMMechanicalPhysicsDefinitionOutput = "AIMMechanicalPhysicsDefinitionOutput";
        #endregion


        /// <summary>
        /// Returns false for any other source, or for any target other than
        /// "SimulationModelCellTemplate". With the feature off, Physics Definition sources are
        /// always limited. Otherwise a source is limited unless the target matches one of the seven
        /// listed type combinations. For example, a Meshing source into a target with MELMEDEX,
        /// Modal and Structural gives false.
        /// </summary>
        internal static bool CanLimitAIMConnections(ModelCanUseTransferData modelCanUseTransferData)
        {
            if (modelCanUseTransferData.SourceComponentTemplate.Name != "Physics Definition" &&
                modelCanUseTransferData.SourceComponentTemplate.Name != "Meshing")
            {
                return false;
            }

            if (modelCanUseTransferData.TargetComponentTemplate.Name != "SimulationModelCellTemplate")
            {
                return false;
            }

            bool featuresEnabled = Features.Current.GetFeatureState("Mechanical.AIMContactsTransfer").IsEnabled;
            if (!featuresEnabled && modelCanUseTransferData.SourceComponentTemplate.Name == "Physics Definition")
            {
                return true;
            }

            // The indexers throw when a key is missing or its list is empty. Only the first value
            // of each list is compared.
            string target_physicsType = modelCanUseTransferData.TargetSystemProperties["PhysicsType"][0];
            string target_analysisType = modelCanUseTransferData.TargetSystemProperties["AnalysisType"][0];
            string target_solverType = modelCanUseTransferData.TargetSystemProperties["SolverType"][0];

            if ((target_solverType == "MELMEDEX" && target_analysisType == "Static" && target_physicsType == "Electric") ||
               (target_solverType == "MELMEDEX" && target_analysisType == "Magnetostatics" && target_physicsType == "Electromagnetics") ||
               (target_solverType == "MELMEDEX" && target_analysisType == "Modal" && target_physicsType == "Structural") ||
               (target_solverType == "MELMEDEX" && target_analysisType == "Static" && target_physicsType == "Structural") ||
               (target_solverType == "MELMEDEX" && target_analysisType == "SteadyState" && target_physicsType == "Thermal") ||
               (target_solverType == "MELMEDEX" && target_analysisType == "Static" && target_physicsType == "ThermalElectromagnetics") ||
               (target_solverType == "MELMEDEX" && target_analysisType == "Transient" && target_physicsType == "Thermal"))
            {
                return false;
            }

            return true;
        } 

        /// <summary>
        /// Returns the provider's "TransferDataObject" property, or null when the container has no
        /// provider.
        /// </summary>
        internal static DataReference GetAIMMechanicalPhysicsDefinitionOutputDataReference(IQueryContext context, DataContainerReference container)
        {
            DataReference transferProvider = GetAIMMechanicalPhysicsDefinitionOutputProviderDataReference(context, container);

            if (transferProvider != null)
            {
                return DataModelHelper.GetProperty<DataReference>(context, transferProvider, "TransferDataObject");
            }

            return null;
        }

        internal static DataReference GetAIMMechanicalPhysicsDefinitionOutputProviderDataReference(IQueryContext context, DataContainerReference container)
        {
            // Searches by the provider type-name constant. Only the first match is used.
            IEnumerable<DataReference> AIMPhysicsDefinitionCells = ProjectSchematicHelper.GetDataReferencesByType(context, container, AIMMechanicalPhysicsDefinitionOutputProvider);
            DataReference transferProvider = AIMPhysicsDefinitionCells.TryFirst();

            return transferProvider;
        }        

        /// <summary>
        /// Always returns an empty sequence.
        /// </summary>
        internal static IEnumerable<string> GetCopiedAuxillaryFileNameExtensions()
        {
            return Enumerable.Empty<string>();         
        }     
    }
}
