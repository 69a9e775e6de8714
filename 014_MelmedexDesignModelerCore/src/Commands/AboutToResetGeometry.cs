using Melmedex.Core.Commands;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.DataModel.ProjectSystem;
namespace Melmedex.DesignModeler.Core.Commands
{
    /// <summary>
    /// AboutToResetGeometry Command: Ensures that the geometry editor is not currently busy prior to reset
    /// </summary>
    [DataContainerMethodForJournaling("Melmedex.DesignModeler.Core.Addin:Geometry", "AboutToResetGeometry")]
    [Command("AboutToResetGeometry", Exposure = ExposureLevel.Hidden, Namespace = "DesignModeler")]
	public class AboutToResetGeometry : Melmedex.Core.Commands.ICommand
	{
		/// <summary>
        /// [Not available through the DSL]
        /// </summary>
        public void Execute(Melmedex.Core.Commands.IFullContext context)
        {
            // Container must be set before Execute runs. It is the geometry container whose editor
            // gets checked.
            DataReference geomDataReference = Addin.GetDataReferenceFromContainer(context, this.Container, "Geometry");
            // This throws when the geometry application is busy. The exception stops the reset
            // from going ahead while the editor is in the middle of an operation.
            Melmedex.DesignModeler.Core.Addin.throwExceptionIfGeometryAppBusy(context, geomDataReference);
        }

		/// <summary>
        /// The Geometry Container data reference
        /// </summary>
        [Parameter]
        public Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container;
	}
}
