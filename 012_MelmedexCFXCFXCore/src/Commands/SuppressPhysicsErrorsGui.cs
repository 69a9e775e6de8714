using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.CFX.CFXCore.Commands;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;

namespace Melmedex.CFX.CFXCore.Commands
{
    /// <summary>
    /// Gui item for the SuppressPhysicsErrors command
    /// </summary>
    [GuiOperation( "Suppress Physics Errors", ImageName = "CFXPre", AllowNestedOperations = true )]
    [Visibility( AttributeOptions.AllverticalViews | AttributeOptions.CFXPre )]
    [ContextMenuEntry]
    public class SuppressPhysicsErrorsGui : IGuiOperation, IGuiOperationContainer
    {
        /// <summary>
        /// Invoke the command for the Gui item.
        /// </summary>
        public void Invoke( GuiOperationContext context )
        {
            // Collect the currently selected node.
            DataContainerReference selectedSetupCont =
               UIHelpers.GetSelectedContainerByEntityType( context.View, context.Project, "Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSetupContainer" );
            // With no setup container selected, the command is not run and nothing happens.
            if ( selectedSetupCont != null )
            {
                SuppressPhysicsErrorsInvoker.InvokeAndWait( context.CommandContext, selectedSetupCont );
            }
        }

        /// <summary>
        /// Enable/Disable.
        /// </summary>
        public void GuiItemCallBack( GuiInformationContext guiInformation )
        {
            // Find the selected container.
            DataContainerReference selectedSetupCont =
               UIHelpers.GetSelectedContainerByEntityType( guiInformation.View, guiInformation.QueryContext.Project, "Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSetupContainer" );
            // Hiding the entry here keeps it off menus where no setup container is selected, so
            // Invoke is never offered without one.
            if ( selectedSetupCont == null )
            {
                guiInformation.Visible = false;
                return;
            }

            // Determine if the error suppression flags are currently enabled.
            // Use the first setup source object we see.
            bool enabled = false;
            // The property is read under a read lock on the selected container.
            using (guiInformation.QueryContext.ContainerReadLock(selectedSetupCont))
            {
              // There can be only one such source object
              foreach (Melmedex.Core.DataModel.DataReference primary in
                guiInformation.QueryContext.Project.GetDataReferencesByType(selectedSetupCont, "CFXSetupProperties"))
              {

                  // Get the property
                  object obj = guiInformation.QueryContext.Project.GetProperty
                                (primary, "PhysicsErrSuppressEnabled");
                  // A missing property reads as disabled; a non-null value must be a bool or the
                  // cast throws.
                  enabled = (obj!= null) && ((bool) obj);
                  // Only the first reference is read; any further references do not affect the
                  // result.
                  break;
              }
            }
            // Visibility follows the enabled flag, so when suppression is not allowed the entry is
            // hidden, not just greyed out.
            guiInformation.Enabled = enabled;
            guiInformation.Visible = guiInformation.Enabled;
        }
    }
}
