/*
 * Runs one-off upgrades on a project's coupling containers after the project loads, according to
 * the add-in version it was saved with. Migrate does nothing unless the scope carries the
 * ProjectLoad flag. It then runs three steps in a fixed order, each with its own version
 * threshold: adding data objects that older Setup and Solution containers lack, rewriting chart
 * variable names and recording an old-to-new name mapping, and removing temperature variables from
 * structural participants. Each step works through the stored persistence context's Project and
 * CommandContext and takes container write locks around its changes. Chart name rewriting is
 * handed to MigrationUtils, and its result is written back to the chart entity, its scene-graph
 * label and the migration dictionary object.
 */
using System;
using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.ConcreteClasses;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.Core.Persistence;
using Melmedex.MultiphysicsCoupling.Core.Chart;
using Melmedex.MultiphysicsCoupling.Core.Commands;
using Melmedex.MultiphysicsCoupling.Core.Core;
using Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects;
using Melmedex.MultiphysicsCoupling.Core.Queries;
using Melmedex.MultiphysicsCoupling.Core.Rules;
using Melmedex.Utilities;

namespace Melmedex.MultiphysicsCoupling.Core.Migration
{
    /// <summary>
    /// A utility class that migrates the addin's objects after the load.
    /// </summary>
    internal class PostLoadMigrationHelper
    {
        /// <summary>
        /// Supplies the Project and the CommandContext whose container locks guard every change
        /// below.
        /// </summary>
        private readonly PersistenceContext context;
        /// <summary>
        /// Flags describing why persistence is running; Migrate acts only when ProjectLoad is among
        /// them.
        /// </summary>
        private readonly PersistenceScope scope;
        /// <summary>
        /// Add-in version the project was saved with; each step compares it with its own threshold
        /// and returns early when the project is new enough.
        /// </summary>
        private readonly Version addinPersistedVersion;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="context">The persistence context.</param>
        /// <param name="scope">The persistence scope.</param>
        /// <param name="addinPersistedVersion">The addin persisted version.</param>
        public PostLoadMigrationHelper(PersistenceContext context, PersistenceScope scope,
            Version addinPersistedVersion)
        {
            this.context = context;
            this.scope = scope;
            this.addinPersistedVersion = addinPersistedVersion;
        }

        /// <summary>
        /// Migrates data between versions.
        /// </summary>
        public void Migrate()
        {
            // This is a bitwise test, so a scope that combines ProjectLoad with other flags still
            // migrates.
            if ((scope & PersistenceScope.ProjectLoad) != PersistenceScope.ProjectLoad)
            {
                return;
            }

            Migrate140();

            //NOTE 145 depends on 140 modifications.
            Migrate145();

            // Runs last and has its own threshold (major version below 15), so it can apply even
            // when both earlier steps were skipped.
            MigrateTemperatureVarFromStructuralAnalysis();
        }

        #region Private methods

