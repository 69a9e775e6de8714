/*
 * Looks up a setup container by its reference, takes the first Setup data object stored there and
 * asks it to refresh its source data. A container holding no Setup object is left untouched.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Utilities;
using Melmedex.VistaTF.DataModel.Data;

namespace Melmedex.VistaTF.DataModel.Commands
{
    [Command(
        "RefreshThroughflowSetup",
        Namespace = "Turbo",
        Exposure = Core.DataSpecs.ExposureLevel.Invisible
    )]
    [DataContainerMethodForJournaling(DataModelAddin.VistaTFSetupContainerType, "Refresh")]
    public class RefreshThroughflowSetupCommand : ICommand
    {
        /// <summary>
        /// Container representing the cell to be updated.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// Refreshes the Vista TF Setup data.
        /// </summary>
        public void Execute(IFullContext context)
        {       
            // The cast requires the container object to be a DataObjectContainer, and any other
            // type throws InvalidCastException.
            var dataContainer = (DataObjectContainer)context.Project.GetContainerObject(Container, DataModelAddin.ContainerKey);
            // Only the first Setup is refreshed. TryFirst yields null when there is none.
            var data = dataContainer.GetDataObjectsByType<Setup>().TryFirst();
            if (data == null)
            {
                return;
            }

            data.UpdateSourceData(context);
        }
    }
}
