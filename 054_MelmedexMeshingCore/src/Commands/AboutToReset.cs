/*
 * Meshing command, exposed at expert level, that resets a container's engine mesh configuration:
 * it empties the stored panel values and turns off automatic setup on the container's mechanical
 * system entity, unless the mesh is imported.
 */
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Meshing.Core;

namespace Melmedex.Meshing.Core.Commands
{
	[Command("AboutToReset", Namespace = "Meshing", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.eExpert)]
	public class AboutToReset : CommandHelper
	{
		/// <summary>
		/// Identifies the mesh container whose configuration is reset.
		/// </summary>
		[Parameter]
		public DataContainerReference Container;

		/// <inheritdoc/>
		public override void ExecuteCommand(IFullContext context)
		{
			// For an imported mesh, the command returns before the busy check or any property
			// write.
			if (Addin.IsItAnImportedMesh(Container, context))
			{
				return;
			}
			// This check runs before the property writes, so a refused reset keeps the configuration.
			Addin.ThrowBusyExceptionIfMechanicalEditorBusy(context, Container);
			var dataSourceHelper = new DataSourceHelper(context);
			// Both property writes go to this entity, which is looked up from the container by
			// type name.
			DataReference mechanical_system = dataSourceHelper.GetEntity(Container, "MechanicalSystemType");
			SetEntityPropertyCommand.InvokeAndWait(context, mechanical_system, "ICEngineMeshPanelValues", (object)"");
			SetEntityPropertyCommand.InvokeAndWait(context, mechanical_system, "ICEngineAutoSetup", (object)false);
		}

		/// <inheritdoc/>
		public override void ValidateArguments(IFullContext context)
		{
		}
	}
}
