using Melmedex.Core.Commands;
using Melmedex.Core.Locale;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.CFX.Foundation.Utils;
using Melmedex.Utilities;
using Melmedex.VistaTF.DataModel.Data;
using Melmedex.ProjectSchematic;

namespace Melmedex.VistaTF.DataModel.Commands
{
    /// <summary>
    ///  This command class Updates the phsyics cell.  It just makes sure that all
    ///  necessary objects exist.
    /// </summary> 
    [Command("UpdateThroughflowSetup", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Internal, Namespace = "Turbo")]
    public class UpdateThroughflowSetupCommand : ICommand
    {
        [Parameter]
        public DataContainerReference Container; // Container representing the cell to be updated.

        #region ICommand Members

        public void Execute(IFullContext context)
        {
            // Obtain the 'Vista TF Setup' container and specify callbacks
            DataObjectContainer container = (DataObjectContainer)context.Project.GetContainerObject(Container, DataModelAddin.ContainerKey);
            // TryFirst gives null when the cell holds no Setup. The command then returns without
            // changing state or signalling outputs.
            Setup setup = container.GetDataObjectsByType<Setup>().TryFirst();

            // Make sure setup is defined
            if (setup == null)
                return;

            // Source data is refreshed before the files are written, so the solver files reflect
            // the current upstream data.
            setup.UpdateSourceData(context);
            setup.WriteSolverDataFiles(context);
            using (context.ContainerWriteLock(Container))
            {
                // The Clean state and the outputs signal are set together under one write lock, so
                // readers never see one without the other.
                setup.State = State.Clean; // ready for use as solution source data
                container.SignalOutputsGenerated();
            }
        }

        #endregion
    }
}
