/*
 * Reacts to "Project" topic events for DesignXplorer: after a project is opened it sorts the
 * project's parametric containers into evaluation and model lists, reports model containers that
 * failed to load, prepares model containers, sets up evaluation containers, and then runs
 * version-based migrations on the evaluation containers persisted for evaluation. Before a project
 * is replaced it deletes the design point cache file and clears shared state, and around saves it
 * suspends and restarts the ROM builder file monitors when that feature is on. Migration warnings
 * are gathered in a static list and published once the migrations finish. The constructor
 * subscribes, and Disconnect is needed to stop delivery.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Events;
using Melmedex.Core.Locale;
using Melmedex.Core.Messaging;
using Melmedex.Core.Persistence;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.Utilities;

namespace Melmedex.DesignXplorer.Commands.Observers
{
    /// <summary>
    /// This class is used by DesignXplorer to listen events from "Project" topic.
    /// </summary>
    internal class ProjectEventTopicObserver : IEventObserver
    {
        /// <summary>
        /// Its PersistedVersion is the version of the saved data, and every migration threshold
        /// below is compared against it.
        /// </summary>
        private readonly IPersistableModel _addin;

        /// <summary>
        /// Static, so it is shared by every instance; it is filled during migration, published and
        /// cleared at the end of an open, and cleared again before a project replacement so
        /// warnings queued for one project never surface in the next.
        /// </summary>
        internal static readonly List<IEvent> MigrationMessages = new List<IEvent>();

        /// <summary>
        /// Constructor.
        /// </summary>
        public ProjectEventTopicObserver(IPersistableModel addin)
        {
            // Subscribing inside the constructor means the observer starts receiving events as
            // soon as it is built; only Disconnect removes the subscription.
            _addin = addin;

            // Subscribe to the "Project" topic
            EventManager.FrameworkInstance.SubscribeTopic(this, "Project");
        }

        #region IEventObserver Members

        /// <summary>
        /// Receive this event that was just fired
        /// </summary>
        /// <param name="eventInfo">The event information.</param>
        public void Receive(IEvent eventInfo)
        {
            // Session manager helpers are initialized on every ProjectReplaced event, but the
            // container scan and migrations below run only when the replacement came from the open
            // command.
            if (eventInfo.Name == "ProjectReplaced")
            {
                // Initializes SessionManager
                Addin.InitializeSessionManagerHelpers();

                // The command context is read from the event data, so this branch relies on the
                // open command supplying a full context under "CommandContext".
                if (eventInfo.Source == "OpenCommand")
                {
                    // After project replacement is done check model and component data
                    // to move data in old version to new version. This should be done after all
                    // DXSystems are initialized. Otherwise data in the old version may be corrupted,
                    // especially design selection.
                    IFullContext context = (IFullContext)eventInfo.GetData("CommandContext");

                    // The profile entry stays open for the whole scan, setup and migration, so the
                    // timing it records covers all of that work.
                    using (var profileEntry = new HierarchicalProfileEntry(context.ProfileId, nameof(ProjectEventTopicObserver) + ".Receive " + eventInfo.Name))
                    {
                        // persistedEvaluationContainers is a subset of allEvaluationContainers,
                        // holding only those already initialized for evaluation;
                        // failedToLoadContainers holds only model-side references.
                        var allEvaluationContainers = new List<EvaluationContainer>();
                        var persistedEvaluationContainers = new List<EvaluationContainer>();
                        var allModelContainers = new List<ModelContainer>();
                        var failedToLoadContainers = new List<DataContainerReference>();

                        foreach (var container in context.Project.GetContainers())
                        {
                            // Only parametric DX containers are read; any other container in the
                            // project is skipped.
                            if (container.IsParametricDXContainer(context))
                            {
                                // If reading a container throws, the empty catch leaves that
                                // container out of every list and the scan moves on to the next
                                // one.
                                try
                                {
                                    using (context.ContainerReadLock(container))
                                    {
                                        // The returned object is one of two kinds; the type string
                                        // decides whether it is treated as an evaluation container
                                        // or a model container.
                                        IDataContainer evalContainer = context.Project.GetContainerObject(container, "DesignXplorer_MagicKey");
                                        if (evalContainer.GetTypeString() == "Melmedex.DesignXplorer.Commands.Addin:Evaluate")
                                        {
                                            // The "as" casts guard against an object whose type
                                            // string does not match its class; "continue" skips
                                            // it, and the using block still releases the read
                                            // lock.
                                            var currentContainer = evalContainer as EvaluationContainer;
                                            if (currentContainer == null)
                                                continue;

                                            // An evaluation container that failed to load is
                                            // dropped silently here, whereas a failed model
                                            // container is collected below and reported to the
                                            // user.
                                            if (!currentContainer.FailedToLoad)
                                            {
                                                if (currentContainer.IsInitializedForEvaluation)
                                                    persistedEvaluationContainers.Add(currentContainer);

                                                allEvaluationContainers.Add(currentContainer);
                                            }
                                        }
                                        else
                                        {
                                            var currentContainer = evalContainer as ModelContainer;
                                            if (currentContainer == null)
                                                continue;

                                            // Failed model containers are kept as references
                                            // rather than objects, since they are only needed for
                                            // their component names and for
                                            // Addin.FailedToLoadContainers.
                                            if (currentContainer.FailedToLoad)
                                                failedToLoadContainers.Add(container);
                                            else
                                                allModelContainers.Add(currentContainer);
                                        }
                                    }
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }

                        // Because the persisted list is a subset of the evaluation list, this is
                        // true when at least one loaded evaluation or model container exists;
                        // failed model containers do not count toward it.
                        bool designXplorerContainersExist = allEvaluationContainers.Count + persistedEvaluationContainers.Count + allModelContainers.Count > 0;

                        if (failedToLoadContainers.Count > 0)
                        {
                            StringWriter message = new StringWriter();
                            // The more specific message is chosen only when neither the DXDB file
                            // nor the params file was resumed; if either one was resumed, the
                            // generic wording is used instead.
                            if (!Addin.ResumedDxdbFile && !Addin.ResumedParamsFile)
                            {
                                // If the DXDB file is not preset, the display this specific message
                                message.Write(Message.Format("Containers of DesignXplorer have failed to load because files parameters.dxdb and parameters.params do not exist or were not successfully loaded. The following components are disabled:"));
                            }
                            else
                            {
                                message.Write(Message.Format("Some containers of DesignXplorer have failed to load. The following components are disabled:"));
                            }
                            message.Write(" ");
                            
                            // Counts down so that every name except the last is followed by ", "
                            // and the last by "."; with three failures A, B and C the text ends
                            // "A, B, C.".
                            int containerCount = failedToLoadContainers.Count;
                            foreach (var containerRef in failedToLoadContainers)
                            {
                                string componentName = containerRef.GetComponentName(context);
                                // When a component name cannot be found, the string form of the
                                // container reference is used, so every failed entry still appears
                                // in the list.
                                if (string.IsNullOrEmpty(componentName))
                                    componentName = "unknow name (DataContainerReference " + containerRef + ")";
                                message.Write(componentName);

                                --containerCount;
                                if (containerCount > 0)
                                    message.Write(", ");
                                else
                                    message.Write(".");
                            }

                            // Addin.FailedToLoadContainers is assigned only when at least one
                            // failure occurred.
                            Addin.FailedToLoadContainers = failedToLoadContainers;

                            // A single Problem message lists every failed component, and
                            // PublishAndWait blocks until the message has been delivered.
                            context.EventManager.PublishAndWait(EventBuilder.BuildStandardMessageEvent(MessageType.Problem, "DXContainersFailedToLoad", ToString(), message.ToString()));
                        }

                        if (allModelContainers.Count > 0)
                        {
                            foreach (var mc in allModelContainers)
                            {
                                // The parent found through "ParametricContext" supplies the
                                // container whose discrete levels this model container follows.
                                DataReference parentReference = Addin.GetSourceEntity(context, mc.ContainerReference, "ParametricContext");

                                mc.StartDiscreteLevelSynchronizer(parentReference.Container);

                                // Call it here to register for input/output change if used in the mechanical summary
                                // Or to clear out stale information not if not used.
                                mc.GetInputFilteredSystems(context);
                                // Each model container runs the same fixed sequence: start the
                                // synchronizer, register input and output filters, call back into
                                // its parent, refresh both data caches, and finally migrate its
                                // persistence data against the persisted version.
                                mc.GetOutputFilteredSystems(context);

                                // Call it here to call back into the mechanical summary before it gets updated for potential highlighting requests
                                mc.ModelRetrieveParent(context);

                                mc.RefreshParameterRelationshipDataCache(context);
                                mc.RefreshParameterRefinementDataCache(context);

                                // If the persistence meta data is out of date, migrate it
                                mc.Migrate(context, _addin.PersistedVersion);
                            }
                        }

                        // When a project has been loaded, all evaluation containers of the project should be reloaded. This should be done after all
                        // DXSystems has been loaded.
                        foreach (var ec in allEvaluationContainers)
                        {
                            // Every loaded evaluation container is set up with its own model,
                            // whether or not it was persisted for evaluation, and this happens
                            // only after all model containers above have been prepared.
                            ec.Setup(context, ec.Model);
                        }

                        // Only an explicit true for "ReloadingMergedProject" takes the merge
                        // branch; a missing value or false both count as a normal open, so the
                        // full migration path below runs.
                        if (eventInfo.GetData("ReloadingMergedProject") as bool? != true)
                        {
                            if (designXplorerContainersExist)
                            {
                                // Load preferences from parameter registry
                                Singleton<PreferencesHelper>.Instance.ApplySavedPreferences(context);
                            }

                            // Special sub-pages got updated in 6.0 behind the curtain, so we force old ones to be updated
                            var migrationEndVersion = new Version(6, 0);

                            // Update order migration endpoint (when persisted version is older than this, the update order of parametric tables is initialized)
                            var updateOrderMigrationEndPoint = new Version(12, 1);

                            // Candidate point migration endpoint (when persisted version is older than this, candidate points are created again)
                            var candidatePointMigrationEndPoint = new Version(15, 4);

                            // Six Sigma statistics migration endpoint
                            var sixSigmaMigrationEndPoint = new Version(16, 3);

                            // Version when chart container was changed
                            var chartContainerChangeVersion = new Version(16, 4);

                            // Version when local sensitivity chart container was changed
                            var localSensitivityChartContainerChangeVersion = new Version(171, 1);

                            // Bool for skipping duplicate local sensitivity chart update message
                            bool skipLocalSensitivityChartMessage = false;

                            // The version migrations below apply only to containers already
                            // initialized for evaluation; containers that are merely set up are
                            // left alone.
                            foreach (var evalContainer in persistedEvaluationContainers)
                            {
                                // Update design point sub pages for old systems
                                if (_addin.PersistedVersion < migrationEndVersion)
                                {
                                    // The else-if means a container below 6.0 gets its sub-pages
                                    // rebuilt but not the update order; for example a persisted
                                    // 10.0 fails the first test, passes the 12.1 test, and has the
                                    // update order of each parametric table that has one
                                    // initialized.
                                    evalContainer.UpdateResultsByType(context, "ParametricTable", false);
                                    evalContainer.UpdateResultsByType(context, "ParameterStatistics", false);
                                }
                                else if (_addin.PersistedVersion < updateOrderMigrationEndPoint)
                                {
                                    foreach (var pt in evalContainer.GetDataObjectsByType<ParametricTableDataObject>())
                                    {
                                        if (pt.HasUpdateOrder)
                                        {
                                            pt.InitializeUpdateOrder();
                                        }
                                    }
                                }

                                //Update All Candidate Points objects for old systems

                                if (evalContainer.Model.Type == "OptimizationModel")
                                {
                                    // Data older than the candidate point threshold has its
                                    // candidate points rebuilt by a command; newer data keeps its
                                    // points and runs the post-load, orphan cleanup and reference
                                    // point steps instead.
                                    if (_addin.PersistedVersion < candidatePointMigrationEndPoint)
                                    {
                                        CreateCandidatePointsCommand.InvokeAndWait(context, evalContainer.Model);
                                    }
                                    else
                                    {
                                        // Both candidate point kinds are post-loaded under a write
                                        // lock before the orphan check below reads the custom
                                        // points.
                                        using (context.ContainerWriteLock(evalContainer.ContainerReference))
                                        {
                                            evalContainer.PostLoadByType<CandidatePointDataObject>(context);
                                            evalContainer.PostLoadByType<CustomCandidatePointDataObject>(context);
                                        }

                                        bool hasParent;
                                        using (context.ContainerReadLock(evalContainer.Model.Container))
                                        {
                                            // HasParent is read from the model under a read lock
                                            // on the model's own container rather than the
                                            // evaluation container.
                                            hasParent = (bool)context.Project.GetProperty(evalContainer.Model, "HasParent");
                                        }

                                        // With a parent the orphan check looks up design sets in
                                        // the ExactOImported source; without one it looks only at
                                        // the original outputs.
                                        var outputSource = hasParent ? OutputSource.ExactOImported : OutputSource.OriginalOnly;
                                        var oldUoDCustomCandidatePoints = new List<DataReference>();

                                        using (context.ContainerReadLock(evalContainer.ContainerReference))
                                        {
                                            foreach (var customCandidatePoints in evalContainer.GetDataObjectsByType<CustomCandidatePointDataObject>())
                                            {
                                                DesignSetWrapper designSetWrapper;
                                                // A custom candidate point with no design set in the
                                                // chosen output source is treated as an orphan, and
                                                // only its data reference is collected.
                                                if(!customCandidatePoints.TryGetDesignSet(outputSource, out designSetWrapper))
                                                {
                                                    //Orphan custom candidate point found.
                                                    oldUoDCustomCandidatePoints.Add(customCandidatePoints.GetDataReference());
                                                }
                                            }
                                        }

                                        if (oldUoDCustomCandidatePoints.Count > 0)
                                        {
                                            // The deletion runs after the read lock has been
                                            // released, and only when at least one orphan was
                                            // found; a matching Problem message then names the
                                            // component and system.
                                            DeleteCustomCandidatePointsCommand.InvokeAndWait(context, evalContainer.Model, oldUoDCustomCandidatePoints);

                                            Addin.GetComponentAndSystemName(context, evalContainer.Model.Container, out var componentName, out var systemName);
                                            context.EventManager.PublishAndWait(EventBuilder.BuildStandardMessageEvent(MessageType.Problem, "PointDeleted", nameof(ProjectEventTopicObserver) + ".Receive"
                                                , Message.Format("Orphan Custom Candidate Points have been removed for the {0} component in {1}.", componentName, systemName), evalContainer.Model.Container));
                                        }

                                        // The default variation reference point is set or
                                        // refreshed whether or not any orphans were removed, but
                                        // only in the path for newer data.
                                        evalContainer.SetOrRefreshDefaultVariationReferencePoint(context);
                                    }

                                    // Tradeoff and samples charts are updated only for data older
                                    // than the chart container change version; the history chart
                                    // post-load below runs for every optimization container.
                                    if (_addin.PersistedVersion < chartContainerChangeVersion)
                                    {
                                        evalContainer.UpdateResultsByType(context, "TradeoffChart", false);
                                        evalContainer.UpdateResultsByType(context, "SamplesChart", false);
                                    }

                                    using (context.ContainerWriteLock(evalContainer.ContainerReference))
                                    {
                                        evalContainer.PostLoadByType<HistoryChartDataObject>(context);
                                    }
                                }

                                if (evalContainer.Model.Type == "ResponseSurfaceModel")
                                {
                                    // Response points are post-loaded under a write lock for every
                                    // persisted response surface container, whatever its version.
                                    using (context.ContainerWriteLock(evalContainer.ContainerReference))
                                    {
                                        evalContainer.PostLoadByType<ResponsePointDataObject>(context);
                                    }

                                    // Events are handled directly because standard event won't get published if the below condition is met.
                                    // Standard events only publish if container update state flags meet the conditions defined in "MessageAttribute".
                                    if (_addin.PersistedVersion < localSensitivityChartContainerChangeVersion && !skipLocalSensitivityChartMessage)
                                    {
                                        using (context.ContainerReadLock(evalContainer.ContainerReference))
                                        {
                                            IList<LocalSensitivityChartDataObject> lsChartDataObjects = evalContainer.GetDataObjectsByType<LocalSensitivityChartDataObject>();
                                            // The warning is queued only when the container holds
                                            // at least one local sensitivity chart; if it has
                                            // none, the flag stays false and the next response
                                            // surface container is checked.
                                            int numLsCharts = lsChartDataObjects.Count;

                                            if (numLsCharts != 0)
                                            {
                                                // Queued rather than published, so with two old
                                                // response surface containers that both have charts
                                                // the user still sees a single warning.
                                                MigrationMessages.Add(EventBuilder.BuildStandardMessageEvent(MessageType.Warning, "LocalSensitivityChartChange", ToString(), Message.Format(
                                                    "The Local Sensitivity chart feature has been changed for release 17.1. Existing charts will be migrated at the next update operation, or by right-clicking the chart object in the outline and selecting Update."), evalContainer.Model.Container));
                                                // Done checking and setting, so skip checking for future Response Surface models
                                                skipLocalSensitivityChartMessage = true;
                                            }
                                        }
                                    }
                                }

                                // Six Sigma containers older than the statistics threshold have
                                // their parameter statistics updated, and unlike the other updates
                                // this call passes true.
                                if ((_addin.PersistedVersion < sixSigmaMigrationEndPoint) && (evalContainer.Model.Type == "SixSigmaModel"))
                                {
                                    evalContainer.UpdateResultsByType(context, "ParameterStatistics", true);
                                }
                            }

                            // If there are any new messages, publish them and then clear out the list
                            if (MigrationMessages.Count > 0)
                            {
                                foreach (var msg in MigrationMessages)
                                {
                                    // Messages are published one by one and waited on; the list is
                                    // then emptied so the next open starts with nothing queued.
                                    context.EventManager.PublishAndWait(msg);
                                }

                                MigrationMessages.Clear();
                            }
                        }
                        else
                        {
                            // Some results only need to migrate when the choice "Merge Project" is reloaded

                            foreach (var persistedContainer in persistedEvaluationContainers)
                            {
                                // On a merged-project reload only optimization containers are
                                // touched: both candidate point kinds and the history chart are
                                // post-loaded and the reference point is refreshed, with no
                                // version checks, preferences or warnings.
                                if (persistedContainer.Model.Type == "OptimizationModel")
                                {
                                    using (context.ContainerWriteLock(persistedContainer.ContainerReference))
                                    {
                                        persistedContainer.PostLoadByType<CandidatePointDataObject>(context);
                                        persistedContainer.PostLoadByType<CustomCandidatePointDataObject>(context);
                                        persistedContainer.PostLoadByType<HistoryChartDataObject>(context);
                                    }

                                    persistedContainer.SetOrRefreshDefaultVariationReferencePoint(context);
                                }
                            }
                        }
                        // The parameter set database observer is started only when DesignXplorer
                        // containers exist, while the obsolete parameter check always runs on the
                        // open path.
                        if (designXplorerContainersExist)
                        {
                            Addin.InitializeParameterSetDataBaseObserver();
                        }
                        Singleton<UnmanagedParameterSynchronizer>.Instance.CheckObsoleteParameters(context);
                    }
                }
            }
            else if (eventInfo.Name == "ProjectAboutToReplace")
            {
                // Remove cache file for design points before a new project is open
                IFullContext context = (IFullContext)eventInfo.GetData("CommandContext");
                // The path is taken from the project that is about to be replaced, so the cache
                // file deleted belongs to the outgoing project.
                string dxPath = Addin.GetDXPath(context.Project, false);
                string cacheFile = Path.Combine(dxPath, "dscache.dxdb");
                if (System.IO.File.Exists(cacheFile))
                {
                    // The file is deleted only if it exists, so a project without a design point
                    // cache passes through this step with no effect.
                    System.IO.File.Delete(cacheFile);
                }

                MigrationMessages.Clear();

                // Queued migration messages are dropped before the managers are cleared, so
                // nothing from the old project is published after the switch.
                Addin.ClearManagers();
            }

            else if (eventInfo.Name == "ProjectSaved")
            {
                // The ROM builder steps run only while the feature is enabled; otherwise saving
                // triggers nothing here.
                if (Melmedex.Utilities.Features.Current.GetFeatureState("DesignXplorer.RomBuilder").IsEnabled)
                {
                    IFullContext context = (IFullContext)eventInfo.GetData("CommandContext");
                    RestartAllRomBuilderFileSystemMonitorCommand.InvokeAndWait(context);
                }
            }

            else if (eventInfo.Name == "ProjectAboutToSave")
            {
                if (Melmedex.Utilities.Features.Current.GetFeatureState("DesignXplorer.RomBuilder").IsEnabled)
                {
                    IFullContext context = (IFullContext)eventInfo.GetData("CommandContext");
                    UpdateAllSelectableFieldContextStateCommand.InvokeAndWait(context);
                    // Before a save, selectable field context states are updated first and the
                    // file monitors are suspended afterwards; the ProjectSaved branch restarts all
                    // of them once saving completes.
                    SuspendAllRomBuilderFileSystemMonitorsCommand.InvokeAndWait(context);
                }
            }
        }

        /// <summary>
        /// Disconnect all subscriptions
        /// </summary>
        public void Disconnect()
        {
            // Removes the subscription made in the constructor; after this call the observer no
            // longer receives Project events.
            EventManager.FrameworkInstance.Unsubscribe(this);
        }

        #endregion
    }
}
