/*
 * Adds the default context-menu Edit operation for meshing, setup and solution cells in the
 * project schematic. Invoke finds the selected cell and brings an already running solver window
 * forward instead of editing. Otherwise it runs the confirmation checks (setup-edit warning,
 * shared-data prompt), then branches by container kind to decide whether the cell is refreshed
 * from upstream before GuiUtilities opens the editor. In the Yes/No/Cancel prompts, Yes refreshes,
 * No edits the current data and Cancel stops. A status message set before the try block is cleared
 * in its finally block, so every later return clears it.
 */
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.ProjectSchematic.Data;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Fluent.Commands;
using Melmedex.Fluent.Data;
using Melmedex.Fluent.Query;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.UI;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Views;
using System.Diagnostics;
using Melmedex.Fluent.Common;
using Melmedex.Fluent.Cortex;
using Melmedex.Core.Preference.Queries;
using Melmedex.Core.Preference.Commands;
using System;
using Melmedex.UI.Dialogs;
using Melmedex.Core.Locale;
using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Standard;
using System.Collections.ObjectModel;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.ProjectSchematic.View;
using System.Linq;
using Melmedex.Core.DataModel;

namespace Melmedex.Fluent.Gui
{
  [GuiOperation("Edit...", AllowNestedOperations = true, ImageName = "fluent")]
  [Visibility(AttributeOptions.ContextMenu | AttributeOptions.ProjectSchematicGraphOnly | AttributeOptions.ProjectSchematicTable)]
  [ContextMenuEntry(Priority = 2.01f, IsDefault = true)]
  [ApplicableView("ProjectSchematic")]
  public class OpenInFluentGui : IGuiOperation, IGuiOperationContainer
  {
    /// <summary>
    /// Returns the user's Yes, No or Cancel answer to an upstream-mesh-changed question.
    /// </summary>
    private static DialogResult RefreshDialog(GuiOperationContext context)
    {
      return CommonUtilities.ShowMessageBox(null,
          Message.Format("The upstream mesh of this cell has changed. " +
          "Do you want to load the new mesh?"),
          MessageBoxType.Question, MessageBoxButtons.YesNoCancel);
    }

    private static bool okToEdit(IComponentSelection cellSel, IProtectedContext context)
    {
      DataReference cellRef = cellSel.Entity;
      return okToEdit(cellRef, context);
    }

    /// <summary>
    /// Returns true for a null reference or an unshared cell. For a shared cell it asks first: OK
    /// breaks the shares connection and returns true, while any other answer returns false and the
    /// edit stops.
    /// </summary>
    private static bool okToEdit(DataReference cellRef, IProtectedContext context)
    {
      if (null != cellRef)
      {
        if (IsComponentSharedQuery.InvokeAndWait(context, cellRef))
        {      
          DialogResult dialogResult = CommonUtilities.ShowMessageBox(null,
              Message.Format("The selected cell shares its data with another cell. To edit this cell, this \n {0} {1}", "connection needs to be broken. Do you wish to break this connection and \n",
              "proceed with the edit?"), MessageBoxType.Question, MessageBoxButtons.OKCancel);

          if (dialogResult == DialogResult.OK)
          {
            DeleteSharesConnectionCommand.InvokeAndWait(context, cellRef, null);
            return true;
          }

          return false;
        }
      }

      return true;
    }

