/*
 * Adds a Replace Scheme File entry to the Setup context menu of this add-in's components.
 * GuiItemCallBack shows the entry only for a single selected component of the add-in's container
 * type. It enables the entry only when that component's first ICEData already has a scheme file
 * path. Invoke asks for a file and passes the chosen path to AddSchemeFileCommand.
 */
using System;
using System.IO;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.ICEngine.Commands;

using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;

using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
namespace Melmedex.ICEngine.GUI
{
  [GuiOperation("Replace Scheme File")]
  [ContextMenuEntry(MenuLocationString = "Setup")]
  [Visibility(default(AttributeOptions))]
  public class ReplaceSchemeFileGuiOperation : IGuiOperation, IGuiOperationContainer
  {
    void IGuiOperation.Invoke(Melmedex.UI.GuiOperationContext context)
    {
      FileDialogReturnData path = UIUtilities.ShowOpenFileDialog("Select A Scheme File:", true);
      string filepath = path.SelectedPath;
      // When no path is selected, no command runs.
      if (!string.IsNullOrEmpty(filepath))
      {
        AddSchemeFileCommand.InvokeAndWait(context.CommandContext,filepath);        
      }      
    }

    void IGuiOperationContainer.GuiItemCallBack(GuiInformationContext context)
    {
      // Hidden and disabled by default, so any selection that fails the checks below leaves the
      // entry off.
      context.Visible = false;
      context.Enabled = false;
      
      IQueryContext queryContext = context.QueryContext;
    
      var selection = context.View.GetSingleUISelection<IComponentSelection>();
      if (selection != null && selection.Container.Type.Equals(Addin.ContainerName))
      {
        context.Visible = true;
        string path;

        DataReference solverData;
        using (queryContext.ContainerReadLock(selection.Container))
        {
          // Assumes the container holds at least one ICEData, because index 0 throws otherwise.
          solverData = queryContext.Project.GetDataReferencesByType(selection.Container, "ICEData")[0];
          path = (string)queryContext.Project.GetProperty(solverData, "SchemeFilePath");
        }

        // Only an existing path enables the entry, so replacing requires a scheme file that is
        // already set.
        if (!string.IsNullOrEmpty(path))
        {
          context.Enabled = true;
        }        
      }
    }
  }
}
