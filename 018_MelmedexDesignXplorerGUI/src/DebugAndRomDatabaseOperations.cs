/*
 * Holds DesignXplorer developer and ROM database operations. Three diagnostic entries under DX
 * Development dump the design points cache to a file, show it in a dialog, or export link data.
 * Each is gated by a feature flag and by Addin.HasNonImportedContext, and Invoke repeats the
 * context check. The ROM export writes a Response Surface meta-model to a .dxrs file; it is shown
 * only for non-shared containers and enabled only when the model's solve status is Valid. The ROM
 * import loads a recently used or chosen file into the selected ReducedOrderModel container and is
 * enabled only while that container holds no ROModel.
 */
using System;
using System.IO;
using System.Text;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.MetaModelManager;
using Melmedex.ProjectSchematic;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Toolkit;
using LocaleMessage = Melmedex.Core.Locale.Message;

namespace Melmedex.DesignXplorer.GUI
{
  [GuiOperation("Dump DX Design Points Cache to File", IsNestableOperation = true), ApplicableView("ProjectSchematic"), ApplicableView("TabularDataView"), ApplicableView("Data"), MenuEntry("DX Development", Priority = 2f),
  Visibility(AttributeOptions.CheckApplicableContext | AttributeOptions.CheckApplicableView | AttributeOptions.CheckCompatibleUI)]
  public class DumpDesignSetCacheToFileOperation : IGuiOperation, IGuiOperationContainer
  {
    public void Invoke(GuiOperationContext context)
    {
      // Invoking without a non-imported context does nothing, matching the callback's hiding rule.
      if (Commands.Addin.HasNonImportedContext == false)
        return;

      string targetFile;
      var retVal = Melmedex.UI.Toolkit.FileDialog.ShowSaveDialog(UIManager.Instance.MainWindow.Window, out targetFile, true);
      // Proceeds only when a non-empty path was chosen and the dialog returned OK or Yes.
      if (targetFile.Length > 0 && (retVal == DialogResult.OK || retVal == DialogResult.Yes))
      {
        try
        {
          Commands.Addin.SessionManager.DumpDesignSetCacheToFile(targetFile);
        }
        catch (Exception)
        {
        }
      }
    }

    public void GuiItemCallBack(GuiInformationContext context)
    {
      // Hides the entry when either the feature is disabled or there is no non-imported context;
      // otherwise visibility is left as set by the attributes.
      if (Melmedex.Utilities.Features.Current.GetFeatureState("DesignXplorer.DumpDesignSetCache").IsEnabled == false || Commands.Addin.HasNonImportedContext == false)
        context.Visible = false;
    }
  }

  [GuiOperation("Show DX Design Points Cache", IsNestableOperation = true), ApplicableView("ProjectSchematic"), ApplicableView("TabularDataView"), ApplicableView("Data"), MenuEntry("DX Development", Priority = 2.1f),
  Visibility(AttributeOptions.CheckApplicableContext | AttributeOptions.CheckApplicableView | AttributeOptions.CheckCompatibleUI)]
  public class ShowDesignSetCacheOperation : IGuiOperation, IGuiOperationContainer
  {
    public void Invoke(GuiOperationContext context)
    {
      if (Commands.Addin.HasNonImportedContext == false)
        return;

      // Stays empty if reading the cache throws, so the dialog still opens, showing only the
      // heading.
      string text = string.Empty;
      try
      {
        text = Commands.Addin.SessionManager.DumpDesignSetCache;
      }
      catch (Exception)
      {
      }

      StringBuilder sb = new StringBuilder();
      // HTML body: a localized heading followed by the cache text in a preformatted block.
      const string dumpFormat = "<H2>{0}</H2><PRE>{1}</PRE>";
      sb.AppendFormat(dumpFormat, LocaleMessage.Format("Detailed Design Points Cache"), text);
      string caption = LocaleMessage.Format("Design Points Cache for all Design Exploration Systems");
      DXDialog.ShowDXDialog(caption, sb.ToString());
    }

    public void GuiItemCallBack(GuiInformationContext context)
    {
      if (Melmedex.Utilities.Features.Current.GetFeatureState("DesignXplorer.DumpDesignSetCache").IsEnabled == false || Commands.Addin.HasNonImportedContext == false)
        context.Visible = false;
    }
  }

  [GuiOperation("Dump Link", IsNestableOperation = true), ApplicableView("ProjectSchematic"), ApplicableView("TabularDataView"), ApplicableView("Data"), MenuEntry("DX Development", Priority = 2f),
  Visibility(AttributeOptions.CheckApplicableContext | AttributeOptions.CheckApplicableView | AttributeOptions.CheckCompatibleUI)]
  public class DumpLinkDictionary : IGuiOperation, IGuiOperationContainer
  {
    public void Invoke(GuiOperationContext context)
    {
      if (Commands.Addin.HasNonImportedContext == false)
        return;

      // A null or empty path means no file was chosen, and nothing is exported.
      string path = Melviren.ParameterManager.Gui.ExportDataToCsvFileHelper.ShowExportDialog(context);
      if (!string.IsNullOrEmpty(path))
      {
        try
        {
          ExportLinkCommand.InvokeAndWait(context.CommandContext, path, false);   
        }
        catch (Exception)
        {
        }
      }
    }

