/*
 * Decides, for each entity in an applicability sandbox, which settings members the user may edit
 * or see, and gives the adjusted spec back to the sandbox. The entry point picks a path from the
 * entity's type. Launcher settings go through a cascade of read-only marks driven by the entity's
 * current state values. Component solve settings get a cloned type spec trimmed by update option,
 * execution mode and a beta preference. Two further types are passed to shared helpers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Commands;
using Melmedex.Fluent.Data;
using Melmedex.JobManager.Data;
using Melmedex.Addins.Infrastructure.Solving.Utilities;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Addins.Infrastructure.Utilities;
using Melmedex.Addins.Infrastructure.Solving.Queries;
using Melmedex.Addins.Infrastructure.Applicability;
using Melmedex.Fluent.Common;
using Melmedex.Utilities;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Fluent.Query;

namespace Melmedex.Fluent.Gui
{
  /// <summary>
  /// Holds no fields, and every helper is static, so an instance keeps no state between sandboxes
  /// or calls.
  /// </summary>
  internal class SolutionApplicabilityEvaluator : IApplicabilityEvaluator
  {
    /// <summary>
    /// Visits each entity the sandbox reports. Entities whose type matches none of the branches in
    /// the dispatcher get no spec set here.
    /// </summary>
    public void UpdateApplicability(IApplicabilityEvaluatorSandbox sandbox, IQueryContext context)
    {
      foreach (DataReference entity in sandbox.GetEntities())
        UpdateApplicability(sandbox, context, entity);
    }

    private static void UpdateApplicability(IApplicabilityEvaluatorSandbox sandbox, IQueryContext context, DataReference entity)
    {

      // The launcher type is matched exactly, but the solve-settings branch below uses a substring
      // test, so any type name that contains that text takes that path.
      if (entity.Type == "FluentLauncherSettings")
      {
        UpdateApplicabilityForRunSettings(sandbox, context, entity);
      }
      else if (entity.Type.Contains("ComponentSolveSettingsForAddin"))
      {

                // A null result means either no launcher entity was found in the container or it
                // could not be bound. The pending-update step is then skipped, but the shared
                // solve-settings updater below still runs.
                DataEntitySpec specEntity =UpdateApplicabilityForComponentSolveSettings(sandbox, context, entity);
                if(specEntity != null)
                {
                  // Works on the same spec object that was just passed to SetEntitySpec, making
                  // update-related members system-writable while a pending solver task update is
                  // running.
                  UpdateApplicabilityForComponentSolveSettingsDuringPendingUpdate(context, entity, specEntity);
                }
                // Runs for every matching entity whatever the outcome above, after this class's
                // own adjustments.
                Melmedex.Addins.Infrastructure.Solving.Data.SolveSettingsEntityApplicabilityUpdater.Update(sandbox, entity, context);
      }
      else if (entity.Type == "ExpertProperties")
      {
        // Starts from the base applicable spec rather than a clone of the type spec, lets the
        // shared expert-properties routine edit it using this add-in's container key, then stores
        // it.
        DataEntitySpec dataEntitySpec = ApplicabilityEvalutatorHelper.GetBaseApplicableEntitySpec(sandbox, entity, context);
        Melmedex.Addins.Infrastructure.Solving.Data.ExpertProperties.UpdateApplicabilityFrameworkStyle(sandbox, context, dataEntitySpec, entity, Addin.containerKey);
        sandbox.SetEntitySpec(entity, dataEntitySpec);
      }
      else if (entity.Type == "ComponentSettingsForRsmDpUpdate")
      {
        // Follows the same pattern as the branch above, with the editing done by the RSM/DP update
        // helper.
        DataEntitySpec dataEntitySpec = ApplicabilityEvalutatorHelper.GetBaseApplicableEntitySpec(sandbox, entity, context);
        ComponentSettingsForRsmDpUpdateHelpers.UpdateApplicabilityFrameworkStyle(sandbox, context, dataEntitySpec, entity);
        sandbox.SetEntitySpec(entity, dataEntitySpec);
      }
    }

    /// <summary>
    /// Returns null without touching the sandbox when the container has no launcher settings entity
    /// or its data cannot be bound to RunSettings. If neither the RSM nor the portal update option
    /// is selected, it stores and returns the base applicable spec unchanged. Otherwise it edits a
    /// fresh clone of the type spec, making members that do not fit the execution mode, beta
    /// setting or update option read-only and hidden.
    /// </summary>
    private static DataEntitySpec UpdateApplicabilityForComponentSolveSettings(IApplicabilityEvaluatorSandbox sandbox, IQueryContext context, DataReference entity)
    {
      DataReference entityLauncher = Utilities.GetEntity(entity.Container, "FluentLauncherSettings", context);
            if (entityLauncher == null)
            {
                return null;
            }
      RunSettings fluentLauncherEntity =
        Melmedex.Addins.Infrastructure.StaticHelpers.DataModelHelper.TryBind<RunSettings>(context, entityLauncher);
      
      if (fluentLauncherEntity == null)
        return null;
            // With no remote update route selected, nothing is restricted and the base spec is
            // used as it is.
            if (!Utilities.IsRSMUpdateOptionSelected(context, entityLauncher.Container) && !(Utilities.IsPortalUpdateOptionSelected(context, entityLauncher.Container)))
      {
                DataEntitySpec dataEntitySpec = ApplicabilityEvalutatorHelper.GetBaseApplicableEntitySpec(sandbox, entity, context);
                sandbox.SetEntitySpec(entity, dataEntitySpec);
            return dataEntitySpec;
      }
      
      // Edits go to a clone, so the spec returned by GetTypeSpec itself is not altered.
      DataEntitySpec modifiedEntitySpec =
        (DataEntitySpec)((DataSpec)entity.GetTypeSpec(context)).Clone();

      DataObjectContainer cont = (DataObjectContainer)context.Project.GetContainerObject(entityLauncher.Container, Addin.containerKey);
      ComponentSolveSettingsEntity componentSolveSettingsEntity = BaseGetComponentSolveSettingsQuery.GetComponentSolveSettingsDataObject(context, cont);

      // ExecutionMode is stored as text, so it is compared with the enum value's name. In serial
      // mode NumberOfProcesses becomes read-only and, because remove is true, hidden.
      if (componentSolveSettingsEntity.ExecutionMode == JobRunExecutionMode.Serial.ToString())
        ModifySpecProperties(modifiedEntitySpec, "NumberOfProcesses", true);

      //If the entity is not valid update the state of this entity to the default
      if (!sandbox.HasEntityState(entity))
        sandbox.InitializeEntityState(entity, context);

      // The preference value is unboxed straight to bool, so the preference must resolve to a
      // boolean.
      bool showBetaOptions =
        (bool)Melmedex.Core.Preference.Queries.GetPreferenceValueQuery.InvokeAndWait(context, "ShowBetaOptions");
            if (!showBetaOptions)
            {
                //rsm user name should pick from enviornment for non beta mode.
                ModifySpecProperties(modifiedEntitySpec, "RsmUserString", true);
            }

      if (componentSolveSettingsEntity.UpdateOption == JobRunMode.Portal)
      {
        ModifySpecProperties(modifiedEntitySpec, "ConfiguredQueue", true);
      }

      if (componentSolveSettingsEntity.UpdateOption == JobRunMode.Configured)
      {
        ModifySpecProperties(modifiedEntitySpec, "PortalConnection", true);
        ModifySpecProperties(modifiedEntitySpec, "PortalQueue", true);
      }

      sandbox.SetEntitySpec(entity, modifiedEntitySpec);
      return modifiedEntitySpec;
    }

        /// <summary>
        /// Acts only while a pending solver task update is in progress for the container. Without
        /// the RSM option, only the update option member becomes system-writable. With it, five
        /// members become system-writable: the update option, configured queue, message check
        /// interval, execution mode and the poll flag. The process count is added when the stored
        /// execution mode is Parallel.
        /// </summary>
        private static void UpdateApplicabilityForComponentSolveSettingsDuringPendingUpdate(IQueryContext context, DataReference entity, DataEntitySpec modifiedEntitySpec)
        {
            var containerId = entity.Container;
            if (UpdateUtilities.IsPendingSolverTaskUpdateInProgress(containerId, Addin.containerKey))
            {
                DataSpec updateOption;
                if (!(Utilities.IsRSMUpdateOptionSelected(context, containerId)))
                {
                    updateOption = (DataSpec)modifiedEntitySpec.GetMember(RSMUpdateControlParametersEntity.UpdateOptionPropertyName);
                    ApplicabilityFunctions.MakeMemberSystemWritable(updateOption);
                }
                else
                {
                    // Maps each property name to its spec member through GetMember, then applies
                    // MakeMemberSystemWritable to every member in the result.
                    FunctionalOperations.Iterate(ApplicabilityFunctions.MakeMemberSystemWritable, FunctionalOperations.MapWithTypeChange<string, DataSpec>(modifiedEntitySpec.GetMember, ListOperations.Create(RSMUpdateControlParametersEntity.UpdateOptionPropertyName, RSMUpdateControlParametersEntity.ConfiguredQueuePropertyName, RSMUpdateControlParametersEntity.DurationCheckActiveMassageIntervalPropertyName, RSMUpdateControlParametersEntity.ExecutionModePropertyName, RSMUpdateControlParametersEntity.PollConfiguredQueuePropertyName)));
                    // Reads the solve settings object from the entity's own container. The process
                    // count member is opened only for parallel runs, the mirror of the serial case
                    // above, which hides it.
                    DataObjectContainer cont = (DataObjectContainer)context.Project.GetContainerObject(entity.Container, Addin.containerKey);
                    ComponentSolveSettingsEntity componentSolveSettingsEntity = BaseGetComponentSolveSettingsQuery.GetComponentSolveSettingsDataObject(context, cont);
                    if (componentSolveSettingsEntity.ExecutionMode == JobRunExecutionMode.Parallel.ToString())
                    {
                        ApplicabilityFunctions.MakeMemberSystemWritable((DataSpec)modifiedEntitySpec.GetMember(ComponentSolveSettingsEntity.NumberOfProcessesTypeName));
                    }
                }
            }
        }

    /// <summary>
    /// Builds the launcher spec from the base applicable spec and reads the entity's current state.
    /// The initialization rule is applied first. When upstream launcher settings are used, both the
    /// non-RSM and the RSM conflict sets follow; otherwise the RSM set follows only if RSM or
    /// portal update is selected. With neither flag set, only the initialization rule applies.
    /// </summary>
    private static void UpdateApplicabilityForRunSettings(IApplicabilityEvaluatorSandbox sandbox, IQueryContext context, DataReference entity)
    {
      DataEntitySpec dataEntitySpec = ApplicabilityEvalutatorHelper.GetBaseApplicableEntitySpec(sandbox, entity, context);

      //If the entity is not valid update the state of this entity to the default
      if (!sandbox.HasEntityState(entity))
        sandbox.InitializeEntityState(entity, context);
      // State must exist before the indexer reads below, which is why initialization comes first.
      // Each value read is unboxed directly, so every key used must be present with the expected
      // type.
      var entityState = sandbox.GetEntityState(entity);

      bool useUpstreamLauncherSettings = (bool)entityState[RunSettings.UseUpstreamLauncherSettingsPropertyName];
      // Portal update counts the same as RSM update when deciding whether the RSM-conflicting
      // members are restricted.
      bool isRsmUpdateOptionSelected = Utilities.IsRSMUpdateOptionSelected(context, entity.Container) || (Utilities.IsPortalUpdateOptionSelected(context, entity.Container));

      //Mark initializaiton options as read only when solution is given as a source.
            MarkInitializationOptionsReadOnly(entityState, entity, dataEntitySpec, false);

      if (useUpstreamLauncherSettings)
      {
        // Non-RSM members are made read-only but stay visible, because remove is false.
        MarkNonRsmConflictingOptionsReadOnly(entityState, dataEntitySpec, false);
        // Passing the RSM flag as remove means these members are also hidden only when an RSM or
        // portal update is selected. With upstream settings alone they are only locked.
        MarkRsmConflictingOptionsReadOnly(context, entity, entityState, dataEntitySpec, isRsmUpdateOptionSelected);
      }
      else if (isRsmUpdateOptionSelected)
      {
        // This branch is reached only when the flag is true, so every member this call marks is
        // also hidden.
        MarkRsmConflictingOptionsReadOnly(context, entity, entityState, dataEntitySpec, isRsmUpdateOptionSelected);
      }
      sandbox.SetEntitySpec(entity, dataEntitySpec);
    }

    /// <summary>
    /// Makes display, environment and start-page members read-only, each one subject to the
    /// platform filter in CanModify.
    /// </summary>
    private static void MarkNonRsmConflictingOptionsReadOnly(IDictionary<string, object> entityState, DataEntitySpec dataEntitySpec, bool remove)
    {
      PlatformID platformId = Environment.OSVersion.Platform;
      bool remoteRunOnLinux = (bool)entityState[RunSettings.RemoteRunOnLinuxPropertyName];

      MarkMemberReadOnly(dataEntitySpec, RunSettings.PrecisionPropertyName, platformId, remoteRunOnLinux, remove);

      MarkMemberReadOnly(dataEntitySpec, RunSettings.DimensionPropertyName, platformId, remoteRunOnLinux, remove);

      MarkMemberReadOnly(dataEntitySpec, RunSettings.DisplayMeshPropertyName, platformId, remoteRunOnLinux, remove);

      MarkMemberReadOnly(dataEntitySpec, RunSettings.EnvPathPropertyName, platformId, remoteRunOnLinux, remove);

      MarkMemberReadOnly(dataEntitySpec, RunSettings.EmbedGraphicsWindowsProperty, platformId, remoteRunOnLinux, remove);

      MarkMemberReadOnly(dataEntitySpec, RunSettings.WorkbenchColorSchemeProperty, platformId, remoteRunOnLinux, remove);

      MarkMemberReadOnly(dataEntitySpec, RunSettings.LoadACTStartPageProperty, platformId, remoteRunOnLinux, remove);
    }

    /// <summary>
    /// Walks a tree of dependent members. A parent member is marked first, and its children are
    /// marked only when the parent's current state value turns them on. Every mark also passes
    /// through CanModify, so members outside the current platform or scheduler set are skipped even
    /// inside an active branch.
    /// </summary>
    private static void MarkRsmConflictingOptionsReadOnly(IQueryContext context, DataReference entity, IDictionary<string, object> entityState, DataEntitySpec dataEntitySpec, bool remove)
    {

      PlatformID platformId = Environment.OSVersion.Platform;
      bool remoteRunOnLinux = (bool)entityState[RunSettings.RemoteRunOnLinuxPropertyName];

      MarkMemberReadOnly(dataEntitySpec, RunSettings.ShowLauncherPropertyName, platformId, remoteRunOnLinux, remove);

      MarkMemberReadOnly(dataEntitySpec, RunSettings.SetupCompilationEnvironmentPropertyName, platformId, remoteRunOnLinux, remove);

      MarkMemberReadOnly(dataEntitySpec, RunSettings.UseJobSchedulerPropertyName, platformId, remoteRunOnLinux, remove);

      MarkMemberReadOnly(dataEntitySpec, RunSettings.RunParallelPropertyName, platformId, remoteRunOnLinux, remove);


      //Dependant  Fields on SetupCompilationEnvironment
      bool setupCompilationEnvironment = (bool)entityState[RunSettings.SetupCompilationEnvironmentPropertyName];
      if (setupCompilationEnvironment)
      {
        MarkMemberReadOnly(dataEntitySpec, RunSettings.UDFPathPropertyName, platformId, remoteRunOnLinux, remove);
      }

      //Dependant properties on RunParallel property.
      bool runParallel = (bool)entityState[RunSettings.RunParallelPropertyName];
      if (runParallel)
      {
        MarkMemberReadOnly(dataEntitySpec, RunSettings.NumberOfProcessorsPropertyName, platformId, remoteRunOnLinux, remove);
        bool enableRsmIntegration = Utilities.IsRSMUpdateOptionSelected(context, entity.Container);
        // Interconnect and MPI type stay untouched only when all three hold: RSM is selected, the
        // container runs in parallel mode, and advanced solver options can be shown. If any one
        // fails, both are locked.
        if (!enableRsmIntegration || !UpdateUtilities.IsExecutionModeParallel(entity.Container, Addin.containerKey) || !Utilities.CanShowAdvancedSolverOptions(context))
        {
          MarkMemberReadOnly(dataEntitySpec, RunSettings.InterconnectPropertyName, platformId, remoteRunOnLinux, remove);
          MarkMemberReadOnly(dataEntitySpec, RunSettings.MpiTypePropertyName, platformId, remoteRunOnLinux, remove);
        }

        MarkMemberReadOnly(dataEntitySpec, RunSettings.UseSharedMemoryPropertyName, platformId, remoteRunOnLinux, remove);
        bool useSharedMemory = (bool)entityState[RunSettings.UseSharedMemoryPropertyName];
        if (!useSharedMemory)
        {
          MarkMemberReadOnly(dataEntitySpec, RunSettings.MachineSpecPropertyName, platformId, remoteRunOnLinux, remove);
                    RunSettings.MachineSpecification machineSpec = (RunSettings.MachineSpecification)entityState[RunSettings.MachineSpecPropertyName];
          // Example: with RunParallel true and UseSharedMemory false, MachineSpec is marked, then
          // MachineList when the spec is Network, or MachineFileName for any other value.
          MarkMemberReadOnly(dataEntitySpec, machineSpec == RunSettings.MachineSpecification.Network ? RunSettings.MachineListPropertyName : RunSettings.MachineFileNamePropertyName, platformId, remoteRunOnLinux, remove);
        }
      }

      //Dependant properties on UseJobScheduler property.
      bool useJobScheduler = (bool)entityState[RunSettings.UseJobSchedulerPropertyName];
      // Cluster members apply only when the job scheduler is in use. The scheduler-specific block
      // below is further limited to a Unix host or a remote Linux run.
      if (useJobScheduler)
      {
        MarkMemberReadOnly(dataEntitySpec, RunSettings.ClusterHeadNodePropertyName, platformId, remoteRunOnLinux, remove);
         
        MarkMemberReadOnly(dataEntitySpec, RunSettings.ClusterJobTemplatePropertyName, platformId, remoteRunOnLinux, remove);

        MarkMemberReadOnly(dataEntitySpec, RunSettings.ClusterNodeGroupPropertyName, platformId, remoteRunOnLinux, remove);

        MarkMemberReadOnly(dataEntitySpec, RunSettings.ClusterProcessorUnitPropertyName, platformId, remoteRunOnLinux, remove);

              
        MarkMemberReadOnly(dataEntitySpec, RunSettings.StartWhenResourcesAvailablePropertyName, platformId, remoteRunOnLinux, remove);


        MarkMemberReadOnly(dataEntitySpec, RunSettings.CreateJobSubmissionXMLPropertyName, platformId, remoteRunOnLinux, remove);
        bool createJobSubmissionXml = (bool)entityState[RunSettings.CreateJobSubmissionXMLPropertyName];
        if (createJobSubmissionXml)
        {
          MarkMemberReadOnly(dataEntitySpec, RunSettings.JobSubmissionXmlFilePropertyName, platformId, remoteRunOnLinux, remove);
        }
        
        //Scheduler specific
        if (Environment.OSVersion.Platform == PlatformID.Unix || (bool)entityState[RunSettings.RemoteRunOnLinuxPropertyName])
        {
          MarkMemberReadOnly(dataEntitySpec, RunSettings.JobSchedulerPropertyName, platformId, remoteRunOnLinux, remove);
                    RunSettings.SchedulerSpecification jobScheduler = (RunSettings.SchedulerSpecification)entityState[RunSettings.JobSchedulerPropertyName];
          // LSF's queue flag gates the queue name. Its checkpoint flag gates automatic
          // checkpointing, which in turn gates the checkpoint period.
          if (jobScheduler == RunSettings.SchedulerSpecification.LSF)
          {
            // LSF specific
            MarkMemberReadOnly(dataEntitySpec, RunSettings.UseLSFQueuePropertyName, platformId, remoteRunOnLinux, remove);
            bool useLSFQueue = (bool)entityState[RunSettings.UseLSFQueuePropertyName];
            if (useLSFQueue)
            {
              MarkMemberReadOnly(dataEntitySpec, RunSettings.LSFQueuePropertyName, platformId, remoteRunOnLinux, remove);
            }
            MarkMemberReadOnly(dataEntitySpec, RunSettings.UseLSFCheckpointPropertyName, platformId, remoteRunOnLinux, remove);
            bool useLSFCheckpoint = (bool)entityState[RunSettings.UseLSFCheckpointPropertyName];
            if (useLSFCheckpoint)
            {
              MarkMemberReadOnly(dataEntitySpec, RunSettings.LSFUseAutomaticCheckpointingPropertyName, platformId, remoteRunOnLinux, remove);
              bool lsfUseAutomaticCheckpointing = (bool)entityState[RunSettings.LSFUseAutomaticCheckpointingPropertyName];
              if (lsfUseAutomaticCheckpointing)
              {
                MarkMemberReadOnly(dataEntitySpec, RunSettings.LSFCheckpointPeriodPropertyName, platformId, remoteRunOnLinux, remove);
              }
            }
          }
          // For SGE, the master, queue and PE members are marked, and the use-settings flag gates
          // the settings member.
          if (jobScheduler == RunSettings.SchedulerSpecification.SGE)
          {
            MarkMemberReadOnly(dataEntitySpec, RunSettings.SGEQMasterPropertyName, platformId, remoteRunOnLinux, remove);
            MarkMemberReadOnly(dataEntitySpec, RunSettings.SGEQueuePropertyName, platformId, remoteRunOnLinux, remove);
            MarkMemberReadOnly(dataEntitySpec, RunSettings.SGEPEPropertyName, platformId, remoteRunOnLinux, remove);
            MarkMemberReadOnly(dataEntitySpec, RunSettings.SGEUseSettingsPropertyName, platformId, remoteRunOnLinux, remove);
            bool sgeUseSettings = (bool)entityState[RunSettings.SGEUseSettingsPropertyName];
            if (sgeUseSettings)
            {
              MarkMemberReadOnly(dataEntitySpec, RunSettings.SGESettingsPropertyName, platformId, remoteRunOnLinux, remove);
            }
          }
        }
      }

      //Dependant properties on runparallel, which depends on remoterunonLinux.
      if (runParallel)
      {
        // The remote-Linux flag itself is marked whenever parallel is on; its remote members
        // follow only when it is set.
        MarkMemberReadOnly(dataEntitySpec, RunSettings.RemoteRunOnLinuxPropertyName, platformId, remoteRunOnLinux, remove);
        if (remoteRunOnLinux)
        {
          // These calls pass true for the remote flag, so on a non-Unix host CanModify checks them
          // against the Windows scheduler list.
          MarkMemberReadOnly(dataEntitySpec, RunSettings.RemoteFluentRootPathPropertyName, platformId, true, remove);
          MarkMemberReadOnly(dataEntitySpec, RunSettings.RemoteUseWorkingDirectoryPropertyName, platformId, true, remove);
          bool remoteUseWorkingDirectory = (bool)entityState[RunSettings.RemoteUseWorkingDirectoryPropertyName];
          if (remoteUseWorkingDirectory)
          {
            MarkMemberReadOnly(dataEntitySpec, RunSettings.RemoteWorkingDirectoryPropertyName, platformId, true, remove);
          }

          MarkMemberReadOnly(dataEntitySpec, RunSettings.RemoteRshCommandPropertyName, platformId, true, remove);
                    RunSettings.RshSpecification remoteRshCommand = (RunSettings.RshSpecification)entityState[RunSettings.RemoteRshCommandPropertyName];
          if (remoteRshCommand == RunSettings.RshSpecification.other)
          {
            MarkMemberReadOnly(dataEntitySpec, RunSettings.RemoteRshOtherCommandPropertyName, platformId, true, remove);
          }

          MarkMemberReadOnly(dataEntitySpec, RunSettings.RemoteUseHostPropertyName, platformId, true, remove);
          bool remoteUseHost = (bool)entityState[RunSettings.RemoteUseHostPropertyName];
          if (remoteUseHost)
          {
            MarkMemberReadOnly(dataEntitySpec, RunSettings.RemoteHostNamePropertyName, platformId, true, remove);
          }
        }
        else
        {
          // On a Unix host CanModify does not look at the remote flag, so the true passed here has
          // no effect on the filtering.
          if (Environment.OSVersion.Platform == PlatformID.Unix)
          {
            MarkMemberReadOnly(dataEntitySpec, RunSettings.RemoteRshCommandPropertyName, platformId, true, remove);
          }
        }
      }
    }

    /// <summary>
    /// Skips the member when CanModify reports that it belongs to another platform or scheduler
    /// set, so the member keeps whatever access and exposure the spec already had.
    /// </summary>
    private static void MarkMemberReadOnly(DataEntitySpec dataEntitySpec, string property, PlatformID platformId, bool remoteRunOnLinux, bool remove)
    {
      bool canModify = CanModify(platformId, property, remoteRunOnLinux);
      if (!canModify)
        return;

      ModifySpecProperties(dataEntitySpec, property, remove);
    }

    /// <summary>
    /// Locks a member for the user, and with remove also hides it. The result of GetMember is cast
    /// to DataSpec, so the property name must name a member of the spec.
    /// </summary>
    private static void ModifySpecProperties(DataEntitySpec dataEntitySpec, string property, bool remove)
    {
      DataSpec dataEntitySpecMember = (DataSpec)dataEntitySpec.GetMember(property);

      dataEntitySpecMember.Access = SpecAccess.UserReadOnly;
      if (remove)
        dataEntitySpecMember.Exposure = ExposureLevel.NotExposed;
    }

    private static void EnableSpecProperty(DataEntitySpec dataEntitySpec, string property)
    {
      DataSpec dataEntitySpecMember = (DataSpec)dataEntitySpec.GetMember(property);
      dataEntitySpecMember.Access = SpecAccess.Writable;
    }

    /// <summary>
    /// Decides from the host platform and the remote mode which property sets are out of scope. On
    /// Unix, Windows-only and Windows scheduler members are excluded. On other hosts, Windows
    /// scheduler members are excluded for remote Linux runs and Linux scheduler members otherwise.
    /// Example: on a Windows host with remoteRunOnLinux false, a property in LinuxSchedulerProperty
    /// gives false and is left alone.
    /// </summary>
    private static bool CanModify(PlatformID platformId, string property, bool remoteRunOnLinux)
    {
      bool show = true;
      if (platformId == PlatformID.Unix)
      {
                if (RunSettings.WindowsOnlyProperty.Contains(property) || RunSettings.WindowsSchedulerProperty.Contains(property))
          show = false;
      }
      else
      {
        if (remoteRunOnLinux)
        {
                    if (RunSettings.WindowsSchedulerProperty.Contains(property))
            show = false;
        }
        else
        {
                    if (RunSettings.LinuxSchedulerProperty.Contains(property))
            show = false;
        }
      }
      return show;
    }

        /// <summary>
        /// Locks the initialization member in two cases: the container takes its solution from
        /// another container, or it is itself a solution container whose initialization method is
        /// reported read-only. The queries here use CurrentContext.AsQueryContext rather than a
        /// passed-in context.
        /// </summary>
        private static void MarkInitializationOptionsReadOnly(IDictionary<string, object> entityState, DataReference entity, DataEntitySpec dataEntitySpec, bool remove)
        {
            PlatformID platformId = Environment.OSVersion.Platform;
            bool remoteRunOnLinux = (bool)entityState[RunSettings.RemoteRunOnLinuxPropertyName];
            bool makeSolutionInitializationOptionsReadOnly = false;

            // Initialization options to be readonly when a solution source exists that is not the container itself
            Melmedex.ProjectSchematic.SourceContainerDictionary sources = GetSourcesForContainerQuery.InvokeAndWait(CurrentContext.AsQueryContext, entity.Container);
            List<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> solutionSources = null;
            // TryGetValue leaves solutionSources null when the key is absent, which the null check
            // below handles. A source list that includes the container itself does not count.
            sources.TryGetValue("FluentSolution", out solutionSources);
            if (solutionSources != null && solutionSources.Count > 0 && !solutionSources.Contains(entity.Container))
            {
                makeSolutionInitializationOptionsReadOnly = true;
            }
            // ..or a solution source option exists and readonly is on
            if (!makeSolutionInitializationOptionsReadOnly && Utilities.IsFluentSolutionContainer(entity.Container, CurrentContext.AsQueryContext))
            {
                if (Melmedex.Fluent.Query.IsSolutionInitializationMethodReadonly.InvokeAndWait(CurrentContext.AsQueryContext, entity.Container))
                    makeSolutionInitializationOptionsReadOnly = true;
            }
            if (makeSolutionInitializationOptionsReadOnly)
            {
                // The caller passes remove as false, so the initialization member is locked but
                // stays visible.
                MarkMemberReadOnly(dataEntitySpec, RunSettings.InitializationPropertyName, platformId, remoteRunOnLinux, remove);
            }
        }

  }
}
