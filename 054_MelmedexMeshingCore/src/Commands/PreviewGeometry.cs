/*
 * Previews a Meshing simulation container's geometry by running a RefreshModel command with
 * Preview set, on the same container and context. ValidateArguments rejects any container whose
 * type is not the Meshing SimulationModel.
 */
using System;

using Melmedex.Core.Units;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

using Melmedex.Addins.Infrastructure.StaticHelpers;


namespace Melmedex.Meshing.Core.Commands
{
	[Command("PreviewGeometry",
	     Namespace = "Meshing",
	     Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Isolated)]
	[DataContainerMethodForJournaling("Melmedex.Meshing.Core.Addin:SimulationModel", "PreviewGeometry")]
	public partial class PreviewGeometry : Melmedex.Addins.Infrastructure.CommandUtilities.CommandHelper
    {
        /// <summary>
        /// Required container reference; its type is checked in ValidateArguments.
        /// </summary>
        [Parameter(IsOptional = false)]
        public DataContainerReference Container;

		/// <summary>
        /// Command Processing Code
        /// </summary>
        public override void ExecuteCommand(IFullContext context)
		{

			RefreshModel refreshModelCmd = new RefreshModel();
			refreshModelCmd.Container = this.Container;
			refreshModelCmd.Preview = true;
			// ExecuteCommand is called directly with this context, so the refresh runs inside this
			// command rather than being invoked as a separate command.
			refreshModelCmd.ExecuteCommand(context);
		}

        public override void ValidateArguments(IFullContext context)
        {
            DataContainerReference simulationContainer = Container;

            string simulationContainerType = context.Project.GetContainerType(simulationContainer);

            // The type comparison is exact and case-sensitive, and the error reports both the
            // expected and the actual type.
            if (simulationContainerType != "Melmedex.Meshing.Core.Addin:SimulationModel")
                throw new ArgumentException(Melmedex.Core.Locale.Message.Format("The Container parameter must be of type {0}.  It is of type {1}",
                    "Melmedex.Meshing.Core.Addin:SimulationModel", simulationContainerType));
        }
	}

}
