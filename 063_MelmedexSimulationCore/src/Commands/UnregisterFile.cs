/*
 * Detaches the files that a SimulationModel container refers to. After ValidateArguments checks
 * the container type, ExecuteCommand reads the container's "File" and "MeshFile" references in
 * turn. Each one that is set is unregistered through the core file-management command, which is
 * waited on, and then that property is set to null.
 */
using System;
using System.IO;
using Melmedex.Core.Commands;
using Melmedex.Addins.Infrastructure.CommandUtilities;

using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

using Melmedex.Simulation.Core.DataModel;

using Melmedex.Addins.Infrastructure.StaticHelpers;

namespace Melmedex.Simulation.Core.Commands
{
    [CommandAttribute("UnregisterFile", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Internal, Namespace = "Mechanical")]
    [DataContainerMethodForJournaling("Melmedex.Simulation.Core.Addin:SimulationModel", "UnregisterFile")]
    public class UnregisterFile : CommandHelper
    {
        [Parameter]
        public DataContainerReference Container;

        public override void ExecuteCommand(IFullContext context)
        {
            DataSourceHelper dataSourceHelper = new DataSourceHelper(context);
            // The entity is fetched under the "MechanicalModel" name, and every property read and
            // write below goes through this reference.
            DataReference containerRef = dataSourceHelper.GetEntity(this.Container, "MechanicalModel");
            DataReference cdbFileRef = DataModelHelper.GetProperty<DataReference>(context, containerRef, "File");
            // A null "File" skips this step, and the property is cleared only after the unregister
            // call has returned.
            if (cdbFileRef != null)
            {
                Melmedex.Core.FileManagement.Commands.UnregisterFileCommand.InvokeAndWait(context, cdbFileRef, true, true);
                DataModelHelper.SetProperty<DataReference>(context, containerRef, "File", null);
            }
            DataReference meshFileRef = DataModelHelper.GetProperty<DataReference>(context, containerRef, "MeshFile");
            // The mesh file is handled separately from "File", so a container with only one of the
            // two set still has that one unregistered and cleared.
            if (meshFileRef != null)
            {
                Melmedex.Core.FileManagement.Commands.UnregisterFileCommand.InvokeAndWait(context, meshFileRef, true, true);
                DataModelHelper.SetProperty<DataReference>(context, containerRef, "MeshFile", null);
            }
        }

        public override void ValidateArguments(IFullContext context)
        {
            string containerType = context.Project.GetContainerType(Container);
            if (!containerType.Equals("Melmedex.Simulation.Core.Addin:SimulationModel"))
            {
                throw new InvalidOperationException(Melmedex.Core.Locale.Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
            }
        }

    }
}
