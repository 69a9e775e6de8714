/*
 * Creates a preview of the model's geometry by validating that the container is a SimulationModel
 * and then running a RefreshModel command on it with Preview set to true.
 */
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.Simulation.Core.DataModel;

namespace Melmedex.Simulation.Core.Commands
{
    /// <summary>
    /// Preview Body. This command will create a Preview of the CAD/Body Geometry.
    /// </summary>
    [Command("PreviewGeometry", Namespace = "Mechanical", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Private)]
    [DataContainerMethodForJournaling("Melmedex.Simulation.Core.Addin:SimulationModel", "PreviewGeometry")]

    public class PreviewGeometry : CommandHelper
    {
        /// <summary>
        /// The container to refresh.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <inheritdoc />
        public override void ExecuteCommand(IFullContext context)
        {
            // Builds a RefreshModel command in place, passing the same container and context, and
            // calls only its ExecuteCommand; RefreshModel's own ValidateArguments is not called
            // here.
            new RefreshModel{Container = Container, Preview = true}.ExecuteCommand(context);
        }

        /// <inheritdoc />
        public override void ValidateArguments(IFullContext context)
        {
            // The type string must match exactly, since string != is an ordinal, case-sensitive
            // comparison.
            if (context.Project.GetContainerType(Container) != "Melmedex.Simulation.Core.Addin:SimulationModel")
            {
                // The message gives both the expected type and the actual type, which is looked up
                // a second time.
                throw new System.ArgumentException(Message.Format("The Container parameter must be of type {0}.  " +
                                                                   "It is of type {1}",
                                                                   "Melmedex.Simulation.Core.Addin:SimulationModel",
                                                                   context.Project.GetContainerType(Container)));
            }
        }
    }
}
