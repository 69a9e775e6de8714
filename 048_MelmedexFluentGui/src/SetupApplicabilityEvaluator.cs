/*
 * Adjusts the data spec of Fluent launcher settings entities so that some run options become
 * read-only when the settings come from a TGrid launcher. For each launcher settings entity, the
 * evaluator takes the base applicable spec and makes sure the entity state exists. It reads flags
 * from that state, locks two groups of members when TGrid is in use and a TGrid data object
 * exists, then writes the spec back. Each lock passes through CanModify, which skips a member
 * depending on the OS platform and the remote Linux flag. Every call here passes remove as false,
 * so members are made read-only but never hidden.
 */
namespace Melmedex.Fluent.Gui
{
    using Melmedex.Core;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.DataSpecs;
    using Melmedex.Fluent.Data;
    using static Melmedex.Fluent.Data.RunSettings;
    using System.Collections.Generic;
    using System;

    internal class SetupApplicabilityEvaluator : IApplicabilityEvaluator
    {
        /// <summary>
        /// Update applicability
        /// </summary>
        /// <param name="sandbox">Sandbox</param>
        /// <param name="context">Context</param>
        public void UpdateApplicability(IApplicabilityEvaluatorSandbox sandbox, IQueryContext context)
        {
            // Every entity in the sandbox is visited; types other than launcher settings fall
            // through the switch unchanged.
            foreach (DataReference entity in sandbox.GetEntities())
            {
                UpdateApplicability(sandbox, context, entity);
            }
        }

        /// <summary>
        /// Update applicability of entity
        /// </summary>
        /// <param name="sandbox">Sandbox</param>
        /// <param name="context">Context</param>
        /// <param name="entity">Entity</param>
        private static void UpdateApplicability(IApplicabilityEvaluatorSandbox sandbox, IQueryContext context, DataReference entity)
        {
            switch (entity.Type)
            {
                case FluentLauncherSettings.DataType:
                    UpdateApplicabilityForRunSettings(sandbox, context, entity);
                    break;
            }
        }
        
        /// <summary>
        /// Update applicability of entity
        /// </summary>
        /// <param name="sandbox">Sandbox</param>
        /// <param name="context">Context</param>
        /// <param name="entity">Entity</param>
        private static void UpdateApplicabilityForRunSettings(IApplicabilityEvaluatorSandbox sandbox, IQueryContext context, DataReference entity)
        {
            // The spec starts from the base applicable spec on each evaluation; the steps below
            // only set members read-only.
            DataEntitySpec dataEntitySpec = ApplicabilityEvalutatorHelper.GetBaseApplicableEntitySpec(sandbox, entity, context);

            // The state must exist before GetEntityState and the indexer reads that follow, so it
            // is initialized on the first visit.
            if (!sandbox.HasEntityState(entity))
            {
                sandbox.InitializeEntityState(entity, context);
            }

            var entityState = sandbox.GetEntityState(entity);
            // The key must be present and hold a bool, or the cast fails.
            bool fromTGrid = ((bool)entityState[RunSettingsApplicabilityStateKeys.UseTGridLauncherSettings]);
            // GetTGridDataObject is called on the setup object, so a setup object must exist for
            // the container.
            var setupData = Utilities.GetFluentSetupObject(entity.Container, context);
            var tGridData = setupData.GetTGridDataObject(context);

            // Both conditions are needed: the TGrid flag alone leaves the spec unchanged when no
            // TGrid data object exists.
            if (fromTGrid && tGridData != null)
            {
                MarkNonRsmConflictingOptionsReadOnly(entityState, dataEntitySpec, false);
                MarkRsmConflictingOptionsReadOnly(context, entity, entityState, dataEntitySpec, false);
            }

            // The spec is written back on every path, including when nothing was locked.
            sandbox.SetEntitySpec(entity, dataEntitySpec);
        }

