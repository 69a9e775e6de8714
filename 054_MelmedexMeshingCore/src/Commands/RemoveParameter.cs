/*
 * Removes a parameter the Meshing editor published for one connection. ExecuteCommand finds the
 * parameter object by id, unlinks and deletes the framework parameter through the ParameterManager
 * commands, then deletes the data object from the container under its write lock. An id with no
 * match makes the command return without changing anything.
 */
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Meshing.Core.DataModel.Parameters;
using Melmedex.Meshing.Core.DataModel.StringConstants;
using Melmedex.ParameterManager.Commands;

namespace Melmedex.Meshing.Core.Commands
{
    /// <summary>
    /// Removes a parameter the Meshing editor published: unlinks and deletes the framework parameter, then
    /// drops its data object from the container.
    /// </summary>
    [Command("RemoveParameter", Namespace = "Meshing", Exposure = ExposureLevel.Hidden)]
    public class RemoveParameter : CommandHelper
    {
        [Parameter]
        public string ParameterId;

        /// <summary>
        /// The SimulationConnection entity of the Mesh cell.
        /// </summary>
        [Parameter]
        public DataReference ConnectionRef;

        [Parameter]
        public DataContainerReference Container;

        public override void ExecuteCommand(IFullContext context)
        {
            // Looks up the parameter object by its id for the given connection entity.
            DynamicParameterObject paramObj = ParameterHelper.FindSimulationParameter(context, ParameterId, ConnectionRef);
            // An unknown parameter id leaves nothing to remove.
            if (paramObj == null)
                return;

            // The link to the object's "Value" property is removed before the framework parameter
            // it points to is deleted.
            DisassociateParameterCommand.InvokeAndWait(context, paramObj.ParamDataRef, paramObj.GetDataReference(), "Value");
            DeleteParameterCommand.InvokeAndWait(context, paramObj.ParamDataRef);

            // The container object is fetched with the Meshing key; the cast expects a
            // DataObjectContainer.
            var containerObject = (DataObjectContainer)context.Project.GetContainerObject(Container, MeshingStringConstants.szMagicKey);
            // The data object is deleted under the container's write lock, which the using block
            // releases even if deletion throws.
            using (context.ContainerWriteLock(Container))
            {
                containerObject.DeleteDataObject(paramObj);
            }
        }

        /// <summary>
        /// Nothing is checked here; an unknown id is handled in ExecuteCommand by returning early.
        /// </summary>
        public override void ValidateArguments(IFullContext context)
        {
        }

        /// <summary>
        /// Runs the command through the given context and blocks until it completes.
        /// </summary>
        public static void InvokeAndWait(IFullContext context, string ParameterId, DataReference ConnectionRef, DataContainerReference Container)
        {
            context.InvokeAsync(new RemoveParameter { ParameterId = ParameterId, ConnectionRef = ConnectionRef, Container = Container }).Wait();
        }
    }
}
