using System.ComponentModel;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Meshing.Core.DataModel;
using Melmedex.Core.Locale;
using Melmedex.Core.DataSpecs;
namespace Melmedex.Meshing.Core.Commands
{
    /// <summary>
    /// <para>Saves the current state of the Meshing editor and exports a *.meshdat file.  If the Meshing editor is
    /// not currently open, the cached state (the state of the editor the last time it was closed) 
    /// of the Meshing editor will be exported.</para>
    /// 
    /// </summary>
    [Command("Export", Exposure = ExposureLevel.Internal, Namespace = "Meshing")]
    [DataContainerMethodForJournaling("Melmedex.Meshing.Core.Addin:SimulationModel", "Export")]
    public class Export : ICommand
    {
        [Parameter]
        [Description("The system's container object of the item that is being saved")]
        public DataContainerReference Model;

        [Parameter(SpecType = typeof(FilePathSpec))]
        [Description("The path and name of the .meshdat file to be written.")]
        public string FilePath;
        
        public void Execute(IFullContext context)
        {
            var dataCon = new DataSourceHelper(context);

            var mcRef = dataCon.GetEntity(Model, "MechanicalModel");
            // A model with no MechanicalModel entity is skipped silently, and no file is written.
            if (mcRef == null)
                return;

            var connectRef = dataCon.GetEntity(mcRef.Container, "SimulationConnection");
            // With no SimulationConnection under the model's container, the command returns
            // without exporting.
            if (connectRef == null)
                return;
            var connectContainer = Addin.GetSimulationConnectionObject(context, connectRef);

            // The helper is disposed once the save finishes, even if SaveDSDBAs throws.
            using (new ExternalProcessHandlers.StartAndInitializeSimulationBatchModeHelper(context, Model, true))
            {
                // Writes the editor state to FilePath; per the class summary, the cached state is
                // exported when the editor is closed.
                connectContainer.MeshingApplicationApi.SaveDSDBAs(FilePath);
            }
        }
    }
}
