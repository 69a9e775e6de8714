/*
 * Internal command that starts the Mechanical editor for one model container. ValidateArguments
 * rejects containers whose type does not begin with "Melmedex.Simulation.Core.Addin".
 * ExecuteCommand chooses one of two start paths.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Simulation.Core.Commands
{
    [Command("StartSimulationEditor", Namespace = "Mechanical", Exposure = ExposureLevel.Internal)]
    public class StartSimulationEditor : Melmedex.Addins.Infrastructure.CommandUtilities.CommandHelper
    {
        [Parameter(Default = null)]
        public DataContainerReference ModelContainer;

        [Parameter(Default = false)]
        public bool IsBatchMode;

        [Parameter(Default = true)]
        public bool RequireLicense;

        [Parameter(Default = false, IsOptional = true)]
        public bool StartReadOnly;

        public override void ExecuteCommand(IFullContext context)
        {
            // Batch mode, or no ApplicationManager, starts the process directly and opens the
            // database, passing RequireLicense and StartReadOnly through.
            if (IsBatchMode || Addin.StaticHelper.ApplicationManager == null)
            {
                ExternalProcessHandlers.StartSimulationAndOpenDatabase(context, ModelContainer, IsBatchMode, RequireLicense, false, null, StartReadOnly, false);
                return;
            }

            // Otherwise the application manager handles the start, and RequireLicense and
            // StartReadOnly are not passed along.
            ExternalProcessHandlers.StartSimulationViaApplicationManager(context, ModelContainer, new MechanicalApplicationSettings(IsBatchMode, false, true));
        }

        public override void ValidateArguments(IFullContext context)
        {
            var type = context.Project.GetContainerType(ModelContainer);
           
            if (!type.StartsWith("Melmedex.Simulation.Core.Addin"))
            {
                throw new System.InvalidOperationException(Melmedex.Core.Locale.Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
            }
        }

    }
}