        /// <summary>
        /// Adds data objects that projects saved before 1.0.9 may lack; each object is created only
        /// when none of its type exists, so a container that already has one is left as it is.
        /// </summary>
        private void Migrate140()
        {
            // This check compares the whole version, not each component separately. For example,
            // 2.0.3 and 1.1.9 both pass it and skip the migration.
            if (addinPersistedVersion >= new Version(1, 0, 9))
            {
                return;
            }

            //Add missing data objects to the Setup containers.
            foreach (var container in context.Project.GetContainersByType("Melmedex.MultiphysicsCoupling.Core.Addin:Setup"))
            {
                //Migrate the analysis controls.
                var dataObjectContainer = context.Project
                    .GetContainerObject(container, SCConstants.MagicKey) as DataObjectContainer;
                // A missing entity is created by passing the container to its constructor; no
                // separate add call is made here, and some entities are validated right after.
                if (dataObjectContainer.GetDataObjectsByType<AnalysisSettingsEntity>().TryFirst() == null)
                {
                    // The write lock is taken only when something is to be created, so containers
                    // that already hold the entity are not locked.
                    using (context.CommandContext.ContainerWriteLock(container))
                    {
                        var analysisControls = new AnalysisSettingsEntity(SCConstants.DefaultAnalysisSettingsName,
                            dataObjectContainer);
                        SCRulesManager.GetInstance().Validate(analysisControls.GetDataReference());
                    }
                }

                //Migrate the time control entities.
                if (dataObjectContainer.GetDataObjectsByType<SequenceControlEntity>().TryFirst() == null)
                {
                    using (context.CommandContext.ContainerWriteLock(container))
                    {
                        var timeControls = new SequenceControlEntity(SCConstants.DefaultSequenceControlsName,
                            dataObjectContainer);
                        timeControls.Validate();
                    }
                }

                //Migrate the debug controls.
                if (dataObjectContainer.GetDataObjectsByType<DebugOutputControls>().TryFirst() == null)
                {
                    using (context.CommandContext.ContainerWriteLock(container))
                    {
                        var debugControls = new DebugOutputControls(SCConstants.DefaultDebugOutputControlsName,
                            dataObjectContainer);
                    }
                }

                //Migrate the output file controls.
                if (dataObjectContainer.GetDataObjectsByType<IntermediateResultFilesOutputControls>().TryFirst() == null)
                {
                    using (context.CommandContext.ContainerWriteLock(container))
                    {
                        var outputControls =
                            new IntermediateResultFilesOutputControls(
                                SCConstants.DefaultIntermediateResultFilesOutputControlsName,
                                dataObjectContainer);
                        SCRulesManager.GetInstance().Validate(outputControls.GetDataReference());
                    }
                }
            }

            //Add the add solution information entity to the Solution containers.
            foreach (var container in context.Project.GetContainersByType("Melmedex.MultiphysicsCoupling.Core.Addin:Solution"))
            {
                // Checks for an existing "SolutionInformation" reference before building one.
                if (
                    ProjectSchematicHelper.GetDataReferencesByType(context.CommandContext, container,
                        "SolutionInformation").TryFirst() == null)
                {
                    var dataObjectContainer =
                        (DataObjectContainer)context.Project.GetContainerObject(container, SCConstants.MagicKey);

                    var couplingComponent =
                        (CouplingSolutionComponent)
                            CouplingComponentsFactory.Instance.GetComponent(container);

                    SolutionConnectionsDataObject solutionConnections;

                    // FinalSCLFile is read under a read lock first, because the new entity's
                    // RelativePath is set from it.
                    using (context.CommandContext.ContainerReadLock(container))
                    {
                        solutionConnections =
                        dataObjectContainer.GetDataObjectsByType<SolutionConnectionsDataObject>()
                                .First();
                    }

                    using (context.CommandContext.ContainerWriteLock(container))
                    {
                        // The new entity is stored on the component's FilesHandler, so the
                        // component's information file is this entity.
                        couplingComponent.FilesHandler.InformationFile = new SolutionInformationEntity(
                            SCConstants.DefaultSolutionInformationEntityName, dataObjectContainer)
                        {
                            IsDefault = true,
                            RelativePath = solutionConnections.FinalSCLFile,
                            DisplayText = Message.Format("System Coupling")
                        };
                        // Refresh(true) runs while holding a monitor on the information file
                        // object, so other code locking that object does not run alongside it.
                        lock (couplingComponent.FilesHandler.InformationFile)
                        {
                            couplingComponent.FilesHandler.InformationFile.Refresh(true);
                        }
                    }
                }
            }

            // Set up the Solution Component Properties for pre-existing solution cells.
            foreach (var container in context.Project.GetContainersByType("Melmedex.MultiphysicsCoupling.Core.Addin:Solution"))
            {
                // A separate pass adds SolutionComponentProperties to Solution containers that
                // lack it, whether or not SolutionInformation was just added.
                if (
                    ProjectSchematicHelper.GetDataReferencesByType(context.CommandContext, container,
                        "SolutionComponentProperties").TryFirst() == null)
                {
                    var dataObjectContainer =
                        context.Project.GetContainerObject(container, SCConstants.MagicKey) as DataObjectContainer;
                    
                    using (context.CommandContext.ContainerWriteLock(container))
                    {
                        var generatedModels = new SolutionComponentProperties(
                            SCConstants.DefaultSolutionComponentPropertiesName, dataObjectContainer);
                    }
                }
            }
        }

