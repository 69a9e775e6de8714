/*
 * Exports the coupling setup shown in the workspace to an .sci input file chosen in a save dialog.
 * Invoke returns unless the dialog ends with OK, then runs the core export command with the tree
 * model's container reference and the chosen path. GuiItemCallBack shows the entry only inside the
 * coupling workspace. It enables the entry only when the tree's container is a Setup and that
 * component's state is UpToDate.
 */
using Melmedex.MultiphysicsCoupling.Core;
using Melmedex.MultiphysicsCoupling.Core.Commands;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Toolkit;
using Melmedex.ProjectSchematic;
using Melmedex.MultiphysicsCoupling.GUI.Models;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.MultiphysicsCoupling.GUI.GUIOperations
{
  [GuiOperation("Export SCI File", ImageName = "export")]
  [MenuEntry("File", Priority = 10.5f)]
  [Visibility(AttributeOptions.Workspace|AttributeOptions.Toolbar)]
  public class ExportSCIFile : IGuiOperation, IGuiOperationContainer
  {
    public void Invoke(GuiOperationContext context)
    {
    	string path;
    	
		  // On Cancel or close, nothing is exported and the path is ignored.
		  DialogResult result = FileDialog.ShowSaveDialog(null,@"System Coupling Input Files (*.sci)|*.sci", 0, out path, "Save coupling service input file");
		  if (result != DialogResult.OK)
      {
        return;
      }
		  
		  // The tree model's container reference identifies which setup is written to the file.
		  var tree = SCTreeModel.GetSCTreeModel(context.Workspace);
		  DataContainerReference containerRef = tree.ContainerReference;
		  
		  Melmedex.MultiphysicsCoupling.Core.Commands.ExportSCIFileInvoker.InvokeAndWait(context.CommandContext, containerRef, path);
    }
    
    public void GuiItemCallBack(GuiInformationContext context)
    {
      // Outside the coupling workspace the entry is hidden and the remaining checks are skipped.
      context.Visible = Addin.GetInSCWorkSpace(context.Workspace);
      
      if (!context.Visible) {
        return;
      }
      // Visible but disabled until the setup is confirmed up to date.
      context.Enabled = false;

      if (Addin.GetInSCWorkSpace(context.Workspace))
      {
        var tree = SCTreeModel.GetSCTreeModel(context.Workspace);
        // Only a container of the coupling Setup type can be exported; any other or null container
        // leaves the entry disabled.
        if (tree.ContainerReference != null && tree.ContainerReference.Type == @"Melmedex.MultiphysicsCoupling.Core.Addin:Setup" && tree.ContainerReference != null && tree.ContainerReference.Type == @"Melmedex.MultiphysicsCoupling.Core.Addin:Setup")
        {
          try
          {
            // Any state other than UpToDate, for example one that needs an update, keeps export
            // disabled.
            State state = Melmedex.MultiphysicsCoupling.Core.Addin.GetComponentState(tree.ContainerReference);
            context.Enabled = state == State.UpToDate;
          }
          catch(System.NullReferenceException)
          {
          }
        }
      }
    }
    
  }
}