        /// <summary>
        /// Marks the precision, dimension, display and environment options read-only
        /// </summary>
        /// <param name="entityState">Entity state</param>
        /// <param name="dataEntitySpec">Entity spec</param>
        /// <param name="remove">Whether the options are also hidden</param>
        private static void MarkNonRsmConflictingOptionsReadOnly(IDictionary<string, object> entityState, DataEntitySpec dataEntitySpec, bool remove)
        {
            // The platform is the OS this process runs on, not the remote target.
            var platformId = Environment.OSVersion.Platform;
            var remoteRunOnLinux = (bool)entityState[RunSettingsApplicabilityStateKeys.RemoteRunOnLinux];

            MarkMemberReadOnly(dataEntitySpec, RunSettingsData.Precision, platformId, remoteRunOnLinux, remove);
            MarkMemberReadOnly(dataEntitySpec, RunSettingsData.Dimension, platformId, remoteRunOnLinux, remove);
            MarkMemberReadOnly(dataEntitySpec, RunSettingsData.DisplayMesh, platformId, remoteRunOnLinux, remove);
            MarkMemberReadOnly(dataEntitySpec, RunSettingsData.EnvPath, platformId, remoteRunOnLinux, remove);
            MarkMemberReadOnly(dataEntitySpec, "EmbedGraphicsWindows", platformId, remoteRunOnLinux, remove);
            MarkMemberReadOnly(dataEntitySpec, RunSettingsData.WorkbenchColorScheme, platformId, remoteRunOnLinux, remove);
            MarkMemberReadOnly(dataEntitySpec, RunSettingsData.LoadACTStartPage, platformId, remoteRunOnLinux, remove);
        }

        private static void MarkRsmConflictingOptionsReadOnly(IQueryContext context, DataReference entity, IDictionary<string, object> entityState, DataEntitySpec dataEntitySpec, bool remove)
        {
            var platformId = Environment.OSVersion.Platform;
            var remoteRunOnLinux = (bool)entityState[RunSettingsApplicabilityStateKeys.RemoteRunOnLinux];

            // Some members here are named by string literals rather than RunSettingsData
            // constants; CanModify matches them against its property sets by name.
            MarkMemberReadOnly(dataEntitySpec, "ShowLauncher", platformId, remoteRunOnLinux, remove);
            MarkMemberReadOnly(dataEntitySpec, RunSettingsData.SetupCompilationEnvironment, platformId, remoteRunOnLinux, remove);
            MarkMemberReadOnly(dataEntitySpec, "UseJobScheduler", platformId, remoteRunOnLinux, remove);
            MarkMemberReadOnly(dataEntitySpec, RunSettingsData.RunParallel, platformId, remoteRunOnLinux, remove);

            // UDFPath is locked only when the compilation environment option is on.
            bool setupCompilationEnv = (bool)entityState[RunSettingsApplicabilityStateKeys.SetupCompilationEnvironment];
            if (setupCompilationEnv)
            {
                MarkMemberReadOnly(dataEntitySpec, RunSettingsData.UDFPath, platformId, remoteRunOnLinux, remove);
            }

            bool runParallel = (bool)entityState[RunSettingsApplicabilityStateKeys.RunParallel];
            // Processor count and shared memory are locked only for parallel runs. When shared
            // memory is off, the machine spec is locked along with one of two members: MachineList
            // when the spec is MachineList, and MachineFileName for any other value.
            if (runParallel)
            {
                MarkMemberReadOnly(dataEntitySpec, RunSettingsData.NumberOfProcessors, platformId, remoteRunOnLinux, remove);
                MarkMemberReadOnly(dataEntitySpec, RunSettingsData.UseSharedMemory, platformId, remoteRunOnLinux, remove);
                var useSharedMemory = (bool)entityState[RunSettingsApplicabilityStateKeys.UseSharedMemory];

                if (!useSharedMemory)
                {
                    MarkMemberReadOnly(dataEntitySpec, RunSettingsData.MachineSpec, platformId, remoteRunOnLinux, remove);
                    var machineSpec = (MachineSpecification)entityState[RunSettingsApplicabilityStateKeys.MachineSpec];
                    MarkMemberReadOnly(dataEntitySpec, machineSpec == MachineSpecification.MachineList ? RunSettingsData.MachineList : RunSettingsData.MachineFileName, platformId, remoteRunOnLinux, remove);
                }
            }

            // The remote Linux members are handled only for parallel runs, and each nested member
            // only when its controlling option is set.
            if (runParallel)
            {
                MarkMemberReadOnly(dataEntitySpec, RunSettingsData.RemoteRunOnLinux, platformId, remoteRunOnLinux, remove);
                if (remoteRunOnLinux)
                {
                    // Inside this branch remoteRunOnLinux is already true, so passing true matches
                    // the state.
                    MarkMemberReadOnly(dataEntitySpec, RunSettingsData.RemoteFluentRootPath, platformId, true, remove);
                    MarkMemberReadOnly(dataEntitySpec, RunSettingsData.RemoteUseWorkingDirectory, platformId, true, remove);
                    bool claWorkingDir = (bool)entityState[RunSettingsApplicabilityStateKeys.RemoteUseWorkingDirectory];
                    if (claWorkingDir)
                    {
                        MarkMemberReadOnly(dataEntitySpec, RunSettingsData.RemoteWorkingDirectory, platformId, true, remove);
                    }
                    MarkMemberReadOnly(dataEntitySpec, RunSettingsData.RemoteRshCommand, platformId, true, remove);
                    var claRshCommand = (RshSpecification)entityState[RunSettingsApplicabilityStateKeys.RemoteRshCommand];
                    if (claRshCommand == RshSpecification.Other)
                    {
                        MarkMemberReadOnly(dataEntitySpec, RunSettingsData.RemoteRshOtherCommand, platformId, true, remove);
                    }
                    MarkMemberReadOnly(dataEntitySpec, RunSettingsData.RemoteUseHost, platformId, true, remove);
                    bool claUseHost = (bool)entityState[RunSettingsApplicabilityStateKeys.RemoteUseHost];
                    if (claUseHost)
                        MarkMemberReadOnly(dataEntitySpec, RunSettingsData.RemoteHostName, platformId, true, remove);
                }
                else if (Environment.OSVersion.Platform == PlatformID.Unix)
                {
                    MarkMemberReadOnly(dataEntitySpec, RunSettingsData.RemoteRshCommand, platformId, true, remove);
                }
            }
        }