        /// <summary>
        /// Rewrites chart variable names for projects saved before 14.5.3 and stores, for each
        /// Solution container, a dictionary from each migrated name back to its old name.
        /// </summary>
        private void Migrate145()
        {
            // The same whole-version comparison applies here, so a version such as 15.0.0 passes it
            // and the migration is skipped.
            if (addinPersistedVersion >= new Version(14, 5, 3))
            {
                return;
            }

            //Migrate old Chart variables for each solution.
            var solutionContainers = context.Project.GetContainersByType("Melmedex.MultiphysicsCoupling.Core.Addin:Solution");

            foreach (var solutionContainer in solutionContainers)
            {
                //Get charts generated within the current solution.
                var chartDefinitions = ProjectSchematicHelper.GetDataReferencesByType(context.CommandContext,
                    solutionContainer,
                    "ChartVariable");

                //Update the display text and qualified name of each chart variable entity.
                foreach (var chartDefinitionReference in chartDefinitions)
                {
                    // References that no longer bind to a ChartVariableEntity are skipped.
                    var chartVariableEntity =
                        context.CommandContext.Project.TryBind<ChartVariableEntity>(chartDefinitionReference);
                    if (chartVariableEntity == null)
                    {
                        continue;
                    }

                    string newVariableDisplayName;
                    // The new name is computed before the write lock is taken, since the rewrite
                    // takes its own read lock on the Setup container.
                    var migratedConvergenceVariableString =
                        MigrateChartVariableString(solutionContainer,
                            chartVariableEntity, out newVariableDisplayName);
                    // DisplayText and QualifiedName are changed together under the Solution
                    // container's write lock.
                    using (context.CommandContext.ContainerWriteLock(solutionContainer))
                    {
                        chartVariableEntity.DisplayText = newVariableDisplayName;
                        chartVariableEntity.QualifiedName = migratedConvergenceVariableString;
                    }

                    // Only charts with a scene-graph variable get their label set directly, and
                    // the lock taken is for that variable's own container.
                    if (chartVariableEntity.ChartVariable != null)
                    {
                        var variableProperties = CurrentContext.AsWriteContext.Project
                            .TryBind<Melviren.SceneGraph.Nodes.VariableXY>(chartVariableEntity.ChartVariable);

                        using (context.CommandContext.ContainerWriteLock(chartVariableEntity.ChartVariable.Container))
                        {
                            variableProperties.Label = newVariableDisplayName;
                        }
                    }
                    // Update the parameter in a standard way to fire all necessary triggers.
                    ChartGenerator.UpdateVariableProperties(CurrentContext.AsWriteContext, chartDefinitionReference,
                        "Label", newVariableDisplayName);
                }

                //Migrate old variables and generate new dictionary migration object.
                var variablesList = Utilities.GetAvailableVariables(solutionContainer);

                // A null list skips the rest of this container, including CloseResultFile below.
                if (variablesList == null)
                {
                    continue;
                }

                // The Setup container paired with this solution supplies the participant and
                // transfer names used in the rewrite.
                var setupContainer = CommandUtilities.GetOtherCouplingContainer(solutionContainer, "Setup");
                // create is true, so the migration object is added if missing; the null check
                // below still guards the case where no reference is returned.
                var migrationObject =
                    MigrationUtils.CreateChartableDataMigration145(context.CommandContext, solutionContainer, true);

                if (migrationObject != null)
                {
                    var availableDictionaryValues =
                        new Dictionary<string, string>();
                    // Each available variable is passed as both name and display name; only the
                    // returned name is kept.
                    foreach (var variable in variablesList)
                    {
                        string variableDisplayName;
                        var migratedVariableString = MigrationUtils.MigrateChartVariables145(CurrentContext.AsCommandContext,
                            setupContainer,
                            variable, variable, out variableDisplayName);
                        // When two old names migrate to the same new name, the first one stays in
                        // the dictionary and later ones are dropped.
                        if (!availableDictionaryValues.ContainsKey(migratedVariableString))
                        {
                            availableDictionaryValues.Add(migratedVariableString, variable);
                        }
                    }

                    using (context.CommandContext.ContainerWriteLock(solutionContainer))
                    {
                        // The property name matches the dictionary member defined in
                        // CreateChartableDataMigration145.
                        context.Project.SetProperty(migrationObject,
                            "ChartVariableName145140Format", availableDictionaryValues);
                    }
                }

                // Called once for each Solution container, after its charts and mapping are done.
                Utilities.CloseResultFile(solutionContainer);
            }
        }

