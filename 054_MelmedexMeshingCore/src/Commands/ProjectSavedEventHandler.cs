/*
 * Keeps the meshing add-in in step with project save and open events. The constructor hooks two
 * framework events. On save, it records that the project has been saved and tells each running
 * meshing application, reached through a simulation model's mechanical model, that the project was
 * saved. When the open command replaces the project, it can first run a one-time linking upgrade
 * and then mark each model so its CAD file path is refreshed.
 */
using Melmedex.Addins.Infrastructure.Events;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Meshing.Core.DataModel;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Utilities;

namespace Melmedex.Meshing.Core.Commands
{
    internal class ProjectSavedEventHandler
    {
        /// <summary>
        /// Subscribing at construction means creating an instance is all it takes to attach both
        /// handlers to the shared framework event source.
        /// </summary>
        public ProjectSavedEventHandler()
        {
            var frameworkEvents = FrameworkEvents.Instance;
            // Meshing Application Events
            frameworkEvents.ProjectSaved += frameworkEvents_ProjectSaved;
            frameworkEvents.ProjectReplaced += frameworkEvents_ProjectReplaced;
        }

        private void frameworkEvents_ProjectSaved(object sender, FrameworkEventArgs e)
        {
            // The flag is set before the loop, so it is recorded even when no simulation model or
            // running connection exists.
            Addin.StaticHelper.ProjectEverSaved = true;
            var helper = new DataSourceHelper(e.Context);
            foreach (var simModelContainerRef in e.Context.Project.GetContainersByType("Melmedex.Meshing.Core.Addin:SimulationModel"))
            {
                // ISSUE:  Assumes One to One relationship between SimulationModel and Mechanical containers.

                var mechanicalRef = ListOperations.TryFirst(e.Context.GetDataReferencesByType(simModelContainerRef,
                                                                                              "MechanicalModel"));
                if (mechanicalRef != null)
                {
                    // The connection entity is looked up in the mechanical model's own container,
                    // not in the simulation model container being iterated.
                    DataReference simulationConnectionReference = helper.GetEntity(mechanicalRef.Container,
                                                                                   "SimulationConnection");
                    if (simulationConnectionReference != null)
                    {
                        SimulationConnection pCon = Addin.GetSimulationConnectionObject(e.Context, simulationConnectionReference);
                        // Only an application that is currently running is told about the save; a
                        // stopped one is left alone.
                        if (pCon.IsRunning())
                        {
                            pCon.MeshingApplicationApi.SetProjectSaved();
                        }
                    }
                }
            }
        }

        private void SetNewCADFilePathForProjectOpen(FrameworkEventArgs e)
        {
            new DataSourceHelper(e.Context);
            foreach (var simModelContainerRef in e.Context.Project.GetContainersByType("Melmedex.Meshing.Core.Addin:SimulationModel"))
            {
                // ISSUE:  Assumes One to One relationship between SimulationModel and Mechanical containers.
                DataReference mechanicalRef = ListOperations.TryFirst(e.Context.GetDataReferencesByType(simModelContainerRef, "MechanicalModel"));
                if (mechanicalRef != null)
                {
                    // Flag the model so the CAD path is updated when the project is opened in a different location.
                    DataModelHelper.SetProperty<bool>(e.Context, mechanicalRef, "UpdateCADFilePathForProjectOpen", true);
                }
            }
        }
        private void frameworkEvents_ProjectReplaced(object sender, FrameworkEventArgs e)
        {
            // Only replacements caused by the open command are handled; any other replacement
            // source does nothing here.
            if (e.EventInformation.Source == "OpenCommand")
            {
                if (Addin.StaticHelper.ShouldCauseMechanicalToUpgradeMechanicalSystemLinking &&
                    e.Context.IsAddinLoaded("Melmedex.Simulation.Core.Addin"))
                {
                    // The handler waits for the asynchronous upgrade to return before clearing the
                    // flag, so the flag is reset only after the upgrade ran and before CAD paths
                    // are flagged.
                    e.Context.InvokeAsync("Simulation.UpgradeProjectForMechanicalLinking", new object[0]).Wait();
                    Addin.StaticHelper.ShouldCauseMechanicalToUpgradeMechanicalSystemLinking = false;
                }
                SetNewCADFilePathForProjectOpen(e);
            }
        }
    }
}
