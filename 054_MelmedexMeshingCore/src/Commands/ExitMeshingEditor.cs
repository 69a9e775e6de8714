/*
 * Closes the meshing editor tied to a model container, saving its database first unless told not
 * to. ValidateArguments rejects any container whose type lacks the meshing addin prefix.
 * ExecuteCommand looks up the MechanicalModel entity and passes its container to the
 * save-and-close or close-only handler. InvokeAndWait runs the command from a protected context
 * and blocks until it finishes.
 */
using System.ComponentModel;
using System;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Meshing.Core.DataModel;
using Melmedex.Core.Locale;
using Melmedex.Core.DataSpecs;
namespace Melmedex.Meshing.Core.Commands
{
	[Command("ExitMeshingEditor", Exposure = ExposureLevel.Internal, Namespace = "Meshing")]
    [DataContainerMethodForJournaling("Melmedex.Meshing.Core.Addin:SimulationModel", "Exit")]
	public class ExitMeshingEditor	: CommandHelper
	{
        [Parameter]
        [Description("The DataContainerReference to the Model Component that is associated with the Meshing editor to be closed.")]
		public DataContainerReference Container;

        /// <summary>
        /// Callers that omit this flag get a save before the editor closes.
        /// </summary>
        [Parameter(IsOptional = true, Default = true)]
        [Description("Bool flag to save the database on exit of the editor")]
        public bool SaveDatabase;

        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, bool SaveDatabase)
        {
            var configuration = new InvokeConfiguration();
            // The configuration declares that the caller will wait, which matches the Wait call
            // that blocks on the returned task.
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, new ExitMeshingEditor { Container = Container, SaveDatabase = SaveDatabase }).Wait();
        }

        public override void ExecuteCommand(IFullContext context)
        {
            var dataCon = new DataSourceHelper(context);
            var mcRef = dataCon.GetEntity(Container, "MechanicalModel");
            // With no mechanical model, nothing is closed and no error is raised.
            if (mcRef == null)
                return;
            dataCon.GetEntity(Container, "SimulationConnection");
            if (SaveDatabase)
            {
                ExternalProcessHandlers.SaveDSDBAndCloseSimulationEditor(context, mcRef.Container);
            }
            else
            {
                ExternalProcessHandlers.CloseSimulationEditor(context, mcRef.Container);
            }
        }

        public override void ValidateArguments(IFullContext context)
        {
            var containerType = context.Project.GetContainerType(Container);
            // This is a prefix test, so a type such as
            // "Melmedex.Meshing.Core.Addin:SimulationModel" passes.
            if (!containerType.StartsWith("Melmedex.Meshing.Core.Addin"))
                throw new InvalidOperationException(Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
        }
    }
}