        /// <summary>
        /// Strips temperature variables from structural participants in every Setup container of
        /// projects saved with an add-in major version below 15.
        /// </summary>
        private void MigrateTemperatureVarFromStructuralAnalysis()
        {
            if (addinPersistedVersion.Major >= 15)
            {
                return;
            }

            // The below code will be executed and exception handled if structural analysis is not available.
            foreach (var setupContainer in context.Project.GetContainersByType("Melmedex.MultiphysicsCoupling.Core.Addin:Setup"))
            {
                // The try covers one container at a time, so an exception stops work only on that
                // container and the loop goes on to the next.
                try
                {
                    // This container object is used later to delete variable objects; if the cast
                    // yields null, references are still removed but no object is deleted.
                    var dataObjectContainer =
                        context.Project.GetContainerObject(setupContainer, SCConstants.MagicKey)
                            as DataObjectContainer;
                    // The whole pass over participants runs under the Setup container's write
                    // lock; the helper calls below suspend it while they query.
                    using (context.CommandContext.ContainerWriteLock(setupContainer))
                    {
                        //Get the available participants within the current setup system.
                        var participants = DataTransferUtilities
                            .GetAllAvailableParticipants(setupContainer);

                        //Find upstream participant which is 'Structural' (i.e. Name contains Mechanical APDL).
                        foreach (var participant in participants)
                        {
                            bool isParticipantStructuralMAPDL = false;
                            using (context.CommandContext.SuspendContainerLock(setupContainer))
                            {
                                isParticipantStructuralMAPDL = Utilities.IsUpstreamSystemStructuralMAPDL(participant);
                            }
                            // Only participants whose upstream system is reported as structural
                            // are changed; the others are left as they are.
                            if (isParticipantStructuralMAPDL)
                            {
                                var structural =
                                    CurrentContext.AsWriteContext.Project.TryBind<Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.BaseClasses.SystemCouplingParticipant>(
                                        participant);

                                // Collects temperature variable references across all regions of
                                // this participant without duplicates, so each one is removed and
                                // deleted once.
                                var regionsVariablesToDelete =
                                    new List<DataReference>();

                                var regions = DataTransferUtilities.GetAllAvailableRegions(participant);
                                foreach (var regionRef in regions)
                                {
                                    var regionEntity =
                                        CurrentContext.AsWriteContext.Project.TryBind<SystemCouplingRegion>(
                                            regionRef);
                                    var tempVarRefs = new List<DataReference>();
                                    using (context.CommandContext.SuspendContainerLock(setupContainer))
                                    {
                                        // Picks variables whose physical type is temperature,
                                        // whether they are input or output.
                                        tempVarRefs =
                                            DataTransferUtilities.GetVariablesByPhysicalType(regionRef,
                                            SCConstants.PhysTypeDict[SCConstants.PhysTypeEnum.Temperature], Melmedex.MultiphysicsCoupling.Core.Queries.InputOutput.Any);
                                    }
                                    foreach (var tempVarRef in tempVarRefs)
                                    {
                                        if (!regionsVariablesToDelete.Contains(tempVarRef))
                                        {
                                            regionsVariablesToDelete.Add(tempVarRef);
                                        }

                                        var tempVarEntity =
                                            CurrentContext.AsWriteContext.Project.TryBind<SystemCouplingVariable>(
                                                tempVarRef);

                                        //Remove the references from the region object that lists the input and output variables.
                                        if (regionEntity.InputVariableNames.Contains(tempVarEntity.InternalName))
                                        {
                                            regionEntity.InputVariableNames.Remove(tempVarEntity.InternalName);
                                        }

                                        // A name is removed from the input list and from the
                                        // output list separately, so a variable listed in both
                                        // leaves both.
                                        if (regionEntity.OutputVariableNames.Contains(tempVarEntity.InternalName))
                                        {
                                            regionEntity.OutputVariableNames.Remove(tempVarEntity.InternalName);
                                        }
                                    }
                                }

                                //Remove the temperature variable references from the Structural Participant object.
                                var variableRefs =
                                    new List<DataReference>(structural.VariableReferences);
                                // The work happens on a copy of VariableReferences; the
                                // participant gets the trimmed set only when it is assigned back
                                // at the end.
                                foreach (var varRef in regionsVariablesToDelete)
                                {
                                    if (variableRefs.Contains(varRef))
                                    {
                                        variableRefs.Remove(varRef);
                                    }

                                    // Only references that are still alive are bound, and their
                                    // objects deleted from the Setup data object container.
                                    if (varRef.IsAlive)
                                    {
                                        var temp =
                                            CurrentContext.AsWriteContext.Project.TryBind<SystemCouplingVariable>(varRef);

                                        //Remove the child reference from the participant
                                        if (dataObjectContainer != null && temp != null)
                                        {
                                            dataObjectContainer.DeleteDataObject(temp);
                                        }
                                    }
                                }

                                // Assigning a new DataReferenceSet replaces the participant's
                                // references in one step, after all deletions.
                                structural.VariableReferences = new DataReferenceSet(variableRefs);
                            }
                        }
                    }
                }
                catch
                {
                      //To support older versions which do not have structural analysis helper.
                }
            }
        }

        /// <summary>
        /// Migrates the chart variable names into the 145 format.
        /// </summary>
        /// <param name="container">The solution container.</param>
        /// <param name="chartVariableEntity">The Chart Variable Entity.</param>
        /// <param name="chartVariableDisplayName">The chart variable display name.</param>
        /// <returns>The new chart variable name.</returns>
        private string MigrateChartVariableString(DataContainerReference container,
            ChartVariableEntity chartVariableEntity, out string chartVariableDisplayName)
        {
            // Resolves the Setup container paired with the given Solution container, then passes
            // the entity's current QualifiedName and DisplayText to MigrateChartVariables145.
            var setupContainer = CommandUtilities.GetOtherCouplingContainer(container, "Setup");
            return MigrationUtils.MigrateChartVariables145(context.CommandContext, setupContainer,
                chartVariableEntity.QualifiedName, chartVariableEntity.DisplayText, out chartVariableDisplayName);
        }
        #endregion
    }
}
