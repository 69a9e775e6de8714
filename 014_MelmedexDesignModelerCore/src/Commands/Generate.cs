/*
 * Runs the generate step of the geometry editor for the geometry held in a given container, and
 * does nothing unless that geometry is running. Around the call it sets the geometry's
 * IsGeneratingModel property to true and clears it afterwards.
 */
using System.ComponentModel;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Addins.Infrastructure.StaticHelpers;

namespace Melmedex.DesignModeler.Core.Commands
{
	/// <summary>
	/// Generates the model in the Geometry Editor
	/// </summary>
    [DataContainerMethodForJournaling("Melmedex.DesignModeler.Core.Addin:Geometry", "Generate")]
    [Command("Generate", Namespace = "DesignModeler", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Journal)]
    public class Generate : ICommand
    {
        /// <summary>
        /// The Geometry Container data reference
        /// </summary>
        [Parameter]
        public DataContainerReference GeometryContainer;

        public void Execute(IFullContext context)
        {
            // This one "Geometry" reference is used for binding, the busy check and both property
            // writes, so they all act on the same object.
            DataReference geometryReference = Addin.GetDataReferenceFromContainer(context, this.GeometryContainer, "Geometry");
            DataModel.GeometryDataObject geometry = context.Project.Bind<DataModel.GeometryDataObject>(geometryReference);

            // A geometry that is not running is skipped silently, with no error.
            if (geometry.IsRunning)
            {
                Addin.throwExceptionIfGeometryAppBusy(context, geometryReference);                

                // The flag is raised only after the busy check, so a throw from that check leaves
                // it unchanged.
                DataModelHelper.SetProperty<bool>(context, geometryReference, "IsGeneratingModel", true);

                try
                {
                    geometry.GeometryEditor.Generate();
                }
                finally
                {
                    // In a finally block, so IsGeneratingModel is cleared even if Generate throws.
                    DataModelHelper.SetProperty<bool>(context, geometryReference, "IsGeneratingModel", false);
                }
            }
        }
    }
}
