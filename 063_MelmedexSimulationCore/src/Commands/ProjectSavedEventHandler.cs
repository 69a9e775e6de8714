using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Addins.Infrastructure.Events;
using System;
using System.Collections.Generic;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Simulation.Core.DataModel;
using Melmedex.Utilities;
using Melmedex.JobManager;

namespace Melmedex.Simulation.Core.Commands
{
    /// <summary>
    /// Event handler for the ProjectSaved and ProjectReplaced events of Simulation systems.
    /// </summary>
    internal class ProjectSavedEventHandler
    {
        /// <summary>
        /// Creates a new ProjectSavedEventHandler and hooks any application-level event handlers
        /// </summary>
        public ProjectSavedEventHandler()
        {
            // Handlers are subscribed on the process-wide FrameworkEvents singleton and are never
            // unsubscribed here, so creating more than one instance would run each handler once
            // per instance.
            FrameworkEvents frameworkEvents = FrameworkEvents.Instance;
            frameworkEvents.ProjectSaved += frameworkEvents_ProjectSaved;
            frameworkEvents.ProjectReplaced += frameworkEvents_ProjectReplaced;
        }
        /// <summary>
        /// This event handler is invoked when the project is saved.
        /// Used to tell each running Mechanical application that the project was saved.
        /// </summary>
        /// <param name="sender">Event source</param>
        /// <param name="e">Event arguments</param>
        private void frameworkEvents_ProjectSaved(object sender, FrameworkEventArgs e)
        {
            // Mark that the project has been saved at least once
            // This variable is used to enable saving the journal.
            Addin.StaticHelper.ProjectEverSaved = true;

            DataSourceHelper dataSourceHelper = new DataSourceHelper(e.Context);
            // Every SimulationModel container is visited; a project with none does nothing beyond
            // setting the saved flag above.
            foreach (DataContainerReference simulationModelContainer in (e.Context as IQueryContext).Project.GetContainersByType("Melmedex.Simulation.Core.Addin:SimulationModel"))
            {
                // Find the Mechanical application to check if it is opened.
                DataReference mechanicalModel = ListOperations.TryFirst(ProjectSchematicHelper.GetDataReferencesByType(e.Context as IQueryContext, simulationModelContainer, "MechanicalModel"));
                // A model without a MechanicalModel reference is skipped rather than treated as an
                // error.
                if (mechanicalModel != null)
                {
                    // A missing SimulationConnection entity means no application was ever attached
                    // to this model, so there is nothing to notify.
                    DataReference simulationConnectionReference = dataSourceHelper.GetEntity(mechanicalModel.Container, "SimulationConnection");
                    if (simulationConnectionReference != null)
                    {
                        // Get Simulation Connection object from the DataReference
                        SimulationConnection simConnection = Addin.GetSimulationConnectionObject(e.Context as IQueryContext, simulationConnectionReference);
                        // Set variable to indicate the project was saved.
                        if (simConnection.IsRunning())
                        {
                            // Only a running application is told about the save; a stopped one is
                            // left alone.
                            simConnection.MechanicalApplicationApi.SetProjectSaved();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// This event handler is invoked after the project was opened and replaced the current project.
        /// Used to modify the existing Simulation system to enhance the system definition with attribute names for hidden properties.
        /// Used to flag the CAD file path for update and to start polling any existing jobs during an open of an existing project.
        /// </summary>
        /// <param name="sender">Event source</param>
        /// <param name="e">Event arguments</param>
        private void frameworkEvents_ProjectReplaced(object sender, FrameworkEventArgs e)
        {
            // only care about open project
            if (e.EventInformation.Source == "OpenCommand")
            {
                // These three steps run only when the replace came from opening a project, not
                // from other sources that also raise ProjectReplaced.
                ModifyProjectToUseVolatileSystemAttributeNames(e);

                SetNewCADFilePathForProjectOpen(e);

                // Job polling resumes after attribute renaming and CAD flagging, so the solutions
                // it reads are already in their opened form.
                MonitorJobs(e);
            }
        }

        private void MonitorJobs(FrameworkEventArgs e)
        {
            // Monitor any existing jobs
            foreach (DataContainerReference simulationSolutionContainer in (e.Context as IQueryContext).Project.GetContainersByType("Melmedex.Simulation.Core.Addin:SimulationSolution"))
            {
                // Only the first RemoteUpdateInformationStorage reference per solution is used;
                // others are ignored.
                DataReference remoteUpdateInformationStorageReference = ListOperations.TryFirst(ProjectSchematicHelper.GetDataReferencesByType(e.Context as IQueryContext, simulationSolutionContainer, "RemoteUpdateInformationStorage"));
                if (remoteUpdateInformationStorageReference != null)
                {
                    // TryBind may yield null, so a reference that cannot be bound is skipped
                    // instead of stopping the loop over the remaining solutions.
                    RemoteUpdateInformationStorage storage = (e.Context as IQueryContext).Project.TryBind<RemoteUpdateInformationStorage>(remoteUpdateInformationStorageReference);
                    if (storage != null)
                    {
                        JobStatusManager.Instance.StartPollingForJobs(storage);
                    }
                }
            }
        }

        private void SetNewCADFilePathForProjectOpen(FrameworkEventArgs e)
        {
            DataSourceHelper dataSourceHelper = new DataSourceHelper(e.Context);
            foreach (DataContainerReference simulationModelContainer in (e.Context as IQueryContext).Project.GetContainersByType("Melmedex.Simulation.Core.Addin:SimulationModel"))
            {
                DataReference mechanicalModel = ListOperations.TryFirst(ProjectSchematicHelper.GetDataReferencesByType(e.Context as IQueryContext, simulationModelContainer, "MechanicalModel"));
                if (mechanicalModel != null)
                {
                    // The flag is only set here; the CAD path itself is refreshed later by
                    // whatever reads this property.
                    DataModelHelper.SetProperty(e.Context, mechanicalModel, "UpdateCADFilePathForProjectOpen", true);
                }
            }
        }

        /// <summary>
        /// Modify project to use volatile system attribute names for hidden properties
        /// </summary>
        /// <param name="e"></param>
        void ModifyProjectToUseVolatileSystemAttributeNames(FrameworkEventArgs e)
        {
            // These are base names; any attribute whose key contains one of them is matched, and
            // it is renamed to "VOLATILE:" followed by the base name.
            const string SM_UPDATE_TO_SELF = "NumUpstreamSteadyStateThermal";
            const string TM_UPDATE_TO_SELF = "NumUpstreamTransientThermal";

            DataContainerReference projectContainer = e.Context.Project.GetStaticContainer(CreateSchematicCommand.StaticID);
            IEnumerable<DataReference> projectSystems = ProjectSchematicHelper.GetDataReferencesByType(e.Context as IQueryContext, projectContainer, "System");
            foreach (DataReference projectSystem in projectSystems)
            {
                if (ProjectHierarchyHelpers.IsMechanicalSystem(e.Context, projectSystem))
                {
                    // The attribute dictionary is edited in place and then written back, and only
                    // when something was renamed, which avoids a needless property change on open.
                    Dictionary<string, string> systemAttributes = DataModelHelper.GetProperty<Dictionary<string, string>>(e.Context, projectSystem, "Attributes");
                    bool replacedSMUpdateToSelfAttributeName = ReplaceAttributeNameWithVolatilePrefixAttributeName(SM_UPDATE_TO_SELF, systemAttributes);
                    bool replacedTMUpdateToSelfAttributeName = ReplaceAttributeNameWithVolatilePrefixAttributeName(TM_UPDATE_TO_SELF, systemAttributes);
                    if (replacedSMUpdateToSelfAttributeName || replacedTMUpdateToSelfAttributeName)
                    {
                        DataModelHelper.SetProperty(e.Context, projectSystem, "Attributes", systemAttributes);
                    }
                }
            }
        }

        /// <summary>
        /// Iterates over system attributes to find instance containing the attribute name specified and replace the attribute name with a volatile system prefix attribute name.
        /// Method replaces property if attribute name is found and returns a flag indicating result.
        /// </summary>
        /// <param name="baseAttributeName"></param>
        /// <param name="systemAttributes"></param>
        bool ReplaceAttributeNameWithVolatilePrefixAttributeName(string baseAttributeName, Dictionary<string, string> systemAttributes)
        {
            // Only the first key that matches is renamed, and the loop is left at once, since
            // editing the dictionary while enumerating its keys would throw on the next step. A
            // key already renamed, such as "VOLATILE:NumUpstreamTransientThermal", is skipped, so
            // an already converted key is left as it is and does not report true.
            foreach (string attributeName in systemAttributes.Keys)
            {
                if (attributeName.Contains(baseAttributeName) && attributeName != "VOLATILE:" + baseAttributeName)
                {
                    string newAttributeName = string.Format("{0}{1}", "VOLATILE:", baseAttributeName);
                    string attributeValue = systemAttributes[attributeName];
                    systemAttributes.Remove(attributeName);
                    // Add throws if the new key already exists under a different original key, for
                    // example when both "X_NumUpstreamSteadyStateThermal" and
                    // "VOLATILE:NumUpstreamSteadyStateThermal" are present.
                    systemAttributes.Add(newAttributeName, attributeValue);
                    return true;
                }
            }
            return false;
        }
    }
}
