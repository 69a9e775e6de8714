using Melmedex.CFX.Foundation.Commands;
using Melmedex.CFX.CFXCore.Data;
using Melmedex.UI.Attributes;
using Melmedex.UI;
using Melmedex.ProjectSchematic.View;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Commands;
using Melmedex.ProjectSchematic;
using Melmedex.WBDBMigrate;
using Melmedex.Core.Locale;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.UI.Interfaces;

namespace Melmedex.CFX.CFXCore.Commands
{
   /// <summary>
   /// Defines work for editing the Setup in CFX-Pre.
   /// </summary>
    [ContextMenuEntry(Priority = 50f, IsDefault = true)]
    [Visibility(AttributeOptions.Toolbars |
         AttributeOptions.Shortcut |
         AttributeOptions.ContextMenus)]
    [GuiOperation("Edit...", ImageName="CFXPre", AllowNestedOperations = true)]
    public class EditSetupGui : IGuiOperation, IGuiOperationContainer
   {
      #region IGuiOperation Implementation

      /// <summary>
      /// Handles the interactive invocation of this user interface action.
      /// </summary>
      /// <param name="context">The context in which the operation is invoked.</param>
      public void Invoke(GuiOperationContext context)
      {
         // Returns quietly when not on the project schematic or when the selected component shares
         // its data from another one, so only the owning component opens the editor.
         ProjectSchematicView psview = context.View as ProjectSchematicView;
         if (psview == null  || context.View.GetSingleUISelection<IComponentSelection>().IsSharingSlave())
            return;
         // Select the container object to edit.
         DataContainerReference container =
                    UIHelpers.GetSelectedContainerByEntityType(
                              context.View,
                              context.Project,
                              "Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSetupContainer");
         // Nothing is selected that is a CFX setup container, so there is nothing to start.
         if (container == null)
            return;
         // The busy status is set before the blocking call and cleared in finally, so a failed
         // editor launch never leaves it showing.
         psview.Workspace.SetStatus(this.ToString(), Message.Format("Starting {0}...", "CFX-Pre"), psview.Images["busy"]);
         try
         {
             // Always interactive; the call waits until the command finishes.
             EditSetupCommand.InvokeAndWait(context.CommandContext,container, true);
         }
         finally
         {
             // Clearing uses the same key, this.ToString(), as SetStatus above.
             psview.Workspace.ClearStatus(this.ToString());
         }
      }

      /// <summary>
      /// Handles the visibility and state of the user interface action.
      /// </summary>
      /// <param name="guiInformation">The information to work with.</param>
      public void GuiItemCallBack(GuiInformationContext guiInformation)
      {
         // Visibility follows the same container lookup as Invoke, so the entry appears only when
         // Invoke can find a container.
         guiInformation.Visible =
             UIHelpers.GetSelectedContainerByEntityType(guiInformation.View, guiInformation.QueryContext.Project,
                                                        "Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSetupContainer") != null;
      }
      #endregion
   }
}
