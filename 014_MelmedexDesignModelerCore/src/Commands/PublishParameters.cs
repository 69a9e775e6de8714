using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.DesignModeler.Core.DataModel;
using Melmedex.ParameterManager.Queries;

namespace Melmedex.DesignModeler.Core.Commands
{
    /// <summary>
    /// Publish editor parameters in Simulation. 
    /// </summary>
    [DataContainerMethodForJournaling("Melmedex.DesignModeler.Core.Addin:Geometry", "PublishParameters")]
    [Command("PublishParameters", Namespace = "DesignModeler", Exposure = ExposureLevel.IPC)]
    public class PublishParameters : ICommand
    {
        /// <summary>
        /// The Geometry Container data reference
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// Opens the geometry editor when it is not running, so that its parameters get published, and then closes it again.
        /// </summary>
        /// <param name="context">Command Context <see cref="IFullContext"/>.</param>
        public void Execute(IFullContext context)
        {
            // The "Geometry" data reference is taken from the given container and used for the
            // binding, the busy check and the running-state read.
            DataReference geometryDataRef = Addin.GetDataReferenceFromContainer(context, Container, "Geometry");
            GeometryDataObject geoObj = context.Project.Bind<GeometryDataObject>(geometryDataRef);
            // Checked before reading the running state, so a busy geometry application stops the
            // command before anything is opened.
            Addin.throwExceptionIfGeometryAppBusy(context, geometryDataRef);
            bool is_running = false;
            // When the editor is already running, nothing is opened or closed.
            is_running = DataModelHelper.GetProperty<bool>(context, geometryDataRef, "IsRunning");
            if (!is_running)
            {
                // Opening the editor is what publishes its parameters; the flag is read from the
                // bound geometry object.
                EditGeometry.InvokeAndWait(context, Container, false, geoObj.IsSpaceClaimGeometry, "");
                // shutdown the geometry 
                ExitInvoker.InvokeAndWait(context, Container);
            }
        }
    }
}
