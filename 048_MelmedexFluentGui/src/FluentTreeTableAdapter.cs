/*
 * Adapts the outline tree to an editable table view. Renaming a chart monitor node first runs the
 * entity's own ValidateDisplayName check through reflection, then applies the new name with a
 * property command. Deleting cells deletes any selected convergence charts by command before the
 * base delete runs. The saved table state is reset to header-based column sizing. Other node types
 * fall through to the base adapter.
 */
using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.Core.Messaging;
using Melmedex.Fluent.Data;
using Melmedex.UI;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Views;

using Melmedex.Fluent.Commands;
using System;
using System.Reflection;

namespace Melmedex.Fluent.Gui
{
  ///<inheritdoc/>
  public class FluentTreeTableAdapter : TreeTableAdapter
  {
    private DataView view;
    private FluentEventListener eventMonitor;
    private CreateChartVariableContextMenu chartVariableContextMenu;

    ///<inheritdoc/>
    public FluentTreeTableAdapter ()
    {
    }
    /// <summary>
    /// Gets and sets the <see cref="Melmedex.UI.Views.DataView"/> for the 
    /// <see cref="Melmedex.Fluent.Gui.FluentTreeTableAdapter"/>.
    /// </summary>
    public DataView View
    {
      get { return view; }
      set { view = value; }
    }
    /// <summary>
    /// Gets or sets the <see cref="Melmedex.Fluent.Gui.FluentEventListener"/>.
    /// </summary>
    public FluentEventListener EventMonitor
    {
      get { return eventMonitor; }
      set { eventMonitor = value; }
    }

    internal CreateChartVariableContextMenu ChartVariableContextMenu
    {
      get
      {
        return chartVariableContextMenu;
      }
      set
      {
        chartVariableContextMenu = value;
      }
    }

    /// <inheritdoc/>
    public override bool SetCellData (TreeNodeInfo node, int index,
                                      string value)
    {
      FluentTagInfo tag = node.Tag as FluentTagInfo;
      // Only chart monitor nodes take the rename path below. Any other node, or a node whose tag
      // is not a FluentTagInfo, is handled by the base adapter.
      if (tag == null || tag.NodeType != FluentTreeNodeType.ChartMonitor)
      {
        return base.SetCellData(node, index, value);
      }

      // Bail out if we don't have a valid reference
      if (tag.DataReference == null || !tag.DataReference.IsAlive)
      { return true; }

      // Test the new name to make sure the rest of the command will work
      object chartEntity = null;
      switch (tag.NodeType)
      {
        case FluentTreeNodeType.ChartMonitor:
          {
            // The entity is bound under a read lock on its container. If TryBind yields null, no
            // validation or command runs, but true is still returned.
            using (CurrentContext.AsQueryContext.
                                ContainerReadLock(tag.DataReference.Container))
            {
              chartEntity = CurrentContext.AsQueryContext.
                            Project.TryBind<ConvergenceChartEntity>(
                              tag.DataReference);
            }
            break;
          }
        default:
          break;
      }

      if (chartEntity != null)
      {
        try
        {
          // The method is looked up by name on the entity's runtime type and called with the new
          // value and false. Any exception it throws reaches this code wrapped in a
          // TargetInvocationException.
          MethodInfo displayNameSetterMethod =
            chartEntity.GetType().GetMethod("ValidateDisplayName");
          displayNameSetterMethod.Invoke(chartEntity, 
            new object[] { value, false });
        } 
        catch (TargetInvocationException tiEx)
        {
          // An InvalidOperationException from validation is rethrown as a warning-level
          // user-readable failure without a call stack. Other inner exceptions are rethrown as
          // they are. In both cases the rename command below does not run.
          if (tiEx.InnerException is InvalidOperationException)
          {
            UserReadableFailureException urfEx =
              new UserReadableFailureException(tiEx.InnerException.Message, 
                tiEx.InnerException);
            urfEx.SetMessageType(MessageType.Warning);
            urfEx.SetIncludeCallStack(false);
            throw urfEx;
          }
          else
          {
            throw;
          }
        }
        
        // Runs only after validation has passed, and waits for the command to finish.
        SetEntityPropertyCommand.InvokeAndWait(CurrentContext.AsCommandContext,
                  tag.DataReference, "DisplayText", value);
      }

      return true;
    }

    /// <inheritdoc/>
    public override bool OnCellDeleted (TableView view,
                                        TableCellsKeyEventArgs args)
    {
      UISelection<FluentTagInfo> selection =
        view.GetSelection<FluentTagInfo>();

      if (selection != null && selection.Items != null)
      {
        foreach (FluentTagInfo tag in selection.Items)
        {
          // Only references typed "ConvergenceChart" are deleted. DataReference is cleared on
          // every selected tag, chart or not.
          if (tag.DataReference != null &&
              tag.DataReference.Type == "ConvergenceChart")
          {
            DeleteMonitorChart.InvokeAndWait(
              CurrentContext.AsCommandContext, tag.DataReference);
          }
          tag.DataReference = null;
        }
      }

      // The base delete runs after every selected chart has been removed.
      return base.OnCellDeleted(view, args);
    }

    protected override void AdjustSavedUIState(View view,
                                                bool forModelHook)
    {
      base.AdjustSavedUIState(view, forModelHook);
      // Assumes UIState is a TableViewUIState. After the base adjustment, the list is left holding
      // exactly one mode, ColumnHeader.
      List<GridViewAutoSizeMode>
      colSizeModeList = (this.UIState as TableViewUIState).ColumnAutoSizeMode;
      colSizeModeList.Clear();
      colSizeModeList.Add(GridViewAutoSizeMode.ColumnHeader);
    }
  }
}
