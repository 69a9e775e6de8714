/*
 * Provides three context-menu operations on a selected solution cell: edit the model, import a
 * model file, and set or remove a user executable. In each class, Invoke runs when the item is
 * chosen, and GuiItemCallBack sets the item's visibility, text and enabled state from the current
 * selection. The operations locate their cell through Addin.GetSolutionDataContainer, read its
 * solution data object through Utilities, and take their enabled state from Addin.ShouldEnable.
 * The work itself goes to command invokers, each run synchronously with InvokeAndWait.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Toolkit;

using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;

using Melmedex.Core.Locale;
using Melmedex.Core.Addins;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Commands;
using Melmedex.Core.FileManagement;
using Melmedex.UI;
using Melmedex.Addins.Infrastructure.StaticHelpers;

using Melmedex.AUTODYN.Commands;
using Melmedex.AUTODYN.DataModel;

namespace Melmedex.AUTODYN.GUI
{
  using Utilities = Melmedex.AUTODYN.Commands.Utilities;

  /// <summary>
  /// A command to lauch the edit of the selected Autodyn model
  /// </summary>
  [Visibility(AttributeOptions.WorkbenchProject | AttributeOptions.WorkbenchTreeSelection)]
  [ContextMenuEntry(Priority = 4.1f, IsDefault = true)]
  [GuiOperation("Edit Model...", ImageName = "Autodyn")]
  public class ActivateModelEditing : IGuiOperation, IGuiOperationContainer
  {
    /// <summary>
    /// Pass off to the Autodyn commands to handle the actual invokation
    /// </summary>
    /// <param name="context"></param>
    public void Invoke(GuiOperationContext context)
    {
      // The helper shows the starting message on the status bar for the duration of the using
      // block.
      using (StatusBarMessageHelper guiMachine = new StatusBarMessageHelper(context, this, Message.Format("Starting Autodyn....")))
      {
        // Requires exactly one UI selection of the solution container type. Any other selection
        // returns silently.
        DataContainerReference activeContainerRef = context.View.GetSingleUISelection<DataContainerReference>();
        if (activeContainerRef == null || context.Project.GetContainerType(activeContainerRef) != "Melmedex.AUTODYN.DataModel.Addin:AUTODYN_Solution")
          return;

        AUTODYNSolutionDataObject solnDataObj = Utilities.GetSolutionDataObjectFromContainerRef(context.Project, activeContainerRef);
        // Gathers every container in the same system, so that stale cells anywhere in it plan an
        // update instead of a plain edit.
        List<DataContainerReference> containersInSystem = Utilities.GetAllContainersInSystem(context.CommandContext, Utilities.GetSystemForContainer(context.CommandContext, activeContainerRef));
        bool bUpdateOfOtherContainerRequired = false;
        bool bDoNotCancelEditSolution = true;
        // A pending refresh plans an update. If the user is to be prompted and declines, the
        // update is dropped, bForceUpdate is cleared on the solution data, and the linked check
        // below is skipped. If no prompt is due, the update stays planned without asking.
        if (Utilities.IsAnyContainerRefreshRequired(context.CommandContext, containersInSystem))
        {
          bUpdateOfOtherContainerRequired = true;
          if (UIHelpers.ShouldPromptUserToRefreshContainers(context, null, containersInSystem))
          {
            if (!UIHelpers.PromptToRefreshUpstreamData())
            {
              bUpdateOfOtherContainerRequired = false;
              solnDataObj.bForceUpdate = false;
              bDoNotCancelEditSolution = false; // User is canceling out of Edit.
            }
          }
        }

        // If the setup uses linked (upstream) data, the upstream cells have to be up to date
        // before the setup can be edited.
        if (bDoNotCancelEditSolution == true && solnDataObj.bLinked)
        {
          // For linked setups, each upstream source group is judged by its first container's first
          // data reference. One stale, update-needed or interrupted cell is enough to warn the
          // user and stop before any command runs.
          SourceContainerDictionary uplinkedContainers = GetSourcesForContainerQuery.InvokeAndWait(context.CommandContext, activeContainerRef);
          foreach (KeyValuePair<string, List<DataContainerReference>> kvpUplinkedContainer in uplinkedContainers)
          {
            ReadOnlyCollection<DataReference> dataReferences = GetComponentsForContainerQuery.InvokeAndWait(context.CommandContext, kvpUplinkedContainer.Value[0], false);
            ComponentState state = GetComponentStateQuery.InvokeAndWait(context.CommandContext, dataReferences[0]);
            if (state.State == State.RefreshRequired || state.State == State.UpdateRequired || state.State == State.Interrupted)
            {
              guiMachine.UpdateStatusMessage(Message.Format("Update the upstream cell before editing the Autodyn system setup cell."));
              UI.Toolkit.MessageBox.Show(((FrameWindow)UIManager.Instance.MainWindow).Window,
                                         "Please update the upstream cell before editing the Autodyn system setup cell.",
                                         "MELMEDEX AUTODYN",
                                         MessageBoxType.Warning,
                                         MessageBoxButtons.OK);
              return;
            }
          }
        }

        // Runs UpdateSolution when an update is still planned and EditInvoker otherwise. The edit
        // path is reached when nothing needed refreshing, when the user declined, or when all
        // linked upstream cells were current.
        if (bUpdateOfOtherContainerRequired == true)
        {
          guiMachine.UpdateStatusMessage(Message.Format("Starting Autodyn and Updating from Upstream."));
          UpdateSolution.InvokeAndWait(context.CommandContext, activeContainerRef);
        }
        else
        {
          EditInvoker.InvokeAndWait(context.CommandContext, activeContainerRef);
        }
      }
    }

    /// <summary>
    /// The item is visible only when a solution container with a data object is selected, and it is
    /// hidden again when the IPC for its first AutodynSetup reference reports open. The label
    /// becomes "New Model" for an unlinked setup whose FileName is empty. Enabled state is set
    /// separately, through ShouldEnable.
    /// </summary>
    public void GuiItemCallBack(GuiInformationContext context)
    {
      bool makeMenuItemVisible = false;
      DataContainerReference SolutionContainer = Addin.GetSolutionDataContainer(context.View, context.QueryContext.Project);

      if (SolutionContainer != null)
      {
        AUTODYNSolutionDataObject solnDataObj = Utilities.GetSolutionDataObjectFromContainerRef(context.QueryContext.Project, SolutionContainer);
        if (solnDataObj != null)
        {
          if (!solnDataObj.bLinked && (solnDataObj.FileName == "" || solnDataObj.FileName == ""))
          {
            String msg = Message.Format("New Model");
            context.Text = msg;
          }

          if (Addin.GetSolutionDataContainer(context.View, context.QueryContext.Project) != null)
          {
            makeMenuItemVisible = true;
          }

          DataReference dataRef = null;
          using (IDisposable dispose = context.QueryContext.ContainerReadLock(SolutionContainer))
          {
            foreach (DataReference item in context.QueryContext.Project.GetDataReferencesByType(SolutionContainer, "AutodynSetup"))
            {
              dataRef = item;
              break;
            }
          }
          if (dataRef != null)
          {
            AUTODYNIPC ipc = AUTODYN.Commands.Addin.GetIPCForReference(context.QueryContext, dataRef);
            if (ipc.IsIPCOpen())
              makeMenuItemVisible = false;
          }
        }
      }

      context.Visible = makeMenuItemVisible;
      context.Enabled = Addin.ShouldEnable(context, SolutionContainer);
    }

  }

  /// <summary>
  /// Load a file ,*.fedb or *.ad, from the disk
  /// </summary>
  [ContextMenuEntry(Priority = 4.2f)]
  [Visibility(AttributeOptions.WorkbenchProject | AttributeOptions.WorkbenchTreeSelection)]
  [GuiOperation("Import Model...", ImageName = "import")]
  public class ActivateSetupFileLoading : IGuiOperation, IGuiOperationContainer
  {
    /// <summary>
    /// The last directory and the recent-file entry share the key
    /// "Autodyn:ActivateSetupFileLoading", so this dialog reopens where the previous import left
    /// off.
    /// </summary>
    public void Invoke(GuiOperationContext context)
    {
      // Start by selecting and verifying the Autodyn data file.
      Int32 style = 10;
      string directory = RecentlyUsedFilesManager.GetLastDirectory("Autodyn:ActivateSetupFileLoading");
      string filename = "";
      DialogResult result = UI.Toolkit.FileDialog.ShowOpenDialog(owner: null
                                                       , directoryName: directory
                                                       , filter: StaticGuiStrings.sc_SelectionFilter
                                                       , style
                                                       , ref filename);
      if (result == DialogResult.OK)
      {
        // Now ensure an Autodyn Solution is ready for configuration. The selected solution cell
        // is taken from the current selection.
        DataContainerReference dataContainerRef = Addin.GetSolutionDataContainer(context.View, context.Project);
        Utilities.GetSolutionDataObjectFromContainerRef(context.Project, dataContainerRef);

        RecentlyUsedFilesManager.AddFile(filename, "Autodyn:ActivateSetupFileLoading");
        // The model file is opened into the selected solution container before any associated
        // files are considered.
        OpenSetupFile.InvokeAndWait(context.CommandContext, dataContainerRef, filename, null);

        // 1. Parse "filename" to search for adjacent user data with the same name. 
        string nameOnly = System.IO.Path.GetFileNameWithoutExtension(filename);
        string associatedFilename;
        int underscoreIndex;
        // The stem is the base name cut at its last underscore. For example, "tire_01.ad" gives
        // "tire", "a_b_c.fedb" gives "a_b", and "flyer.ad" stays "flyer".
        if (nameOnly.Contains("_"))
        {
          underscoreIndex = nameOnly.LastIndexOf('_');
          associatedFilename = nameOnly.Substring(0, underscoreIndex); // e.g. air, tire, flyer
        }
        else
        {
          associatedFilename = nameOnly;
        }

        // Lists every file in the selected file's directory. A single entry can only be the
        // selected file itself, so the search needs more than one.
        string[] filePaths1 = System.IO.Directory.GetFiles(System.IO.Path.GetDirectoryName(filename));
        if (filePaths1.Length > 1)
        {
          bool associatedFileFound = false;
          // A file counts as associated when its base name contains the stem but differs from the
          // selected base name. With stem "tire" from "tire_01.ad", both "tire_02.ad" and
          // "retire.ad" match, but "tire_01.fedb" does not.
          foreach (string item in filePaths1)
          {
            // Look for adjacent user data with the same name. These are associated data file from the same model.
            if (System.IO.Path.GetFileNameWithoutExtension(item).Contains(associatedFilename)
              && !System.IO.Path.GetFileNameWithoutExtension(item).Equals(nameOnly))
            {
              associatedFileFound = true;
            }
          }

          // 2. Offer to read associated data if available.
          if (associatedFileFound == true)
          {
            // The prompt appears once, however many associated files were found. Yes hands the
            // selected filename to ProcessLegacyDataInvoker using the current command context.
            DialogResult res = UI.Toolkit.MessageBox.Show(((FrameWindow)UIManager.Instance.MainWindow).Window
              , Message.Format("Associated files have been detected.\nWould you like them imported?")
              , Message.Format("Import Associated Data")
              , MessageBoxType.Warning
              , MessageBoxButtons.YesNo);

            if (res == DialogResult.Yes)
              ProcessLegacyDataInvoker.InvokeAndWait(CurrentContext.AsCommandContext, dataContainerRef, filename);
          }
        }
      }
    }

    /// <summary>
    /// The item is visible whenever a solution container is selected. It is enabled by ShouldEnable
    /// unless an upstream source blocks it.
    /// </summary>
    public void GuiItemCallBack(GuiInformationContext context)
    {
      bool makeMenuItemVisible = false;
      bool bEnable = true;

      DataContainerReference dcr = Addin.GetSolutionDataContainer(context.View, context.QueryContext.Project);
      if (dcr != null)
      {
        makeMenuItemVisible = true;
      }

      context.Visible = makeMenuItemVisible;
      bEnable = Addin.ShouldEnable(context, dcr);
      // Import of a model setup is not allowed on a cell which is wired to upstream geometry/mesh.
      if (dcr != null)
      {
        if (ConnectedToSimulation(context, dcr) == true)
          bEnable = false;
      }
      context.Enabled = bEnable;
    }

    /// <summary>
    /// The source dictionary is keyed by source type name. The two keys checked are the upstream
    /// input types the solution template accepts apart from AUTODYN_Remap.
    /// </summary>
    private bool ConnectedToSimulation(GuiInformationContext context, DataContainerReference Container)
    {
      SourceContainerDictionary upstreamCells = GetSourcesForContainerQuery.InvokeAndWait(context.QueryContext, Container);
      if (upstreamCells.ContainsKey("MechanicalSetup") == true || upstreamCells.ContainsKey("SimulationGeneratedMesh") == true)
        return true;
      else
        return false;
    }
  }

  /// <summary>
  /// Acts as a toggle: with no user executable stored it asks for one, and with one stored it
  /// clears it.
  /// </summary>
  [Visibility(AttributeOptions.WorkbenchProject | AttributeOptions.WorkbenchTreeSelection)]
  [GuiOperation("Select user executable...", ImageName = "import")]
  [ContextMenuEntry(Priority = 4.4f)]
  public class SelectUserExecutable : IGuiOperation, IGuiOperationContainer
  {
    /// <summary>
    /// Takes the first AutodynSetup reference of the selected solution under a read lock. The
    /// solution data object is then read through that reference's container.
    /// </summary>
    public void Invoke(GuiOperationContext context)
    {
      Int32 style = 10;

      string directory = RecentlyUsedFilesManager.GetLastDirectory("Autodyn:SelectUserExecutable");
      string filename = "";

      DataContainerReference solution = Addin.GetSolutionDataContainer(context.View, context.Project);
      DataReference dataRef = null;
      using (IDisposable dispose = context.CommandContext.ContainerReadLock(solution))
      {
        foreach (DataReference item in context.CommandContext.Project.GetDataReferencesByType(solution, "AutodynSetup"))
        {
          dataRef = item;
          break;
        }
      }
      AUTODYNSolutionDataObject solnDataObj = Utilities.GetSolutionDataObjectFromContainerRef(context.Project, dataRef.Container);

      // An empty stored path opens the file dialog. After OK, the choice is recorded in recent
      // files, and ApplicationBusyException is thrown if the solution is running, before anything
      // is set. A non-empty stored path is cleared by passing an empty filename.
      if (solnDataObj.strUserExecutable == "")
      {
        DialogResult result = UI.Toolkit.FileDialog.ShowOpenDialog(
          owner: null,
          directoryName: directory,
          filter: StaticGuiStrings.sc_ExecutableFilter,
          style,
          ref filename);
        if (result == DialogResult.OK)
        {
          RecentlyUsedFilesManager.AddFile(filename, "Autodyn:SelectUserExecutable");
          if (solnDataObj.bIsRunning == true)
            throw new ApplicationBusyException();

          SetUserExecutableInvoker.InvokeAndWait(context.CommandContext, dataRef.Container, filename);
        }
      }
      else
      {
        SetUserExecutableInvoker.InvokeAndWait(context.CommandContext, dataRef.Container, "");
      }
    }

    /// <summary>
    /// When an executable is stored, the item is relabelled "Remove user executable". In both cases
    /// it is visible only when a selected solution has a data object, and enabled state comes from
    /// ShouldEnable.
    /// </summary>
    public void GuiItemCallBack(GuiInformationContext context)
    {
      bool makeMenuItemVisible = false;
      DataContainerReference dcr = Addin.GetSolutionDataContainer(context.View, context.QueryContext.Project);
      if (dcr != null)
      {
        AUTODYNSolutionDataObject solnDataObj = Utilities.GetSolutionDataObjectFromContainerRef(context.QueryContext.Project, dcr);
        if (solnDataObj != null)
        {
          if (solnDataObj.strUserExecutable != "")
          {
            makeMenuItemVisible = true;
            string msg = Message.Format("Remove user executable");
            context.Text = msg;
          }
          else
          {
            if (Addin.GetSolutionDataContainer(context.View, context.QueryContext.Project) != null)
            {
              makeMenuItemVisible = true;
            }
          }
        }
      }

      context.Visible = makeMenuItemVisible;
      context.Enabled = Addin.ShouldEnable(context, dcr);
    }
  }
}
