/*
 * Prepares launch settings and opens the editor for a cell, and keeps a lazily loaded folder path
 * shared by all callers. Both edit methods follow the same order: copy the meshing data's parallel
 * settings into the run settings, turn on warnings during case read, ask GetSettingsForRunQuery
 * for edits, apply any returned edits, then run EditCommand. GetSetupLauncherSettingsAndEdit
 * starts from a meshing (TGridData) container and mirrors the parallel choice back to the meshing
 * data. GetLauncherSettingsAndEdit starts from a setup or solution container.
 */
using System.Collections.Generic;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Fluent.Data;
using Melmedex.Fluent.Query;
using Melmedex.ProjectSchematic.Data;
using Melmedex.UI;
using Melmedex.UI.Toolkit;

namespace Melmedex.Fluent.Gui
{
  static class GuiUtilities
  {
    /// <summary>
    /// Static and shared by every caller. Null means not yet loaded, so after SetDirPath(null) the
    /// next GetDirPath reads the default folder from the options again.
    /// </summary>
    static string _dirPath;

    /// <summary>
    /// Loads the default permanent-files folder on the first call and returns the cached value
    /// afterwards, including any value stored through SetDirPath.
    /// </summary>
    public static string GetDirPath()
    {
      if (_dirPath == null)
      {
        _dirPath = OptionsHelper.GetDefaultFolderForPermanentFiles();
      }
      return _dirPath;
    }

    public static void SetDirPath(string dirPath)
    {
      _dirPath = dirPath;
    }

    /// <summary>
    /// Works on the setup container reached from the meshing object of cref, not on cref itself:
    /// launcher settings are looked up there, while the warning step uses the setup reference and
    /// the settings query and EditCommand still receive cref.
    /// </summary>
    public static void GetSetupLauncherSettingsAndEdit(GuiOperationContext operationContext, DataContainerReference cref, Cortex.LauncherEditMode editMode)
    {
      Core.ProgressMonitoring.IProgressMonitor progressMonitor = new UI.ProgressMonitor();
      progressMonitor.CanAbort = false;
      progressMonitor.CanInterrupt = false;

      TGridData tgridData = Commands.Utilities.GetFluentTGridObject(cref, operationContext.CommandContext);
      // Without a meshing object there is no setup data to reach, so the edit stops here.
      if (tgridData == null)
      {
        return;
      }
      var setupDatarRef = tgridData.GetSetupDataObject(operationContext.CommandContext).Container.ContainerReference;
      
      Core.DataModel.DataReference launcherSettingsRef = Commands.Utilities.GetReferenceByType(operationContext.CommandContext, setupDatarRef, "FluentLauncherSettings");
      var launcherSettings = Commands.Utilities.GetRunSettings(setupDatarRef, operationContext.CommandContext);
      // The dimension is forced to TWOD on every call, before the settings query runs.
      launcherSettings.Dimension = CaseDimension.TWOD;
      // Parallel values are copied only when meshing runs in parallel; for a serial mesh the run
      // settings keep whatever processor values they already had.
      if (tgridData != null && tgridData.RunParallel)
      {
        launcherSettings.RunParallel = tgridData.RunParallel;
        launcherSettings.NumberOfProcessorsMeshing = tgridData.NumberOfProcs;
      }

      Fluent.Commands.EnableWarningsDuringReadCase.InvokeAndWait(operationContext.CommandContext, setupDatarRef, true);

      Dictionary<string, object> edits = Fluent.Query.GetSettingsForRunQuery.InvokeAndWait(operationContext.CommandContext, cref, editMode);
      // A null result skips the editor altogether; an empty dictionary still opens it but changes
      // no properties.
      if (edits != null)
      {
        if (edits.Count > 0)
        {
          SetEntityPropertiesCommand.InvokeAndWait(operationContext.CommandContext, launcherSettingsRef, edits);          
          // Edit the tgrid gui for Ncpu and Is_run_parallel
          if (tgridData != null)
          {
            // Writes the run settings' parallel flag and processor count back onto the meshing
            // data, so both objects carry the same values after the edit.
            Core.DataModel.DataReference tgridDataRef = Commands.Utilities.GetReferenceByType(operationContext.CommandContext, tgridData.Container.ContainerReference, "TGridData");
            Dictionary<string, object> tgridEdits = new Dictionary<string, object>();
            tgridEdits.Add("RunParallel", launcherSettings.RunParallel);
            tgridEdits.Add("NumberOfProcs", launcherSettings.NumberOfProcessorsMeshing);
            SetEntityPropertiesCommand.InvokeAndWait(operationContext.CommandContext, tgridDataRef, tgridEdits);
          }
        }

        Fluent.Commands.EditCommand.InvokeAndWait(operationContext.CommandContext, cref, true);
      }
    }

