using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.FEModeler.Core.DataModel;

namespace Melmedex.FEModeler.Core.Commands
{
    [Command("DeleteSetupContainer", Exposure = ExposureLevel.Internal,
    Namespace = "FEModeler")]
    [DataContainerMethodForJournaling("Melmedex.FEModeler.Core.Addin:FEMSetup", "Delete")]
    public class DeleteSetupContainerCommand : FEMCommand
    {
        /// <summary>
        /// The container to be deleted.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// This callback command deletes the selected container. It is used when the User deletes a system or exist the current project for instance.
        /// </summary>
        public override void ExecuteCommand(IFullContext context)
        {
            // The editor is closed without saving before anything is deleted, so no pending edits
            // are written back into objects that are about to be removed.
            ExitInvoker.InvokeAndWait(context, Container, ExitCommand.ExitOptions.ExitWithoutSaving);

            // Delete FEM data objects.
            var objRefList = Addin.GetFEMDataObjects(context, Container);
            foreach (var objRef in objRefList)
            {
                // The lock is held only while binding; each Delete runs after it is released, so
                // deletion does not happen inside the container read lock.
                IFEMDataObject obj = null;
                using (context.ContainerReadLock(Container))
                {
                    obj = context.Project.TryBind<IFEMDataObject>(objRef);
                }
                // TryBind can yield null when a reference no longer binds; such entries are
                // skipped rather than failing the whole deletion.
                obj?.Delete(context);
            }
        }
        #region Validating arguments

        /// <summary>
        /// For ensuring the validity of arguments in the context of the current project session.
        /// </summary>
        public override void ValidateArguments(IFullContext context)
        {
            string containerType = context.Project.GetContainerType(Container);
            // Any container type other than the FEM setup type is rejected before execution.
            if (!containerType.Equals("Melmedex.FEModeler.Core.Addin:FEMSetup"))
            {
                throw new System.InvalidOperationException(Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
            }
        }

        #endregion
    }
}