    public void Invoke(GuiOperationContext context)
    {
      IProtectedContext operationContext = context.CommandContext;
      View view = context.Workspace.GetView("ProjectSchematic", true);
      IComponentSelection cellSel = view.GetSingleUISelection<IComponentSelection>();

      DataContainerReference container = null;
      DataReference cref = null;
      ComponentEntity cell = null;
      // The schematic component selection wins. Only without it, and only in the workspace named
      // ASim, is the view's first DataReference selection bound to a component; any other case
      // ends with no action.
      if (cellSel != null)
      {
        container = cellSel.Container;
        cref = cellSel.Entity;
      }
      else if (context.View.Workspace.Name == "ASim")
      {
        // Only the first selected item is used; with no selected item the operation ends.
        DataReference viewElement = context.View.GetSelection<DataReference>().Items.FirstOrDefault();
        if (viewElement == null)
        {
          return;
        }

        // A null from TryBind means the selection is not a component, so nothing happens.
        cell = operationContext.Project.TryBind<ComponentEntity>(viewElement);
        if (cell == null)
        {
          return;
        }

        container = cell.DataContainer;
        cref = viewElement;
      }
      else
      {
        return;
      }

      // A process ID above -1 means a solver process is already attached to the container. Its
      // window is raised unless it runs in batch mode, and in both cases Invoke returns without
      // refreshing or editing.
      int processID = GetCortexProcessIDQuery.InvokeAndWait(operationContext, container);
      if (processID > -1)
      {
        if (!Commands.Utilities.IsFluentInBatchMode(operationContext, container))
        {
          // The using block disposes the Process handle once the window has been activated.
          using (var process = Process.GetProcessById(processID))
          {
            Application.ActivateWindow(process);
          }
        }
        return;
      }

      // Only setup containers can trigger the warning, and only when their solution container has
      // output or initial data, which a setup edit does not load.
      bool hasMaterialOrRegionsConnection = false;
      if (Commands.Utilities.IsFluentSetupContainer(container, operationContext))
      {
        var solutionContainer = GetSolutionContainer.InvokeAndWait(context.CommandContext, container);
        hasMaterialOrRegionsConnection = ContainerHasOutput.InvokeAndWait(context.CommandContext, solutionContainer) ||
                                         SolutionHasInitialData.InvokeAndWait(context.CommandContext, solutionContainer);
      }

      if (hasMaterialOrRegionsConnection)
      {
        // With the PromptOnSetupEdit preference off, no dialog appears and the edit proceeds. OK
        // continues and, when the box is ticked, turns the preference off and saves it; any other
        // result ends the operation.
        bool showDisconnectLoadDataMsg = (bool)GetPreferenceValueQuery.InvokeAndWait(operationContext, "PromptOnSetupEdit");
        DialogWithCheckBox dlgCheckBox = new DialogWithCheckBox();
        if (showDisconnectLoadDataMsg)
        {
          dlgCheckBox.ShowDialog((Window)context.Workspace.FrameWindow.Window, Message.Format("Selecting Edit from Setup cell loads mesh and settings and not the current case/data files or the initial data file. If you want to load current or initial data files, select Edit from the Solution cell instead. Do you want to continue editing? "), Message.Format("Don't show this message again"));
          if (dlgCheckBox.DialogResult == DialogResult.OK)
          {
            if (dlgCheckBox.Checked)
            {
              SetPreferenceValueCommand.InvokeAndWait(operationContext, "PromptOnSetupEdit", false);
              SavePreferencesCommand.InvokeAndWait(operationContext, "FluentPreferences");
            }
          }
          else
          {
            return;
          }
        }
      }

      // Runs after the process and setup-warning checks, so a shared cell is offered for
      // disconnection only once an edit is about to happen.
      if (!okToEdit(cref, operationContext))
      {
        return;
      }
      // if not ok to edit, then don't edit

      ProjectSchematicView psview = context.View as ProjectSchematicView;
      // The status is set only for a ProjectSchematicView, and a failed busy-image lookup is
      // swallowed so the status text still appears without an icon.
      if (psview != null)
      {
        Melmedex.UI.Toolkit.Image image = null;
        try
        {
          image = psview.Images["busy"];
        }
        catch { }
        psview.Workspace.SetStatus(this.ToString(), Message.Format("Starting FLUENT"), image);
      }

      try
      {
        if (Commands.Utilities.IsFluentTGridContainer(container, operationContext))
        {
          // Only DesignedParameterized triggers a refresh here. Without a mesh the refresh runs
          // silently; with one the user chooses.
          State currentState = GetContainerState.InvokeAndWait(operationContext, container);
          if (currentState == State.DesignedParameterized)
          {
            TGridData fTGridData = Utilities.GetFluentTGridObject(container, operationContext);
            bool haveMesh = false;
            using (operationContext.ContainerReadLock(container))
            {
              if (fTGridData.TGridMesh != null)
              {
                haveMesh = true;
              }
            }
            if (haveMesh == true)
            {
              DialogResult dr = CommonUtilities.ShowMessageBox(null,
            Message.Format("Upstream data of this cell has changed. " +
            "Do you want to refresh this cell using upstream geometry cell input?"),
            MessageBoxType.Question, MessageBoxButtons.YesNoCancel);
              if (dr == DialogResult.Cancel)
              { return; }
              else if (dr == DialogResult.Yes)
              {
                RefreshComponentCommand.InvokeAndWait(operationContext, cref);
              }
            }
            else
            {
              RefreshComponentCommand.InvokeAndWait(operationContext, cref);
            }
          }

          // Every TGridCADImportOptions object whose tessellation is CFD surface mesh is checked
          // under a read lock. The first failing check shows a warning and ends the operation
          // without editing.
          DataObjectContainer doc = context.Project.GetContainerObject(container, Addin.containerKey)
                                            as DataObjectContainer;
          if (doc != null)
          {

            using (operationContext.ContainerReadLock(container))
            {
              foreach (DataObject d in doc.GetDataObjectsByType("TGridCADImportOptions"))
              {
                TGridCADImportOptions tgcadOption = (TGridCADImportOptions)d;

                if (tgcadOption.TessellationOption == "CFD surface mesh")
                {
                  // Example: with no size-field file, CT_Min 0.0 fails the first check. CT_Min 0.5
                  // with CT_Max 0.5 fails the second, because max is not above min. With a
                  // size-field file, an empty file name fails the third.
                  if (!tgcadOption.CT_UseSizeFieldFile && tgcadOption.CT_Min == 0.0)
                  {
                    CommonUtilities.ShowMessageBox(null,
             Message.Format("Warning: Conformal faceting minsize value is not explicitly set."),
             MessageBoxType.Warning, MessageBoxButtons.OK);
                    return;
                  }
                  if (!tgcadOption.CT_UseSizeFieldFile && (tgcadOption.CT_Max <= tgcadOption.CT_Min))
                  {
                    CommonUtilities.ShowMessageBox(null,
             Message.Format("Warning: Conformal faceting maxsize must be greater than or equal to minsize."),
             MessageBoxType.Warning, MessageBoxButtons.OK);
                    return;
                  }
                  if (tgcadOption.CT_UseSizeFieldFile && (tgcadOption.CT_SizeFieldFileName == ""))
                  {
                    CommonUtilities.ShowMessageBox(null,
             Message.Format("Warning: Conformal faceting Size-field file should not be empty."),
             MessageBoxType.Warning, MessageBoxButtons.OK);
                    return;
                  }
                }
              }
            }
          }

          // Meshing containers open in Graph mode through the setup-settings path once every
          // import option has passed.
          GuiUtilities.GetSetupLauncherSettingsAndEdit(context, 
              container,
              LauncherEditMode.Graph);
        }
        else if (Commands.Utilities.IsFluentSetupContainer(container, operationContext))
        {
          State currentState = GetContainerState.InvokeAndWait(operationContext, container);
          bool refreshContainer = false;
          // Only DesignedParameterized can refresh. Without output it refreshes silently. With
          // output, the message depends on what changed: upstream containers and parameters, only
          // containers, or only parameters. When neither changed, the refresh runs without asking.
          if (currentState == State.DesignedParameterized)
          {
            if (!ContainerHasOutput.InvokeAndWait(operationContext, container))
            {
              refreshContainer = true;
            }
            else
            {
              bool isParameterOutOfDate = IsParameterOutOfDateQuery.InvokeAndWait(operationContext, container);
              ReadOnlyCollection<DataContainerReference> containersChanged =
                GetModifiedUpstreamContainersQuery.InvokeAndWait(operationContext, container, null);
              DialogResult dr = DialogResult.Cancel;
              string optionalUiMsg = null;

              if (containersChanged.Count > 0 && (isParameterOutOfDate != false))
              {
                optionalUiMsg = Message.Format("The upstream mesh and parameter values of this cell have changed. " +
                                      "Do you want to load the new mesh and parameter?");
              }
              else if (containersChanged.Count > 0)
              {
                optionalUiMsg = Message.Format("The upstream mesh of this cell has changed. " +
                                      "Do you want to load the new mesh?");
              }
              else if (isParameterOutOfDate)
              {
                optionalUiMsg = Message.Format("The parameter values of this cell have changed." +
                    "Do you want to load the new parameter values?");
              }

              if (optionalUiMsg != null)
              {
                dr = CommonUtilities.ShowMessageBox(null, optionalUiMsg, MessageBoxType.Question, MessageBoxButtons.YesNoCancel);
                if (dr == DialogResult.Cancel)
                {
                  return;
                }
                else if (dr == DialogResult.Yes)
                {
                  refreshContainer = true;
                }
              }
              else
              {
                refreshContainer = true;
              }
            }
          }

          if (refreshContainer)
          {
            RefreshComponentCommand.InvokeAndWait(operationContext, cref);
          }

          // The editor opens only when the mesh is connected and available; otherwise an error is
          // shown and nothing is launched, although any refresh above has already run.
          bool isMeshConnectedAndAvailable =
              IsMeshConnectedAndAvailableQuery.InvokeAndWait(operationContext, container);
          if (isMeshConnectedAndAvailable)
          {
            GuiUtilities.GetLauncherSettingsAndEdit(context, container, LauncherEditMode.Graph);
          }
          else
          {
            CommonUtilities.ShowMessageBox(null,
              Message.Format("The input mesh file required for FLUENT does not exist.  Please update the Mesh cell before starting FLUENT."),
              MessageBoxType.Error, MessageBoxButtons.OK);
          }
        }
        else
        {
          // Remaining containers follow the solution path: the setup container's state and this
          // container's state together decide whether the setup, this cell, or neither is
          // refreshed.
          State solverSettingsState = GetContainerState.InvokeAndWait(operationContext, container);
          DataContainerReference setupContainer = GetSetupContainer.InvokeAndWait(operationContext, container);
          State setupState = GetContainerState.InvokeAndWait(operationContext, setupContainer);
          bool refreshSolverSettingsContainer = false;
          bool refreshSetupContainer = false;
          // With the setup up to date, UpToDate, DesignEditingInProgress and Outdated edit without
          // a refresh, and DesignUnmeshed refreshes silently.
          if (setupState == State.UpToDate)
          {
            switch (solverSettingsState)
            {
              case State.UpToDate:
              case State.DesignEditingInProgress:
              case State.Outdated:
                break;
              case State.DesignUnmeshed:
                refreshSolverSettingsContainer = true;
                break;
              default:
                // DesignedParameterized without output refreshes silently. Otherwise the user is
                // asked, unless the cell is connected to system coupling and no solution refresh
                // is required; in that case neither flag is set.
                if (solverSettingsState == State.DesignedParameterized &&
                    !ContainerHasOutput.InvokeAndWait(operationContext, container))
                {
                  refreshSolverSettingsContainer = true;
                }
                else if (!Commands.Utilities.IsConnectedToSystemCoupling(operationContext, container) ||
                         Commands.Utilities.IsSolutionRefreshRequired(operationContext, container))
                {
                  DialogResult dr = CommonUtilities.ShowMessageBox(null,
                      Message.Format("Upstream data of this cell has changed. " +
                      "Do you want to refresh this cell using upstream mesh and settings?"),
                      MessageBoxType.Question, MessageBoxButtons.YesNoCancel);
                  if (dr == DialogResult.Cancel)
                  {
                    return;
                  }
                  else if (dr == DialogResult.Yes)
                  {
                    refreshSolverSettingsContainer = true;
                  }
                }
                break;
            }
          }
          else if (setupState == State.DesignedParameterized ||
                   setupState == State.Outdated ||
                   setupState == State.DesignUnmeshed)
          {
            if (
                solverSettingsState == State.DesignInProgress ||
                solverSettingsState == State.DesignUnmeshed ||
                (solverSettingsState == State.DesignedParameterized &&
                 !ContainerHasOutput.InvokeAndWait(operationContext, container)))
            {
              refreshSetupContainer = true;
            }
            else
            {
              DialogResult dr = CommonUtilities.ShowMessageBox(null,
                    Message.Format("The mesh or parameters provided to the Setup cell has changed. " +
                    "Do you want to load the new mesh and settings?"),
                    MessageBoxType.Question, MessageBoxButtons.YesNoCancel);
              if (dr == DialogResult.Cancel)
              {
                return;
              }
              else if (dr == DialogResult.Yes)
              {
                refreshSetupContainer = true;
              }
            }
          }

          // The setup container's first component is refreshed before this cell's own component.
          if (refreshSetupContainer)
          {
            var tgGridContainer = setupContainer;
            DataReference setupCompo = GetComponentsForContainerQuery.InvokeAndWait(operationContext, tgGridContainer, false).First();
            RefreshComponentCommand.InvokeAndWait(operationContext, setupCompo);
          }
          // Example: refreshSolverSettingsContainer alone refreshes cref before and again after
          // the editor call, while refreshSetupContainer alone refreshes it only before.
          if (refreshSetupContainer || refreshSolverSettingsContainer)
          {
            RefreshComponentCommand.InvokeAndWait(operationContext, cref);
          }
          GuiUtilities.GetLauncherSettingsAndEdit(context, container, LauncherEditMode.Graph);
          if (refreshSolverSettingsContainer)
          {
            RefreshComponentCommand.InvokeAndWait(operationContext, cref);
          }
        }
      }
      finally
      {
        if (psview != null)
        {
          psview.Workspace.ClearStatus(this.ToString());
        }
      }
    }

