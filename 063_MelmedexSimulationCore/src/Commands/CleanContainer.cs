/*
 * Empties a simulation container by finding the model container behind it and, when that model is
 * connected, running either CleanModel or CleanSolution inside a batch-mode helper scope. A model
 * container is cleaned directly. Setup, solution and results containers are cleaned through the
 * solution container resolved from them. The attributes register the command as the journaled
 * Clean method of those four container types.
 */
using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using static Melmedex.Simulation.Core.ExternalProcessHandlers;

namespace Melmedex.Simulation.Core.Commands
{
    /// <summary>
    /// Clean Container (SimulationSetup/Model/Solution/Results) - delete contents
    /// </summary>
    [DataContainerMethodForJournaling("Melmedex.Simulation.Core.Addin:SimulationSetup", "Clean")]
    [Command("CleanContainer", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Journal, Namespace = "Mechanical")]
    [DataContainerMethodForJournaling("Melmedex.Simulation.Core.Addin:SimulationModel", "Clean")]
    [DataContainerMethodForJournaling("Melmedex.Simulation.Core.Addin:SimulationSolution", "Clean")]
    [DataContainerMethodForJournaling("Melmedex.Simulation.Core.Addin:SimulationResults", "Clean")]
    public class CleanContainer : global::Melmedex.Addins.Infrastructure.CommandUtilities.CommandHelper
    {
        [Parameter]
        public DataContainerReference Container;

        public override void ExecuteCommand(IFullContext context)
        {
            DataSourceHelper helper = new DataSourceHelper(context);
            // Resolves the model container behind Container, whichever of the four types it is.
            // With no model container there is nothing to clean, so the command fails instead of
            // returning quietly.
            var canvas = helper.GetSourceContainer(Container, "Melmedex.Simulation.Core.Addin:SimulationModel", false);

            if (canvas == null)
            {
                throw new InvalidOperationException(Message.Format("Cannot find model container for {0}",
                    Container.Name));
            }

            DataReference mechanicalModel =
                helper.GetEntity(canvas, "MechanicalModel");

            // A canvas with no MechanicalModel entity skips the whole block, so the command ends
            // without cleaning and without error.
            if (mechanicalModel != null)
            {
                DataReference simulationConnection =
                    helper.GetEntity(canvas, "SimulationConnection");

                // A model without a SimulationConnection entity also returns silently, before any
                // batch-mode helper is created.
                if (simulationConnection == null)
                {
                    return;
                }

                // The helper is created before either clean call, and the using block disposes it
                // once the clean finishes or throws.
                using (var handler 
                    = new StartAndInitializeSimulationBatchModeHelper(context, canvas, true))
                {

                    // This is an exact match on the model type. A results container, for example
                    // "Melmedex.Simulation.Core.Addin:SimulationResults", fails the test and takes
                    // the solution branch.
                    if (context.Project.GetContainerType(Container) == "Melmedex.Simulation.Core.Addin:SimulationModel")
                    {
                        //clean model
                        CleanModel.Call(context, Container);
                    }
                    else
                    {
                        //clean results
                        var container = helper.GetSourceContainer(Container, "Melmedex.Simulation.Core.Addin:SimulationSolution", false);
                        CleanSolution.Call(context, container);
                    }
                }
            }
        }

        public override void ValidateArguments(IFullContext context)
        {
            var type = context.Project.GetContainerType(Container);
            // This check matches only the add-in prefix; the exact type is decided later in
            // ExecuteCommand.
            if (!type.StartsWith("Melmedex.Simulation.Core.Addin"))
            {
                throw new InvalidOperationException(Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
            }
        }
    }
}