    public void GuiItemCallBack(GuiInformationContext context)
    {
      if (Melmedex.Utilities.Features.Current.GetFeatureState("DesignXplorer.DumpLinkDictionary").IsEnabled == false || Commands.Addin.HasNonImportedContext == false)
        context.Visible = false;
    }
  }

  /// <summary>
  /// Export a db from a Response Surface
  /// </summary>
  [GuiOperation("Export as ROM database", ImageName = "export"), ApplicableView("ProjectSchematic"), ContextMenuEntry(Priority = 15.1f), ToggleVisibilityContainerType("Melmedex.DesignXplorer.Commands.Addin:ResponseSurface"),
  Visibility(AttributeOptions.CheckApplicableViewType | AttributeOptions.CheckHasData | AttributeOptions.CheckCompatibleUI)]
  public class ExportAsRomDatabase : IGuiOperation, IGuiOperationContainer
  {
    public void Invoke(GuiOperationContext context)
    {
      DataContainerReference container = context.View.GetSingleUISelection<DataContainerReference>();
      if (container == null)
        return;

      string fileName;
      // Opens in the remembered export folder with the .dxrs filter at index 0.
      var res = Melmedex.UI.Toolkit.FileDialog.ShowSaveDialog(context.Workspace.FrameWindow.Window, Melmedex.UI.OptionsHelper.GetExportUIFolder(), "DesignXplorer ROM databases (*.dxrs)|*.dxrs| All Files(*)|*", 0, out fileName);
      if (res == DialogResult.OK)
      {
        // The chosen directory is stored before the export runs, so the next export dialog opens
        // there.
        OptionsHelper.SetExportUIFolder(Path.GetDirectoryName(fileName));
        DataReference metaModel = Commands.Addin.GetMetaModelFromContainer(context.CommandContext, container);
        ExportInvoker.InvokeAndWait(context.CommandContext, metaModel, fileName);
      }
    }

    public void GuiItemCallBack(GuiInformationContext context)
    {
      // If earlier checks, such as the ResponseSurface container-type toggle, already hid the
      // entry, it stays hidden. Otherwise it is reset to hidden and shown again only after the
      // feature and sharing checks pass.
      if (context.Visible == false)
        return;

      context.Visible = false;

      if (Melmedex.Utilities.Features.Current.GetFeatureState("DesignXplorer.ExportRomDatabase").IsEnabled == false)
        return;

      // Do not show the contextual menu if container we are looking at is part of a sharing relationship (module)
      IComponentSelection selection = context.View.GetSingleUISelection<IComponentSelection>();
      // Containers that are sharing slaves in a module relationship, or a missing component
      // selection, keep the entry hidden.
      if (selection == null || selection.IsSharingSlave())
        return;

      context.Visible = true;

      DataContainerReference container = context.View.GetSingleUISelection<DataContainerReference>();
      DataReference metaModel = Commands.Addin.GetMetaModelFromContainer(context.QueryContext, container);

      // The entry is visible but disabled until the meta-model's SolveStatus property equals
      // Valid.
      context.Enabled = ((enumMMSolveStatus)GetEntityPropertyQuery.InvokeAndWait(context.QueryContext, metaModel, "SolveStatus") == enumMMSolveStatus.Valid);
    }
  }

  [GuiOperation("Import a ROM database", ImageName = "Unknown"), RecentlyUsedFiles("DesignXplorerROMFileType", FileFilter = "DesignXplorer ROM databases (*.dxrs)|*.dxrs| All Files(*)|*", ImageName = "DesignXplorer"), ContextMenuEntry(Priority = 12.1f),
    Visibility(AttributeOptions.CheckCompatibleUI)]
  public class ImportRomDatabase : Melmedex.UI.RecentlyUsedFilesOperation
  {
    public override void Invoke(GuiOperationContext context)
    {
      // GetPath() comes from the RecentlyUsedFilesOperation base and supplies the file passed to
      // the import.
      DataContainerReference container = GetSelectedContainerByEntityType(context.View, context.Project, "Melmedex.DesignXplorer.Commands.Addin:ReducedOrderModel");
      ImportFileInvoker.InvokeAndWait(context.CommandContext, container, GetPath());
    }

    public override void GuiItemCallBack(GuiInformationContext context)
    {
      // The entry starts hidden and is shown only once the feature is enabled and a
      // ReducedOrderModel container is selected.
      context.Visible = false;

      if (Melmedex.Utilities.Features.Current.GetFeatureState("DesignXplorer.ExportRomDatabase").IsEnabled == false)
        return;

      DataContainerReference container = GetSelectedContainerByEntityType(context.View, context.QueryContext.Project, "Melmedex.DesignXplorer.Commands.Addin:ReducedOrderModel");
      if (container == null)
        return;

      context.Visible = true;
      // The container read lock is held while counting ROModel references, and the entry is
      // enabled only when the count is zero.
      using (context.QueryContext.ContainerReadLock(container))
        context.Enabled = (context.QueryContext.Project.GetDataReferencesByType(container, "ROModel").Count == 0);
    }

    /// <summary>
    /// Returns the first selected container whose type string equals entityType. Callers treat a
    /// null result as no matching selection.
    /// </summary>
    static DataContainerReference GetSelectedContainerByEntityType(Melmedex.UI.Views.View view, IReadDataModel project, string entityType)
    {
      UISelection<DataContainerReference> selection = view.GetSelection<DataContainerReference>();

      return selection.Items.Find(t => project.GetContainerType(t).Equals(entityType));
    }
  }
}
