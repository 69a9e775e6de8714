/*
 * Builds the "Copy Design Points to" context submenu and runs the copy that each entry triggers.
 * The menu builder lists up to 20 live DOE components, and each entry holds a DoeGuiOperation
 * bound to one DOE model and its label. When invoked, that operation collects the selected design
 * points from the same table helper the builder uses. It checks them against the target's input
 * ranges, asks the user how to handle points outside them, then imports through
 * ImportDesignPointsInvoker. Two CSV export operations are also defined here: each fixes a table
 * or chart data type in its constructor and hands the work to ExportDataOperationsHelper.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.ParameterManager.Models;
using Melmedex.ProjectSchematic.View;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using static Melmedex.UI.Views.TableModel;
using Coordinate = Melmedex.UI.Views.TableModel.Coordinate;
using Melmedex.UI.Views;
using Melmedex.UI.Toolkit;
using System.Collections.Generic;
using System.Linq;
using LocaleMessage = Melmedex.Core.Locale.Message;

namespace Melmedex.DesignXplorer.GUI
{
  public class CopyDesignPointsToGuiOperation : GuiOperation
  {
    public override void Invoke(GuiOperationContext context)
    {
    }

    /// <summary>
    /// Upper bound on DOE entries added to the submenu; containers skipped for lacking a live
    /// meta-model do not count toward it.
    /// </summary>
    private const int MaxDOE = 20;

    /// <summary>
    /// Builds nothing unless a ProjectSchematic view exists in the workspace and the given view has
    /// at least one selected design point. Otherwise it registers a heading at priority 1000.01,
    /// followed by one child item per DOE container.
    /// </summary>
    public static void BuildCopyDesignPointsToMenu(UI.Views.View view)
    {
      // Need a contextual menu only if this was called from the ProjectSchematic and that a Design Point series is selected
      ProjectSchematicView pView = view.Workspace.GetView("ProjectSchematic") as ProjectSchematicView;
      if (pView == null)
        return;

      // Any() stops the lazy helper at its first yielded point, so the check stays cheap on large
      // selections.
      if (DesignPointsTableHelper.GetSelectedDesignPoints(view).Any() == false)
        return;

      // The heading carries a CopyDesignPointsToGuiOperation, whose Invoke has an empty body; each
      // child entry performs its own copy.
      UIManager.Instance.ContextMenuManager.AddDynamicEntity(Melmedex.UI.MenuEntityType.Heading, LocaleMessage.MarkAsTranslatable("Copy Design Points to"), true, "copy", ImageHelper.Instance.ImageLibrary, 1000.01f, null, new CopyDesignPointsToGuiOperation(), true, false);
      // Child items name this heading text as their menu path so they nest under it; both strings
      // must match.
      string[] path = new string[] { "Copy Design Points to" };

      IQueryContext db = CurrentContext.AsQueryContext;
      int num = 0;
      // Each added item gets a priority 0.01 above the previous one, so entries keep enumeration
      // order: 1000.01, 1000.02, 1000.03 and so on.
      float priority = 1000.01f;
      // For now, we only list DOE type
      foreach (DataContainerReference component in db.Project.GetContainersByType("Melmedex.DesignXplorer.Commands.Addin:DOE"))
      {
        DataReference doeModel = Commands.Addin.GetMetaModelFromContainer(db, component);
        // Containers whose meta-model is missing or no longer alive are skipped before the counter
        // increments.
        if (doeModel == null || doeModel.IsAlive == false)
          continue;

        DOEModelDataObject DOEObjectType = db.Project.TryBind<DOEModelDataObject>(doeModel);
        bool isCustom = DOEObjectType.IsCustom(db);
        string label = Addin.GetComponentLabel(db, pView, doeModel.Container);

        // The label is captured in the DoeGuiOperation and reused as the target name in its
        // warning dialogs.
        UIManager.Instance.ContextMenuManager.AddDynamicEntity(Melmedex.UI.MenuEntityType.Item, label, false, "copy", ImageHelper.Instance.ImageLibrary, priority, path, new DoeGuiOperation(doeModel, label), true, false, "N/A", isCustom);
        priority += 0.01f;
        num++;

        // After the 20th added item the loop stops, and any remaining DOE containers are not
        // listed.
        if (num == MaxDOE)
          break;
      }
    }
  }

  /// <summary>
  /// Copies the currently selected design points into the single DOE model fixed at construction.
  /// </summary>
  public class DoeGuiOperation : GuiOperation
  {
    private readonly DataReference _doeModel;
    private readonly string _label;

    /// <exclude />
    internal DoeGuiOperation(DataReference model, string label)
    {
      _doeModel = model;
      _label = label;
    }

    public override void Invoke(GuiOperationContext context)
    {
      // Copying the lazy selection into a list enumerates it once, so the range check and the
      // import see the same points.
      List<DataReference> pointsToTransfer = new List<DataReference>(DesignPointsTableHelper.GetSelectedDesignPoints(context.View));
      if (pointsToTransfer.Count == 0)
        return;

      // Scan points to transfer and check if out of range
      bool isOutOfRange = false;
      // Stays true unless the first out-of-range point reports no parameters whose range could be
      // widened.
      bool allowUpdatingInputRange = true;

      DesignSetHelper dsHelper = new DesignSetHelper(context.CommandContext, _doeModel);
      dsHelper.EnableParametersCache();
      foreach (DataReference point in pointsToTransfer)
      {
        bool isDisposed;
        Dictionary<DataReference, Melmedex.Utilities.Pair<string, object>> outOfRange;
        bool retVal = dsHelper.CheckDesignPointInputValues(point, out isDisposed, out outOfRange);
        // A point counts as out of range when the check returns true and the point is not
        // disposed. The loop stops at the first such point, so only that point's outOfRange map
        // decides allowUpdatingInputRange.
        if (retVal && isDisposed == false)
        {
          isOutOfRange = true;
          if (outOfRange == null || outOfRange.Count == 0)
          {
            allowUpdatingInputRange = false;
          }
          break;
        }
      }

      if (isOutOfRange)
      {
        DialogResult result;
        // Yes imports with true and returns; No falls through to the import with false; Cancel
        // aborts. No is the default button.
        if (allowUpdatingInputRange)
        {
          string message = LocaleMessage.Format("Some Design Points do not fall within the parameter range(s) of the target {0}. Click Yes to expand the range(s) of the affected parameter(s) in {0}. Click No to export the Design Points without expanding the parameter range(s) (Design Points outside of the range(s) will not be exported).", _label);
          result = MessageBox.Show(UIManager.Instance.MainWindow.Window, message, LocaleMessage.Format("MELMEDEX DesignXplorer"), MessageBoxType.Warning, MessageBoxButtons.YesNoCancel, MessageBoxDefaultButton.Button2);

          if (result == DialogResult.Cancel)
            return;

          if (result == DialogResult.Yes)
          {
            ImportDesignPointsInvoker.InvokeAndWait(context.CommandContext, _doeModel, pointsToTransfer, true);
            return;
          }
        }
        else
        {
          // Parameter ranges could not be updated (missing manager, etc.)
          string message = LocaleMessage.Format("Some Design Points do not fall within the parameter range(s) of the target {0}. Design Points outside of the range(s) will not be exported.", _label);
          result = MessageBox.Show(UIManager.Instance.MainWindow.Window, message, LocaleMessage.Format("MELMEDEX DesignXplorer"), MessageBoxType.Warning, MessageBoxButtons.OK, MessageBoxDefaultButton.Button1);

          if (result == DialogResult.Cancel)
            return;
        }
      }

      // Reached when no point was out of range, when the user chose No, or after the OK-only
      // warning.
      ImportDesignPointsInvoker.InvokeAndWait(context.CommandContext, _doeModel, pointsToTransfer, false);
    }
  }

  public static class DesignPointsTableHelper
  {
    /// <summary>
    /// Returns design point entities only for a TabularView backed by a DesignPointsTableModel; any
    /// other view yields nothing. The method is a lazy iterator, so it does no work until
    /// enumerated.
    /// </summary>
    public static IEnumerable<DataReference> GetSelectedDesignPoints(UI.Views.View view)
    {
      if (view is TabularView tabularView && tabularView.TableModel is DesignPointsTableModel model)
      {
        HashSet<int> rows = new HashSet<int>();

        foreach (Coordinate coordinates in view.GetSelection<Coordinate>().Items)
        {
          // Several selected cells in one row produce one point: for cells (2,0), (2,3) and (5,1),
          // only rows 2 and 5 are yielded.
          if (rows.Add(coordinates.Row) == false)
            continue;

          DesignPoint point = model.GetDesignPoint(coordinates.Row);
          // Rows that have no design point behind them are skipped.
          if (point == null)
            continue;

          yield return point.Entity;
        }
      }
    }
  }

  [ApplicableView("TabularDataView")]
  [GuiOperation("Export Table Data as CSV", ImageName = "export"), ContextMenuEntry(Priority = 15.1f), Visibility(AttributeOptions.CheckApplicableView | AttributeOptions.CheckHasData | AttributeOptions.CheckCompatibleUI),
  ToggleVisibility(typeof(Coordinate))]
  public class ExportTableDataOperation : ExportDatabaseOperation
  {
    public ExportTableDataOperation()
    {
      SetDataType(enumExportDataType.Table);
    }
  }

  [ApplicableView("Charts")]
  [GuiOperation("Export Chart Data as CSV", ImageName = "export"), ContextMenuEntry(Priority = 15.2f, IsDefault = false), Visibility(AttributeOptions.CheckApplicableView | AttributeOptions.CheckHasData | AttributeOptions.CheckCompatibleUI)]
  public class ExportChartDataOperation : ExportDatabaseOperation
  {
    public ExportChartDataOperation()
    {
      SetDataType(enumExportDataType.Chart);
    }
  }

  /// <summary>
  /// _dataType is set by each subclass constructor through SetDataType; if it is never set, it
  /// keeps the enum's zero value.
  /// </summary>
  public class ExportDatabaseOperation : GuiOperation
  {
    enumExportDataType _dataType;

    public override void Invoke(Melmedex.UI.GuiOperationContext context)
    {

      ExportDataOperationsHelper expDataHelper = new ExportDataOperationsHelper();
      expDataHelper.ExportData(context, _dataType);
    }

    public override void GuiItemCallBack(GuiInformationContext context)
    {
      // Only sets Visible to true; when export is not possible, the visibility already set by the
      // framework is left unchanged.
      if (ExportDataOperationsHelper.CanExportData(context, _dataType))
      {
        context.Visible = true;
      }
    }

    protected void SetDataType(enumExportDataType dataType)
    {
      _dataType = dataType;
    }
  }
}
