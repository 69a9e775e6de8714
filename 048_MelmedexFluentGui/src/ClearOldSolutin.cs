/*
 * Adds a project-schematic context-menu entry that clears old solution data from the selected
 * container after the user confirms. GuiItemCallBack decides visibility, showing the entry only
 * for a single selected Fluent solution container that still has old solution data. Invoke then
 * asks OK/Cancel and runs the clear command only on OK.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement;
using Melmedex.Fluent.Commands;
using Melmedex.Fluent.Common;
using Melmedex.ProjectSchematic.View;

using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Toolkit;


using MelmedexProject = Melmedex.Core.DataModel.ProjectSystem.Project;
using DataContainerReference = Melmedex.Core.DataModel.ProjectSystem.DataContainerReference;
using SYSWORKBENCH = Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Fluent.Gui
{
  [GuiOperation("Clear Old Solution Data", ImageName = "fluent")]
  [Visibility(AttributeOptions.PcsCell | AttributeOptions.SingleSelection)]
  [ContextMenuEntry(Priority = 2.2f)]
  public class ClearOldSolutin : IGuiOperation
  {

    public void Invoke(GuiOperationContext context)
    {
      IProtectedContext cmdContext = context.CommandContext;
      DataContainerReference container = context.View.GetSingleUISelection<DataContainerReference>();

      DialogResult result = Melmedex.UI.Toolkit.MessageBox.Show(context.Workspace.FrameWindow.Window, "This operation will remove old solution data.", "MELMEDEX Workbench",
               MessageBoxType.OKCancel, MessageBoxButtons.OK);

      // Cancel, or any answer other than OK, leaves the data untouched and runs nothing.
      if (result == DialogResult.OK)
      {
        ClearOldSolutionDataCommand.InvokeAndWait(cmdContext, container);
      }
    }
    public void GuiItemCallBack(GuiInformationContext context)
    {
      var qc = context.QueryContext;

      // Visible is reset first, so each early return below leaves the entry hidden.
      context.Visible = false;

      if (context.View.Name != "ProjectSchematic") return;
      DataContainerReference container = context.View.GetSingleUISelection<DataContainerReference>();
      if (container == null) return;

      if (Utilities.IsFluentSolutionContainer(container, qc))
      {
        context.Visible = Utilities.IsOldSolutionExist(qc, container);
      }
      else
      {
        context.Visible = false;
      }
    }
  }
}
