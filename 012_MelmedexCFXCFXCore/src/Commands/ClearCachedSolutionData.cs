/*
 * Context-menu operations that clear cached CFX solution data for the selected solution container,
 * either for the active design point or for all design points. A shared base class holds a flag,
 * fixed by each of two parameterless subclasses, that sets the scope. GuiItemCallBack uses that
 * flag to hide the item when no solution container is selected, and to enable it only when a
 * matching cache directory holds a .res file. Invoke asks for confirmation, then runs
 * ClearCachedSolutionDataCommand synchronously with the same flag. A third operation with empty
 * members supplies the parent submenu entry.
 */
using System;
using System.Collections.Generic;

using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Toolkit;

using Melmedex.CFX.CFXCore.Commands;
using Melmedex.ParameterManager.Queries;
using Melmedex.CFX.Foundation;

namespace Melmedex.CFX.CFXCore.Commands
{
  using UI.Interfaces;

  public class ClearCachedSolutionDataBase: IGuiOperation, IGuiOperationContainer
  {
    /// <summary>
    /// Set once by the subclass constructor: true covers every design point, false only the active
    /// one.
    /// </summary>
    private bool _clearAllDPs;

    public ClearCachedSolutionDataBase(bool clearAllDPs)
    {
      _clearAllDPs = clearAllDPs;
    }

    public void Invoke(GuiOperationContext context)
    {
      // Null when the current selection is not a container of this entity type; the operation then
      // does nothing.
      var dataReference = UIHelpers.GetSelectedContainerByEntityType(context.View, context.Project, "Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSolutionContainer");

      if (dataReference == null)
      {
        return;
      }
      
      DialogResult dlgResult = MessageBox.Show(context.Workspace.FrameWindow.Window,
                                         "This operation will remove cached solution data.",
                                         "MELMEDEX Workbench",
                                         MessageBoxType.Warning,
                                         MessageBoxButtons.OKCancel);

      // Cancelling leaves every cache in place; InvokeAndWait blocks until the command has
      // finished.
      if (dlgResult == DialogResult.OK)
      {
        ClearCachedSolutionDataCommand.InvokeAndWait(context.CommandContext, dataReference, _clearAllDPs);
      }
    }
      
    public void GuiItemCallBack(GuiInformationContext guiInformation)
    {
      var dataReference = UIHelpers.GetSelectedContainerByEntityType(guiInformation.View, guiInformation.QueryContext.Project, "Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSolutionContainer");

      if (dataReference == null)
      {
        // Hiding instead of disabling keeps the entry out of the menu for selections that are not
        // solution containers.
        guiInformation.Visible = false;
        return;
      }

      if (_clearAllDPs)
      {
        DataReferenceSet allDps = ParameterManager.Queries.GetAllDesignPointsQuery.InvokeAndWait(guiInformation.QueryContext);

        bool hasCacheFile = false;
        foreach (DataReference dp in allDps)
        {
          if (CacheFileExists(guiInformation, dataReference, dp))
          {
            hasCacheFile = true;
            // One cache file is enough to enable the item, so the remaining design point
            // directories are not checked.
            break;
          }
        }

        guiInformation.Enabled = hasCacheFile;
      }
      else
      {
        DataReference currentDp = ParameterManager.Queries.GetActiveDesignPointQuery.InvokeAndWait(guiInformation.QueryContext);
        guiInformation.Enabled = CacheFileExists(guiInformation, dataReference, currentDp);
      }
    }

    /// <summary>
    /// Looks up the managed directory for this container and design point, and returns true only
    /// when it exists and directly contains at least one .res file. Subdirectories are not
    /// searched, and a missing directory gives false.
    /// </summary>
    private static bool CacheFileExists(GuiInformationContext guiInformation, DataContainerReference dcref, DataReference designPoint)
    {
      var cacheDir = GetContainerManagedDirectoryQuery.InvokeAndWait(
        guiInformation.QueryContext,
        "misc",
        dcref,
        "CFX",
        designPoint,
        false
        );

      if (System.IO.Directory.Exists(cacheDir))
      {
        List<String> fileList = new List<string>(System.IO.Directory.GetFiles(cacheDir, "*.res", System.IO.SearchOption.TopDirectoryOnly));

        // For example, a directory holding only .log files gives a count of 0, so the method falls
        // through to false.
        if (fileList.Count != 0)
        {
          return true;
        }
      }

      return false;
    }
  }
  
  /// <summary>
  /// This class is a specialized operation for the solution container Current only cache clear context menu item. 
  /// </summary>
  [GuiOperation("Current Design Point Only")]
  [VisibilityAttribute(AttributeOptions.InProjectModified, Feature="CFX.CacheSolutionData")]
  [ContextMenuEntryAttribute(MenuLocationString = "Clear Cached Solution Data", Priority=1.1f)]
  public class ClearCachedSolutionDataCurrentDPOnly : ClearCachedSolutionDataBase
  {
    public ClearCachedSolutionDataCurrentDPOnly()
      : base(false)
    {
    }
  }

  /// <summary>
  /// This class is a specialized operation for the solution container cache clear context menu item. 
  /// </summary>
  [GuiOperation("All Design Points")]
  [ContextMenuEntryAttribute(MenuLocationString = "Clear Cached Solution Data", Priority=1.2f)]
  [VisibilityAttribute(AttributeOptions.InProjectModified, Feature="CFX.CacheSolutionData")]
  public class ClearCachedSolutionDataAllDPs : ClearCachedSolutionDataBase
  {
    public ClearCachedSolutionDataAllDPs()
      : base(true)
    {
    }
  }

  /// <summary>
  /// This class is a GUI operation that sets up the solution container cache clear parent context menu item. 
  /// </summary>
  [ContextMenuAttribute(Priority=53.12f)]
  [GuiOperation("Clear Cached Solution Data")]
  [Visibility  (AttributeOptions.InProject, Feature="CFX.CacheSolutionData")]
  public class ClearCachedSolutionDataSubmenu : IGuiOperation, IGuiOperationContainer
  {
    /// <summary>
    /// Both members are empty because the class only carries the attributes for the parent menu
    /// entry that groups the two clear operations.
    /// </summary>
    void  IGuiOperation.           Invoke        ( GuiOperationContext context         ) {}
    void  IGuiOperationContainer.  GuiItemCallBack   ( GuiInformationContext context    ) {}
  }

}