        private static void MarkMemberReadOnly(DataEntitySpec dataEntitySpec, string property, PlatformID platformId, bool remoteRunOnLinux, bool remove)
        {
            // When CanModify returns false the member is left exactly as the base spec had it.
            bool modify = CanModify(platformId, property, remoteRunOnLinux);
            if(!modify)return;

            ModifySpecProperties(dataEntitySpec, property, remove);
        }

        private static void ModifySpecProperties(DataEntitySpec dataEntitySpec, string property, bool remove)
        {
            // GetMember's result is used directly, so the property must exist in the spec.
            var spec = dataEntitySpec.GetMember(property);
            spec.Access = SpecAccess.ReadOnly;
            if (remove)
            {
                spec.Exposure = ExposureLevel.Hidden;
            }
        }

        private static void EnableSpecProperty(DataEntitySpec dataEntitySpec, string property)
        {
            var spec = dataEntitySpec.GetMember(property);
            spec.Access = SpecAccess.Full;
        }

        private static bool CanModify(PlatformID platformId, string property, bool remoteRunOnLinux)
        {
            bool canModify = true;
            // On Unix, Windows-only and Windows scheduler properties are skipped. Elsewhere,
            // Windows scheduler properties are skipped when running remotely on Linux, and Linux
            // scheduler properties are skipped otherwise. For example, on Windows with remote
            // Linux off, a Windows scheduler property is locked but a Linux scheduler property is
            // not.
            if (platformId == PlatformID.Unix)
            {
                if (WindowsOnlyProperty.Contains(property) || WindowsSchedulerProperty.Contains(property))
                    canModify = false;
            }
            else
            {
                if (remoteRunOnLinux)
                {
                    if (WindowsSchedulerProperty.Contains(property))
                        canModify = false;
                }
                else
                {
                    if(LinuxSchedulerProperty.Contains(property))
                        canModify = false;
                }
            }
            return canModify;
        }
    }
}