    /// <summary>
    /// cref is expected to be a setup or solution container; for any other kind setupData stays
    /// null, and only the warning, settings-query and edit steps run.
    /// </summary>
    public static void GetLauncherSettingsAndEdit(GuiOperationContext operationContext, DataContainerReference cref, Cortex.LauncherEditMode editMode = Cortex.LauncherEditMode.Graph)
    {
      bool inhibitSettings = false;
      
      Core.ProgressMonitoring.IProgressMonitor progressMonitor = new UI.ProgressMonitor();
      progressMonitor.CanAbort = false;
      progressMonitor.CanInterrupt = false;

      SetupData setupData = null;
      Core.DataModel.DataReference launcherSettingsRef = Commands.Utilities.GetReferenceByType(operationContext.CommandContext, cref, "FluentLauncherSettings");
      
      // For a solution container, UseUpstreamLauncherSettings set to true skips the settings query
      // and goes straight to EditCommand.
      if (Commands.Utilities.IsFluentSolutionContainer(cref, operationContext.CommandContext))
      {
        inhibitSettings = (bool)GetEntityPropertyQuery.InvokeAndWait(operationContext.CommandContext, launcherSettingsRef, "UseUpstreamLauncherSettings");
        SolutionData solutionData = Commands.Utilities.GetFluentSolutionObject(cref, operationContext.CommandContext);
        setupData = solutionData.GetSetupObject(operationContext.CommandContext);
      }
      else if (Commands.Utilities.IsFluentSetupContainer(cref, operationContext.CommandContext))
      {
        setupData = Commands.Utilities.GetFluentSetupObject(cref, operationContext.CommandContext);
      }

      if (setupData != null)
      {
        TGridData tgData = null;
        // The -1 is never written to the settings, since nprocs is used only when runParallel was
        // read as true from the meshing data.
        int nprocs = -1;
        bool runParallel = false;
        RunSettings runSettings = Commands.Utilities.GetRunSettings(launcherSettingsRef.Container, operationContext.CommandContext);
        tgData = setupData.GetTGridDataObject(operationContext.CommandContext);
        if (tgData != null)
        {
          // Both values are read under one container read lock, so the flag and the count come
          // from the same state.
          using (operationContext.CommandContext.ContainerReadLock(tgData.Container.ContainerReference))
          {
            runParallel = tgData.RunParallel;
            nprocs = tgData.NumberOfProcs;
          }
        }

        if (runParallel)
        {
          runSettings.RunParallel = true;
          runSettings.NumberOfProcessorsMeshing = nprocs;
        }
      }

      Fluent.Commands.EnableWarningsDuringReadCase.InvokeAndWait(operationContext.CommandContext, cref, true);
      if (!inhibitSettings)
      {
        Dictionary<string, object> edits = Query.GetSettingsForRunQuery.InvokeAndWait(operationContext.CommandContext, cref, editMode);
        if (edits != null)
        {
          if (edits.Count > 0)
          {
            SetEntityPropertiesCommand.InvokeAndWait(operationContext.CommandContext, launcherSettingsRef, edits);
          }

          Fluent.Commands.EditCommand.InvokeAndWait(operationContext.CommandContext, cref, true);
        }
      }
      else
      {
        Fluent.Commands.EditCommand.InvokeAndWait(operationContext.CommandContext, cref, true);
      }
    }
  }
}