    /// <summary>
    /// Outside the ProjectSchematic view the item is hidden. With no single container selected,
    /// Visible and Enabled are left as they arrived.
    /// </summary>
    public void GuiItemCallBack(GuiInformationContext context)
    {
      if (context.View.Name != "ProjectSchematic")
      {
        context.Visible = false;
        return;
      }

      View view = context.Workspace.GetView("ProjectSchematic", true);
      DataContainerReference selection = view.GetSingleUISelection<DataContainerReference>();
      if (selection != null)
      {
        if (Commands.Utilities.IsFluentSetupContainer(selection, context.QueryContext) || Commands.Utilities.IsFluentSolutionContainer(selection, context.QueryContext)
            || Commands.Utilities.IsFluentTGridContainer(selection, context.QueryContext))
        {
          context.Visible = true;
          // Disabled only when the solver is both running and in batch mode; running interactively
          // or not running leaves the item enabled.
          context.Enabled = !Commands.Utilities.IsFluentRunning(context.QueryContext, selection) || !Commands.Utilities.IsFluentInBatchMode(context.QueryContext, selection);
        }
        // For a meshing container this replaces the enabled state set above: the item is enabled
        // only when the selected component is the container's first component.
        if (Commands.Utilities.IsFluentTGridContainer(selection, context.QueryContext))
        {
          var state = GetContainerState.InvokeAndWait(context.QueryContext, selection);
          var comp = GetComponentsForContainerQuery.InvokeAndWait(context.QueryContext, selection, false);
          var currentSelectedCompRef = view.GetSingleUISelection<DataReference>();
          if (comp[0] == currentSelectedCompRef)
          {
            context.Enabled = true;
          }
          else
          {
            context.Enabled = false;
          }
        }
      }
    }
  }
}
