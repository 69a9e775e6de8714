/*
 * Keeps the evaluation data of one model (response points, parametric tables, statistics,
 * goodness-of-fit folders, candidate points and charts) and drives their creation, refresh,
 * persistence and removal. Load reads the flags, the model reference, the chart features and the
 * variation reference point, and Save writes the same keys. Setup is then called with the model:
 * it sets up the model's tables and, on a first use, runs GenerateResults. GenerateResults and
 * GenerateProgressMonitorResults create the two evaluations on the first call; later calls prune
 * or rebuild charts, and GenerateResults then pushes each object through the updater via
 * ForceUpdateAllResults. Reset deletes all of it and clears the initialized flag so the next
 * generation starts over, while event handlers mark the candidates chart stale and the variation
 * methods keep each point's variations relative to one reference point.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.Utils;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.MetaModelManager;
using Melmedex.Utilities;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.Persistence;
using Melmedex.DesignXplorer.Queries;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Events;


namespace Melmedex.DesignXplorer.DataModel
{
	/// <summary>
	/// meta model container implementation of <see cref="DataObjectContainer"/>
	/// </summary>
	public class EvaluationContainer : DataObjectContainer
	{
		/// <summary>
		/// References to chart entities tracked by this container. Load fills it from persisted
		/// ids, Save writes it back in the same order, Reset clears it, and ShutdownContainer sets
		/// it to null, so it must not be used after shutdown.
		/// </summary>
		private List<DataReference> _chartFeatures = new List<DataReference>(); 
		/// <summary>
		/// Created anew at the start of each Load and filled only through
		/// RecordEntityFailingToLoad. It stays null until the first Load, so recording a failure
		/// depends on a Load having started.
		/// </summary>
		private List<DataReference> _entitiesFailingToLoad;

		/// <summary>
		/// Receives every UpdateResults call together with the model; it is set to null on
		/// shutdown.
		/// </summary>
		private IEvaluationUpdater _updater = new Melmedex.DesignXplorer.Commands.EvaluationHelper();
		/// <summary>
		/// Maps parameter ids to parameter entities of the model's container. It starts
		/// uninitialized. The GetParameter lookups initialize it lazily and Load does so eagerly
		/// when a model was read. Reset and ShutdownContainer replace it with a fresh uninitialized
		/// helper, so the next lookup initializes it again.
		/// </summary>
		private ParameterEntityFromIDHelper _paramFromID = new ParameterEntityFromIDHelper();

		/// <summary>
		/// responsible for initialising the flags etc.
		/// </summary>
		/// <param name="config"></param>
		[Obsolete("Use IExecutionContext.CreateContainer() method call instead.")]
		public EvaluationContainer(DataObjectContainerConfiguration config)
			: base(config)
		{
			// A newly built container has not created its evaluations yet, so the first
			// GenerateResults or GenerateProgressMonitorResults call takes the creation branch.
			this.IsInitializedForEvaluation = false;

			// Model stays null until Load reads one or Setup assigns it; most methods below throw
			// or return early while it is null.
			Model = null;

			VariationReferencePoint = null;

			// All three handlers only mark the candidates chart as out of date; ShutdownContainer
			// removes them again.
			EntityModified += EvaluationContainerEntityModified;
			EntitiesCreated += EvaluationContainerEntitiesCreated;
			EntitiesDeleted += EvaluationContainerEntitiesDeleted;

            IsParametric = true;
		}

        /// <summary>
        /// A deletion batch with at least one custom candidate point marks the chart named
        /// "Candidates" as out of date; the deleted states are not looked at. When no such chart
        /// exists nothing happens.
        /// </summary>
        private void EvaluationContainerEntitiesDeleted(IDataContainer sender, IEnumerable<TypeNamePair> entities, Dictionary<TypeNamePair, Dictionary<string, object>> states)
        {
            if (entities.Any(pair => pair.Type == EntityType.CustomCandidatePoint))
            {
                CandidatesChartDataObject candidatesChart;
                if (TryGetDataObject(new TypeNamePair(EntityType.CandidatesChart, "Candidates"), out candidatesChart))
                {
                    candidatesChart.SetProperty("IsUpToDate", false);
                }
            }
        }

        /// <summary>
        /// Same rule as for deletions: a created custom candidate point makes the candidates chart
        /// stale, while other created types are ignored.
        /// </summary>
        private void EvaluationContainerEntitiesCreated(IDataContainer sender, IEnumerable<TypeNamePair> entities)
        {
            if (entities.Any(pair => pair.Type == EntityType.CustomCandidatePoint))
            {
                CandidatesChartDataObject candidatesChart;
                if (TryGetDataObject(new TypeNamePair(EntityType.CandidatesChart, "Candidates"), out candidatesChart))
                {
                    candidatesChart.SetProperty("IsUpToDate", false);
                }
            }
        }

        /// <summary>
        /// Unlike creation and deletion, a change to either a custom or a regular candidate point
        /// counts here, whatever properties or member paths changed.
        /// </summary>
        private void EvaluationContainerEntityModified(IDataContainer sender, TypeNamePair id, string[] propertyNames, string[] memberPaths,
            Dictionary<string, SpecUsage> propChangeUsages, Dictionary<string, SpecUsage> memberPathChangeUsages, 
            bool isUnderlyingDataModified)
        {
            if (id.Type == EntityType.CustomCandidatePoint || id.Type == EntityType.CandidatePoint)
            {
                CandidatesChartDataObject candidatesChart;

                if (TryGetDataObject(new TypeNamePair(EntityType.CandidatesChart, "Candidates"), out candidatesChart))
                {
                    candidatesChart.SetProperty("IsUpToDate", false);
                }
            }
        }


        /// <summary>
        /// Persisted flag telling whether the main and chart evaluations exist. It is set true
        /// after CreateEvaluations and false again by Reset, and Setup only generates results while
        /// it is false.
        /// </summary>
        public bool IsInitializedForEvaluation { get; private set; }

        /// <summary>
        /// the model evaluated by this container
        /// </summary>
        public DataReference Model { get; private set; }

		/// <summary>
		/// returns true if FailedToLoad is true
		/// </summary>
		public bool FailedToLoad { get; private set; }

		/// <summary>
		/// dispose/release all resources
		/// </summary>
		public override void ShutdownContainer()
		{
			// Handlers are detached first, so objects disposed below no longer trigger updates of
			// the candidates chart.
			EntityModified -= EvaluationContainerEntityModified;
			EntitiesCreated -= EvaluationContainerEntitiesCreated;
			EntitiesDeleted -= EvaluationContainerEntitiesDeleted;

			_updater = null;
			_paramFromID = new ParameterEntityFromIDHelper();
			Model = null;
			_chartFeatures = null;

			// Disposes every data object still held before the base container shuts down.
			DXFrameworkExtensions.DisposeDataObjects(GetAllDataObjects());

			base.ShutdownContainer();
		}

        /// <summary>
        /// Load function loads the project from the persistence
        /// associates the meta model to the ChartManager and loads it
        /// </summary>
        public override void Load(IStorageObjectReader storage, PersistenceContext context)
        {
            // Both load-state fields are reset on each Load, so failures from an earlier Load are
            // not carried over.
            FailedToLoad = false;
            _entitiesFailingToLoad = new List<DataReference>();

            IsInitializedForEvaluation = storage.ReadBoolean("isInitializedForEvaluation");

            // The model is stored as a persistent id string. A missing key or an empty string
            // leaves Model null.
            var modelIdentifier = storage.TryReadString("model");

            Model = null;
            if (modelIdentifier.Success && !String.IsNullOrEmpty(modelIdentifier.ResultObject))
            {
                Model = context.Project.GetPersistedDataReference(new PersistentDataId(modelIdentifier.ResultObject));
            }

            if (Model != null)
            {
                // Done before base.Load, so the helper is ready for any parameter lookup made
                // while the base container loads its entities.
                _paramFromID.Initialize(context.CommandContext, this.Model.Container, true);
            }
			base.Load(storage, context);

            
            // bug 722911 associate data  reference for ConvChart stored in MetaModel Container
            var chartFeaturesCount = storage.TryReadInt32("ChartFeaturesCount");
            // Charts are read only when a positive count was saved. Save always writes the count
            // but writes the id list only when it is non-empty, so a zero count means there is no
            // list to read.
            if (chartFeaturesCount.Success && chartFeaturesCount.ResultObject > 0)
            {
                var availableChartFeatures = storage.TryReadStringCollection("ChartFeatures");
                if (availableChartFeatures.Success)
                {
                    // The loop runs up to the saved count and indexes the saved id list by
                    // position, and ids the project does not resolve are skipped. Each resolved
                    // convergence curves, convergence criteria or parameter relationship chart is
                    // bound and gets PostLoad with the command context; other chart types are only
                    // tracked.
                    for (var i = 0; i < chartFeaturesCount.ResultObject; i++)
                    {
                        var tempChart = context.Project.GetPersistedDataReference(new PersistentDataId(availableChartFeatures.ResultObject[i]));
                        if (tempChart != null)
                        {
                            this._chartFeatures.Add(tempChart);
                            if (tempChart.Type == EntityType.ConvergenceCurvesChart)
                            {
                                var chart = context.Project.TryBind<ConvergenceCurvesChartDataObject>(tempChart);
                                if (chart != null)
                                {
                                    chart.PostLoad(context.CommandContext);
                                }
                            }
                            else if (tempChart.Type == EntityType.ConvergenceCriteriaChart)
                            {
                                var chart = context.Project.TryBind<ConvergenceCriteriaChartDataObject>(tempChart);
                                if (chart != null)
                                {
                                    chart.PostLoad(context.CommandContext);
                                }
                            }
                            else if (tempChart.Type == EntityType.ParameterRelationshipChart)
                            {
                                var chart = context.Project.TryBind<ParameterRelationshipChartDataObject>(tempChart);
                                if (chart != null)
                                {
                                    chart.PostLoad(context.CommandContext);
                                }
                            }
                        }
                    }
                }
            }

            // The reference point is saved as two keys: the point id, and the output source as an
            // int. The pair is restored only when both are present; otherwise
            // VariationReferencePoint keeps its earlier value.
            var variationReferencePointFirst = storage.TryReadString("VariationReferencePointFirst");
            if (variationReferencePointFirst.Success &&
                !string.IsNullOrEmpty(variationReferencePointFirst.ResultObject))
            {
                var pointRef = context.Project.GetPersistedDataReference(new PersistentDataId(
                    variationReferencePointFirst.ResultObject));
                var variationReferencePointSecond = storage.TryReadInt32("VariationReferencePointSecond");
                if (variationReferencePointSecond.Success)
                {
                    VariationReferencePoint =
                        new Pair<DataReference, OutputSource>(pointRef, (OutputSource) variationReferencePointSecond.ResultObject);
                }
            }

            // Entities recorded as failing during base.Load are written to the trace, one per
            // line, after the container name.
            if (_entitiesFailingToLoad.Count > 0)
            {
                var sb = new StringBuilder();
                foreach (var item in _entitiesFailingToLoad)
                {
                    sb.AppendLine(item.ToString());
                }
                TraceWriter.WriteLine("===== Container {0}, entities not loaded : {1}", Name, sb.ToString());
            }

            // FailedToLoad ends up true when neither resume flag of the add-in is set, independent
            // of the entities recorded above.
            if (!Addin.ResumedDxdbFile && !Addin.ResumedParamsFile)
            {
                FailedToLoad = true;
            }
        }

        /// <summary>
        /// Save the container content to the persistence
        /// </summary>
        public override void Save(IStorageObjectWriter storage, PersistenceContext context)
        {
			// Base content is written first, then the container's own keys, which Load reads back
			// by the same names.
			base.Save(storage, context);

            storage.WriteBoolean("isInitializedForEvaluation", IsInitializedForEvaluation);

            // With no model the "model" key is omitted, and Load then leaves Model null.
            if (this.Model != null)
            {
                storage.WriteString("model", context.Project.GetPersistentId(this.Model).ToString());
            }

            // The count is always written, but the id list only when there is at least one chart,
            // matching the count check in Load. For example, two charts give ChartFeaturesCount 2
            // and a two-entry ChartFeatures list in the same order.
            storage.WriteInt32("ChartFeaturesCount", _chartFeatures.Count);

            if (_chartFeatures.Count > 0)
            {
                var availableChartFeatures = new string[_chartFeatures.Count];
                var i = 0;
                foreach (var item in _chartFeatures)
                {
                    availableChartFeatures[i++] = context.Project.GetPersistentId(item).ToString();
                }
                storage.WriteStringCollection("ChartFeatures", availableChartFeatures);
            }

            // Written only when a reference point is set; Load restores the pair from these two
            // keys.
            if (VariationReferencePoint != null)
            {
                storage.WriteString("VariationReferencePointFirst", context.Project.GetPersistentId(VariationReferencePoint.First).ToString());
                storage.WriteInt32("VariationReferencePointSecond", (int) VariationReferencePoint.Second);
            }
        }

        /// <summary>
        /// Called right next to Load to Setup the container flags etc and create tables
        /// </summary>
        internal void Setup(IFullContext context, DataReference model)
        {
            // Must run after Load with a non-null model. It stores the model and sets up the
            // model's tables, and it generates results only while the container is not yet
            // initialized. It then publishes a model-updated event and waits for it.
            using (new HierarchicalProfileEntry(context.ProfileId, "Setup"))
            {
                if (model == null)
                {
                    throw new ArgumentNullException("model");
                }

                this.Model = model;

                var md = context.Project.TryBind<ModelDataObject>(model);
                md.SetupTables(context); // tables need to exist before generating results

                // only generate results after project load
                // to prevent computation during the load event.
                if (!this.IsInitializedForEvaluation)
                {
                    // With a null progress helper no progress is reported. On this path
                    // GenerateResults creates the evaluations and then force-updates the existing
                    // results.
                    GenerateResults(context, null);
                }

                // we need this event for commands to trigger the reset command
                context.EventManager.PublishAndWait(new DXModelUpdatedEvent(model,
                    "SetupTables"));
            }
        }

        /// <summary>
        /// True only for a response surface model whose bound data object reports it can plot
        /// convergence curves; every other model type gets false. The binding is done under a read
        /// lock on the model's container, while CanPlot runs after the lock is released. Throws
        /// when no model is set.
        /// </summary>
        private bool CanPlotConvergenceChart(IQueryContext context)
        {
            if (Model == null)
                throw new InvalidOperationException("Model");
            
            if (Model.Type == EntityType.ResponseSurfaceModel)
            {
                ResponseSurfaceModelDataObject metaModel;

                using (context.ContainerReadLock(Model.Container))
                {
                    metaModel = context.Project.TryBind<ResponseSurfaceModelDataObject>(Model);
                }

                return metaModel.CanPlot(context, enumChartType.ConvergenceCurves);
            }

            // GAOConvergence chart
            return false;
        }

        /// <summary>
        /// Call the right MetaModelManager methods to solve the MM
        /// in order to partially generate results 
        /// </summary>
        internal DataReference GenerateProgressMonitorResults(IFullContext context, ProgressHelper progressHelper)
        {
            // Returns the convergence curves chart for a response surface model. It returns null
            // when the evaluations are created on this call, when the model is an optimization
            // model, or when convergence curves cannot be plotted.
            using (new HierarchicalProfileEntry(context.ProfileId, "GenerateResults"))
            {
                if (Model == null)
                    throw new InvalidOperationException("Model");

                DataReference convCurvesChart = null;

                if (progressHelper != null)
                {
                    // The task is opened with a capacity of 100 and closed in the finally block,
                    // including on the early return for optimization models.
                    progressHelper.BeginTask("EvaluationContainer.GenerateProgressMonitorResults", Message.Format("Generating progress monitor results..."), 100);
                }

                try
                {
                    // The first call only creates the evaluations and sets the flag; charts are
                    // handled only on later calls.
                    if (!IsInitializedForEvaluation)
                    {
                        CreateEvaluations(context);
                        IsInitializedForEvaluation = true;
                    }
                    else
                    {
                        ////////////////////////////
                        // Optimization Progress //
                        //////////////////////////
                        if (Model.Type == EntityType.OptimizationModel)
                        {
                            OptimizationModelDataObject optModel;

                            using (context.ContainerReadLock(Model.Container))
                            {
                                optModel = context.Project.TryBind<OptimizationModelDataObject>(Model);
                            }

                            if (optModel != null)
                            {
                                // The optimization model builds its history charts into this
                                // container; nothing is returned to the caller.
                                optModel.CreateHistoryChartList(context, this);
                            }
                            return null;
                        }
                        /////////////////////////////
                        ////// ResponseSurface //////
                        /////////////////////////////
                        else
                        {
                            ReadOnlyCollection<DataReference> convChartList;

                            // if the container has a convergence chart, make sure the chart is available
                            using (LockForReads(context))
                            {
                                // Existing convergence curves charts are collected under a read
                                // lock on this container before any are deleted or updated.
                                convChartList = context.Project.GetDataReferencesByType(ContainerReference, EntityType.ConvergenceCurvesChart);
                            }

                            var canPlotConvChart = CanPlotConvergenceChart(context); // ResponseSurface and Gaussian process only
                            if (!canPlotConvChart)
                            {
                                // When convergence curves cannot be plotted, every existing one is
                                // deleted and the method returns null.
                                DeleteChartCommand.InvokeAndWait(context, Model, convChartList);
                            }
                            else
                            {
                                enumFittingType newFittingType;

                                // the fitting type is meta model as a property we will not be finding it
                                // in the convergence chart because it has a fitting type as well with different value
                                using (context.ContainerReadLock(Model.Container))
                                {
                                    newFittingType = (enumFittingType) context.Project.GetProperty(Model, ModelDataObject.PropertyXmlTokens.FittingType);
                                    context.Project.TryBind<ResponseSurfaceModelDataObject>(Model);
                                }

                                // A chart whose fitting type differs from the model's is deleted,
                                // and a matching one is updated in place. For example, after the
                                // model's fitting type is switched, the old chart is removed and a
                                // new one is created below.
                                foreach (var convChartRef in convChartList)
                                {
                                    var convChart = context.Project.TryBind<ConvergenceCurvesChartDataObject>(convChartRef);   // filter because ConvCurvesChart can't be used for OP/GSDM
                                    if (convChart != null)
                                    {
                                        if (convChart.GetFittingType() != newFittingType) // if fittingtype has change delete existing conv curves chart as the chart type is different. Accuraccy score plot
                                        {
                                            DeleteChartCommand.InvokeAndWait(context, Model, new[] { convChartRef });
                                        }
                                        else
                                        {
                                            convChart.Update(context);
                                        }
                                    }
                                }
                                {
                                    // The list is read again after the deletions. If none is left,
                                    // a new convergence curves chart is created; otherwise the
                                    // first one in the list is returned.
                                    using (LockForReads(context))
                                    {
                                        convChartList = context.Project.GetDataReferencesByType(ContainerReference, EntityType.ConvergenceCurvesChart);
                                    }
                                    if (convChartList.Count == 0)
                                    {
                                        convCurvesChart = CreateChartCommand.InvokeAndWait(context, Model, null, enumChartType.ConvergenceCurves);
                                    }
                                    else
                                    {
                                        convCurvesChart = convChartList[0];
                                    }
                                }
                            }
                        }
                    }
                }
                finally
                {
                    if (progressHelper != null)
                    {
                        progressHelper.EndTask("EvaluationContainer.GenerateProgressMonitorResults");
                    }
                }
                return convCurvesChart;
            }

        }

        /// <summary>
        /// Call the right MetaModelManager methods to solve the MM
        /// in order to generate results 
        /// </summary>
        internal void GenerateResults(IFullContext context, ProgressHelper progressHelper)
        {
            // Throws when no model is set. The first call only creates the evaluations. Later
            // calls drop charts the model can no longer show and, if the model is filled or
            // partially solved, add missing response points, goodness-of-fit folders and default
            // charts. Every call ends with ForceUpdateAllResults, which gets whatever progress is
            // left after chart setup.
            using (new HierarchicalProfileEntry(context.ProfileId, "GenerateResults"))
            {
                if (Model == null)
                    throw new InvalidOperationException("Model");

                // Progress units used so far out of 100. It becomes 25 only when the solve branch
                // reports progress, so the sub-progress below gets 75 in that case and 100
                // otherwise.
                int usedCapacity = 0;

                if (progressHelper != null)
                {
                    progressHelper.BeginTask("EvaluationContainer.GenerateResults", Message.Format("Generating results..."), 100);
                }

                try
                {
                    if (!IsInitializedForEvaluation)
                    {
                        CreateEvaluations(context);
                        IsInitializedForEvaluation = true;
                    }
                    else
                    {
                        ////////////////////////////////
                        // Refresh metamodel features //
                        ////////////////////////////////
                        var chartListToBeDeleted = new List<DataReference>();
                        // Each chart is checked against the model by query, and the unsupported
                        // ones are gathered and deleted in one command.
                        foreach (var item in GetDataObjectsByType<BaseChartDataObject>())
                        {
                            if (!CanDisplayModelChartQuery.InvokeAndWait(context, Model,
                                                                         item.ChartType))
                            {
                                chartListToBeDeleted.Add(item.GetDataReference());
                            }
                        }

                        if (chartListToBeDeleted.Count > 0)
                        {
                            DeleteChartCommand.InvokeAndWait(context, Model, chartListToBeDeleted);
                        }

                        // Read under a read lock on the model's container. Only FILLED or
                        // PARTIALLYSOLVED lead into the creation steps below; other statuses go
                        // straight to the force update.
                        enumMMSolveStatus solveStatus;

                        using (context.ContainerReadLock(Model.Container))
                        {
                            solveStatus = (enumMMSolveStatus) context.Project.GetProperty(Model,
                                                                                      ModelDataObject.PropertyXmlTokens.SolveStatus);
                        }

                        // solve/resolve if needed
                        if (solveStatus == enumMMSolveStatus.FILLED || solveStatus == enumMMSolveStatus.PARTIALLYSOLVED)
                        {
                            enumMetaModelNature metaModelType;

                            using (context.ContainerReadLock(Model.Container))
                            {
                                metaModelType =
                                    (enumMetaModelNature) context.Project.GetProperty(Model,
                                                                                  ModelDataObject.PropertyXmlTokens.Nature);
                            }

                            DataReference resPoint = null;

                            var hasCharts = false;

                            // For this nature hasCharts stays false, so the default charts are
                            // built on every call. A response point is created only when none
                            // exists. Goodness-of-fit folders follow the parametric context: they
                            // are created when available and missing, and deleted when unavailable
                            // but present.
                            if (metaModelType == enumMetaModelNature.SpaceClaim)
                            {
                                bool hasResponsePoints;
                                ReadOnlyCollection<DataReference> resPoints;
                                using (LockForReads(context))
                                {
                                    hasResponsePoints = context.Project.GetDataReferencesByType(ContainerReference, EntityType.ResponsePoint).Count > 0;
                                    resPoints = context.Project.GetDataReferencesByType(ContainerReference,
                                                                                        EntityType.GoodnessOfFit);
                                }
                                var hasModelGoodnessOfFit = resPoints.Count > 0;

                                if (!hasResponsePoints)
                                {
                                    //By default the direct optimization creates one response point inside itself.
                                    resPoint = CreateResponsePointCommand.InvokeAndWait(context,
                                                                                        Model);
                                }

                                // If no parametric context source entity is found, the
                                // goodness-of-fit folders are left as they are.
                                var parametricContextRef = Addin.GetSourceEntity(context, Model.Container,
                                                                                 EntityType.
                                                                                     ParametricContext);
                                if (parametricContextRef != null)
                                {
                                    var parametricContext = context.Project.Bind<ParametricContextDataObject>(parametricContextRef);
                                    
                                    if (parametricContext.IsGoodnessOfFitAvailable)
                                    {
                                        if (!hasModelGoodnessOfFit)
                                        {
                                            //By default the direct optimization creates one goodness of fit folder inside itself.
                                            CreateGoodnessOfFitCommand.InvokeAndWait(context, Model);
                                        }
                                    }
                                    else
                                    {
                                        if (hasModelGoodnessOfFit)
                                            DeleteGoodnessOfFitCommand.InvokeAndWait(context, Model, resPoints);
                                    }
                                }
                            }
                            else
                            {
                                var modelEntity = context.Project.TryBind<ModelDataObject>(this.Model); // does the model support any charts (MM does, DirectOptim does not)
                                var supportedCharts = modelEntity.SupportedChartTypes;
                                // Each supported chart type is a Type whose static EntityType
                                // field gives the entity type string. One existing object of any
                                // of those types counts as having charts, so the default charts
                                // are not built again.
                                if (supportedCharts.Any(chartType => GetDataObjectsByType((string) chartType.GetField("EntityType").GetValue(null)).Count > 0))
                                {
                                    hasCharts = true;
                                }
                            }

                            // Only when a helper is given: progress moves to 25, and usedCapacity
                            // records it for the sub-progress below.
                            if (progressHelper != null)
                            {
                                progressHelper.UpdateTask("EvaluationContainer.GenerateResults", null, 25);
                                usedCapacity = 25;
                            }
                            if (!hasCharts)
                            {
                                // Built only when no charts exist. resPoint is the response point
                                // just created, or null when one already existed or the other
                                // nature branch ran.
                                var chartBuilder = new ChartBuilder(Model);
                                chartBuilder.CreateCharts(context, resPoint);
                            }

                            // For this nature an extra comparison chart is created. A command
                            // failure is only traced and does not stop the force update.
                            if (metaModelType == enumMetaModelNature.GPRTable)
                            {
                                //create an optimization 
                                try
                                {
                                    CreateChartCommand.InvokeAndWait(context, Model, null,
                                                                     enumChartType.OptimVariationCompared2);
                                }
                                catch (CommandFailedException commFail)
                                {
                                    TraceWriter.WriteLine("EvaluationContainer:GenerateResults {0}", commFail.ToString());
                                }
                            }
                        }
                    }

                    // no matter what, force update all results just to be safe
                    if (progressHelper != null)
                    {
                        // The sub-progress gets the remaining share, for example 100 - 25 = 75
                        // after the solve branch or 100 otherwise. It is closed even when the
                        // update throws.
                        progressHelper.OpenSubProgress("EvaluationContainer.GenerateResults.ForceUpdateAllResults", null, 100 - usedCapacity);
                    }
                    try
                    {
                        ForceUpdateAllResults(context, progressHelper);
                    }
                    finally
                    {
                        if (progressHelper != null)
                        {
                            progressHelper.CloseSubProgress();
                        }
                    }
                }
                finally
                {
                    if (progressHelper != null)
                    {
                        progressHelper.EndTask("EvaluationContainer.GenerateResults");
                    }
                }
            }
        }

        /// <summary>
        /// Forces the update of all results, using a write lock to grab the data objects.
        /// </summary>
        /// <param name="context"></param>
        internal void ForceUpdateAllResults(IFullContext context, ProgressHelper progressHelper, bool updateCharts = true)
        {
            // Collects the objects to refresh under one write lock, cleans all charts in one
            // command after the lock, and then sends each collected reference through
            // UpdateResults with a null property list. Progress counts one step per collected
            // reference.
            using (new HierarchicalProfileEntry(context.ProfileId, "ForceUpdateAllResults"))
            {
                var listToUpdate = new List<DataReference>();
                var listChartsToUpdate = new List<DataReference>();

                // The write lock covers only the scan and the property changes; the clean and
                // update commands run after it is released.
                using (LockForWrites(context))
                {
                    foreach (var item in GetAllDataObjects())
                    {
                        // Response points and parameter statistics are marked out of date and
                        // queued in container order.
                        if (item is ResponsePointDataObject || item is ParameterStatisticsDataObject)
                        {
                            (item).SetProperty("IsUpToDate", false);
                            listToUpdate.Add(item.GetDataReference());
                        }
                        else if (item is CustomCandidatePointDataObject)
                        {
                            var customCandidateDataObject = item as CustomCandidatePointDataObject;

                            // Custom candidate points are queued only in the response surface
                            // optimization context, and always at the front, so they are updated
                            // before the rest. Several such points end up in reverse order of
                            // discovery.
                            if (customCandidateDataObject.ResponseSurfaceOptimizationContext)
                            {
                                listToUpdate.Insert(0, item.GetDataReference());
                            }
                        }
                        else if (item is ParametricTableDataObject)
                        {
                            ((ParametricTableDataObject) item).Clear();
                            (item).SetProperty("IsUpToDate", false);
                            // The table was emptied and marked stale just above; it is now queued
                            // for a refresh.
                            listToUpdate.Add(item.GetDataReference());
                        }
                        else if (item is GoodnessOfFitDataObject)
                        {
                            listToUpdate.Add(item.GetDataReference());
                        }
                        else if (item is BaseChartDataObject)
                        {
                            // With updateCharts false, charts are neither cleaned nor updated.
                            // Otherwise each chart is cleaned, and every chart except the
                            // predicted-vs-observed scatter chart is also updated; that one is
                            // only cleaned.
                            if (updateCharts)
                            {
                                var baseChart = item.GetDataReference();
                                listChartsToUpdate.Add(baseChart);
                                if (baseChart.Type != "PredictedvsObservedScatterChart")
                                {
                                    listToUpdate.Add(baseChart);
                                }
                            }
                        }
                    }
                }

                // clean all charts at once, no need to clean parametric table, goodness of fit and response point
                if (listChartsToUpdate.Count > 0)
                {
                    // All charts are cleaned in one command, before any update runs.
                    CleanChartsCommand.InvokeAndWait(context, Model, listChartsToUpdate);
                }

                if (listToUpdate.Count > 0)
                {
                    if (progressHelper != null)
                    {
                        progressHelper.BeginTask("EvaluationContainer.ForceUpdateAllResults", Message.Format("Generating results..."), listToUpdate.Count);
                    }

                    // The counter starts at 1, so the task reaches listToUpdate.Count on the last
                    // item; for example, three items report 1, 2 and 3.
                    var i = 1;
                    foreach (var obj in listToUpdate)
                    {
                        if (progressHelper != null)
                            progressHelper.UpdateTask("EvaluationContainer.ForceUpdateAllResults", null, i++);
                        // UpdateResults turns the null into an empty property list before handing
                        // it to the updater.
                        UpdateResults(context, obj, null /*force update*/);
                    }

                    if (progressHelper != null)
                    {
                        progressHelper.EndTask("EvaluationContainer.ForceUpdateAllResults");
                    }
                }
            }
        }

        /// <summary>
        /// Returns the field itself rather than a copy, and it is null after ShutdownContainer.
        /// </summary>
        public List<DataReference> ChartFeatures
        {
            get { return _chartFeatures; }
        }

		/// <summary>
		/// <see cref="IEvaluationUpdater"/>
		/// </summary>
		/// <param name="context"></param>
		/// <param name="parameterID"></param>
		/// <returns></returns>
        public DataReference GetParameterDataReference(IQueryContext context, string parameterID)
        {
            // Initializes the lookup on first use with the model's container and true as its last
            // argument, so Model must be set whenever the helper is not yet initialized.
            using (new HierarchicalProfileEntry(context.ProfileId, "GetParameterDataReference"))
            {
                if (!_paramFromID.IsInitialized)
                {
                    _paramFromID.Initialize(context, Model.Container, true);
                }
                return _paramFromID.GetDataReference(parameterID);
            }
        }

		/// <summary>
		/// uses parameter id helper to get Data Object from parameter ID
		/// <see cref="IEvaluationUpdater"/>
		/// </summary>
		/// <param name="context"></param>
		/// <param name="parameterID"></param>
		/// <returns></returns>
		public DXParameterDataObject GetParameterDataObject(IQueryContext context, string parameterID)
		{
			using (new HierarchicalProfileEntry(context.ProfileId, "GetParameterDataObject"))
			{
				if (!_paramFromID.IsInitialized)
				{
					_paramFromID.Initialize(context, Model.Container, true);
				}
				return _paramFromID.GetDataObject(context, parameterID);
			}
		}

        /// <summary>
        /// uses parameter id helper to get Data Object from parameter ID WITHOUT LOCKING THE CONTAINER FOR reads
        /// 
        /// also does not init paramFromID field so you must init it externally
        /// </summary>
        /// <param name="context"></param>
        /// <param name="parameterID"></param>
        /// <returns></returns>
        public DXParameterDataObject GetParameterDataObjectNoLock(IQueryContext context, string parameterID)
        {
            // Unlike the two lookups above, a first use here initializes the helper with false as
            // its last argument. Once any of the three has initialized it, the helper is reused as
            // it is, whatever argument was used then.
            using (new HierarchicalProfileEntry(context.ProfileId, "GetParameterDataObject"))
            {
                if (!_paramFromID.IsInitialized)
                {
                    _paramFromID.Initialize(context, Model.Container, false);
                }
                return _paramFromID.GetDataObject(context, parameterID);
            }
        }

        /// <summary>
        /// Reset function just remove all the chart associated, 
        /// meta model ruuning objcets, and model in meta model container
        /// <see cref="IEvaluationUpdater"/>
        /// </summary>
        public void Reset(IFullContext context)
        {
            // With a model set, each kind of result entity is collected under one read lock and
            // deleted through its own command. Afterwards any remaining data objects are deleted,
            // the chart features cleared, the flag reset and the parameter lookup replaced.
            // Without a model only these last steps run.
            using (new HierarchicalProfileEntry(context.ProfileId, "Reset"))
            {
                if (Model != null)
                {
                    ReadOnlyCollection<DataReference> responsePoints;
                    ReadOnlyCollection<DataReference> parametricTables;
                    ReadOnlyCollection<DataReference> parameterStatistics;
                    ReadOnlyCollection<DataReference> modelGoodnessFitFeatures;

                    ReadOnlyCollection<DataReference> candidatePoints;
                    ReadOnlyCollection<DataReference> customCandidatePoints;

                    using (LockForReads(context))
                    {
                        responsePoints = context.Project.GetDataReferencesByType(ContainerReference,
                                                                                 EntityType.ResponsePoint);
                        parametricTables = context.Project.GetDataReferencesByType(ContainerReference,
                                                                                   EntityType.ParametricTable);
                        parameterStatistics =
                            context.Project.GetDataReferencesByType(ContainerReference,
                                                                    EntityType.ParameterStatistics);
                        modelGoodnessFitFeatures =
                            context.Project.GetDataReferencesByType(ContainerReference,
                                                                    EntityType.GoodnessOfFit);
                        candidatePoints =
                            context.Project.GetDataReferencesByType(ContainerReference,
                                                                    EntityType.CandidatePoint);
                        customCandidatePoints =
                            context.Project.GetDataReferencesByType(ContainerReference,
                                                                    EntityType.CustomCandidatePoint);
                    }

                    if(responsePoints.Count > 0)
                    {
                        DeleteResponsePointCommand.InvokeAndWait(context, Model, responsePoints);
                    }

                    if (parametricTables.Count > 0)
                    {
                        DeleteParametricTableCommand.InvokeAndWait(context, Model, parametricTables);
                    }

                    if (parameterStatistics.Count > 0)
                    {
                        DeleteParameterStatisticsCommand.InvokeAndWait(context, Model, parameterStatistics);
                    }

                    if (modelGoodnessFitFeatures.Count > 0)
                    {
                        DeleteGoodnessOfFitCommand.InvokeAndWait(context, Model, modelGoodnessFitFeatures);
                    }

                    // Chart features are deleted even when the list is empty, unlike the other
                    // kinds, which are only deleted when present. A copy is handed on, as the
                    // command takes each chart out of ChartFeatures.
                    DeleteChartCommand.InvokeAndWait(context, Model, ChartFeatures.ToList());

                    if (candidatePoints.Count > 0)
                    {
                        DeleteCandidatePointsCommand.InvokeAndWait(context, Model, candidatePoints);
                    }

                    if (customCandidatePoints.Count > 0)
                    {
                        DeleteCustomCandidatePointsCommand.InvokeAndWait(context, Model, customCandidatePoints);
                    }
                }

                // Removes whatever the commands above left behind, and everything when no model is
                // set; DeleteDataObjects does nothing for an empty collection.
                DeleteDataObjects(context, GetAllDataObjects());
                _chartFeatures.Clear();
                IsInitializedForEvaluation = false;


                // A fresh helper makes the next parameter lookup initialize against the model's
                // container again.
                _paramFromID = new ParameterEntityFromIDHelper();
            }
        }

        /// <summary>
        /// Update results helpers functions
        /// <see cref="IEvaluationUpdater"/>
        /// </summary>
        public void UpdateResults(IFullContext context, DataReference entity, List<string> propsModified)
        {
			using (new HierarchicalProfileEntry(context.ProfileId, "UpdateResults"))
			{
                // Without a model the call is silently ignored.
                if (Model == null)
                    return;

                // A null property list becomes an empty one; ForceUpdateAllResults passes null
                // here for a force update.
                _updater.Update(context, Model, entity, propsModified ?? new List<string>());
			}
        }

        /// <summary>
        /// Takes references to all objects of the given type under a read lock, then updates each
        /// one through the add-in outside the lock, with a null property list and the force flag.
        /// Does nothing without a model.
        /// </summary>
        public void UpdateResultsByType(IFullContext context, string type, Boolean force)
        {
            using (new HierarchicalProfileEntry(context.ProfileId, "UpdateResultsByType"))
            {
                if (Model == null)
                    return;

                var entityList = new List<DataReference>();

                using (LockForReads(context))
                {
                    entityList.AddRange(GetDataObjectsByType(type).Select(obj => obj.GetDataReference()));
                }
                foreach (var entity in entityList)
                {
                    Addin.UpdateResults(context, entity, null /*all modified*/, force);
                }
            }
        }

        /// <summary>
        /// Deletes DataReferences, write locking this container.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="objs"></param>
        internal void DeleteDataObjects(IFullContext context, ICollection<DataObject> objs)
        {
            // Takes a write lock on this container only when there is something to delete.
            using (new HierarchicalProfileEntry(context.ProfileId, "DeleteDataObjects"))
            {
                if (objs.Count > 0)
                {
                    using (context.ContainerWriteLock(ContainerReference))
                    {
                        this.DeleteAndDisposeDataObjects(objs);
                    }
                }
            }
        }

        /// <summary>
        /// Copies result entities from the source container's model into this one. For a response
        /// surface model it duplicates response points, goodness-of-fit folders when the parametric
        /// context allows, and convergence curves charts, keeping each display name. For other
        /// models it duplicates the source's chart features except history and convergence criteria
        /// charts, tracing any failure and continuing with the next chart.
        /// </summary>
        internal void DuplicateObjectsFromContainer(IFullContext context, DataContainerReference src)
        {
            var mm = Addin.GetMetaModelFromContainer(context, src);

            if (mm.Type == EntityType.ResponseSurfaceModel)
            {
                // Create Response Points
                var responsePointNames = new Dictionary<DataReference, string>();
                var goodnessOfFitNames = new Dictionary<DataReference, string>();
                var convergencePlotNames = new Dictionary<DataReference, string>();

                // The parametric context comes from this container's model, and it and
                // CanPlotConvergenceChart decide based on this container, not the source.
                var parametricContextRef = Addin.GetSourceEntity(context, Model.Container,
                                                                                 EntityType.
                                                                                     ParametricContext);
                // Names are collected under a read lock on the source, and the duplicate commands
                // run after the lock is released.
                using (context.ContainerReadLock(src))
                {
                    foreach (
                        var resp in context.Project.GetDataReferencesByType(src, EntityType.ResponsePoint))
                    {
                        responsePointNames.Add(resp,
                                               (string)
                                               context.Project.GetProperty(resp, BaseDataObject.PropertyNames.DisplayText));
                    }
                    var parametricContext = context.Project.Bind<ParametricContextDataObject>(parametricContextRef);
                    if (parametricContext.IsGoodnessOfFitAvailable)
                    {
                        foreach (
                            var foF in context.Project.GetDataReferencesByType(src, EntityType.GoodnessOfFit))
                        {
                            goodnessOfFitNames.Add(foF,
                                                   (string)
                                                   context.Project.GetProperty(foF, BaseDataObject.PropertyNames.DisplayText));
                        }
                    }
                    if (CanPlotConvergenceChart(context))
                    {
                        foreach (
                                var convPlot in context.Project.GetDataReferencesByType(src, EntityType.ConvergenceCurvesChart))
                        {
                            convergencePlotNames.Add(convPlot,
                                                    (string)
                                                    context.Project.GetProperty(convPlot, BaseDataObject.PropertyNames.DisplayText));
                        }
                    }
                    
                }
                foreach (var rp in responsePointNames)
                {
                    DuplicateResponsePointCommand.InvokeAndWait(context, mm, rp.Key, Model, true, rp.Value);
                }
                foreach (var gf in goodnessOfFitNames)
                {
                   DuplicateGoodnessOfFitCommand.InvokeAndWait(context, mm, gf.Key, Model, gf.Value);
                }
                foreach (var cv in convergencePlotNames)
                {
                     DuplicateChartCommand.InvokeAndWait(context, mm, cv.Key, Model, null, cv.Value);
                }
            }
            else
            {
                EvaluationContainer mmContainer;
                List<DataReference> chartFeatures;
                using (context.ContainerReadLock(src))
                {
                    // The source container object is fetched by key and cast. The chart list is
                    // its own ChartFeatures list, and it is iterated outside the lock afterwards.
                    mmContainer = (EvaluationContainer)context.Project.GetContainerObject(src, "DesignXplorer_MagicKey");
                    chartFeatures = mmContainer.ChartFeatures;
                }
                foreach (var chart in chartFeatures)
                {
                    if (chart.Type != EntityType.HistoryChart && chart.Type != EntityType.ConvergenceCriteriaChart)
                    {
                        var dispName = (string)GetEntityPropertyQuery.InvokeAndWait(context, chart, BaseDataObject.PropertyNames.DisplayText);
                        // Create Chart Features
                        try
                        {
                            DuplicateChartCommand.InvokeAndWait(context, mm, chart, Model, null, dispName);
                        } catch(Exception ex)
                        {
                            TraceWriter.WriteLine(ex.ToString());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Calls PostLoad on each data object of type T in this container, in container order.
        /// </summary>
        internal void PostLoadByType<T>(IFullContext context) where T : DataObject, IPostLoadableEntity
        {
            foreach (var obj in GetDataObjectsByType<T>().Select(obj => (IPostLoadableEntity) obj))
            {
                obj.PostLoad(context);
            }
        }

        /// <summary>
        /// Occurs when candidate variations are calculated.
        /// </summary>
        public event EventHandler CandidateVariationsCalculated;

        /// <summary>
        /// Sets the variation reference point.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="referencePoint"></param>
        internal void SetVariationReferencePoint(IFullContext context, PointDataObject referencePointObject, OutputSource referenceSource)
        {
            // Under a write lock: if the point accepts being the reference for the given source,
            // it is stored and every point's variations are recomputed against it; otherwise the
            // reference is cleared. The event is raised after the lock is released in either case.
            using (LockForWrites(context))
            {
                if (referencePointObject.SetAsVariationReference(referenceSource))
                {
                    VariationReferencePoint = new Pair<DataReference, OutputSource>(referencePointObject.GetDataReference(), referenceSource);

                    var points = GetDataObjectsByType<PointDataObject>();

                    foreach (var point in points)
                    {
                        point.CalculateVariations(context, referencePointObject, referenceSource);
                    }
                }
                else
                {
                    // this not a Candidate point, or all point belong to the same source, do not show variations.
                    VariationReferencePoint = null;
                }
            }

            if (CandidateVariationsCalculated != null)
            {
                CandidateVariationsCalculated(this, null);
            }
        }

        /// <summary>
        /// Sets the default variation reference point.
        /// </summary>
        /// <param name="context"></param>
        internal void SetOrRefreshDefaultVariationReferencePoint(IFullContext context)
        {
            // With no reference set, picks a default: the starting candidate point, else the
            // custom candidate point with the lowest numeric name qualifier, else the first
            // candidate point. A qualifier that does not parse counts as 0, so "2", "x", "1" order
            // as x, 1, 2. An existing reference is applied again if its entity is still alive;
            // otherwise nothing happens.
            if (VariationReferencePoint == null)
            {
                PointDataObject point;

                using (LockForReads())
                {
                    point = GetDataObjectsByType<CandidatePointDataObject>().FirstOrDefault(candidate => candidate.IsStartingPoint);
                    if (point == null)
                    {
                        point = GetDataObjectsByType<CustomCandidatePointDataObject>().OrderBy(dataobj =>
                        {
                            int rank;
                            int.TryParse(dataobj.GetDataIdentifier().NameQualifier, out rank);
                            return rank;
                        }).FirstOrDefault();
                    }
                    if (point == null)
                    {
                        point = GetDataObjectsByType<CandidatePointDataObject>().FirstOrDefault();
                    }

                }

                if (point != null)
                {
                    // The source follows the chosen point: the response surface optimization
                    // context gives OptPrediction, anything else gives DirectOptimization.
                    var sourceType = point.ResponseSurfaceOptimizationContext
                                         ? OutputSource.OptPrediction
                                         : OutputSource.DirectOptimization;
                    SetVariationReferencePoint(context, point, sourceType);
                }
            }
            else if (VariationReferencePoint.First.IsAlive)
            {
                // Binding the point again and calling SetVariationReferencePoint recomputes all
                // variations, and clears the reference if the point no longer qualifies.
                var point = Bind<PointDataObject>(new TypeNamePair(VariationReferencePoint.First.Type, VariationReferencePoint.First.Name));
                SetVariationReferencePoint(context, point, VariationReferencePoint.Second);
            }
        }

        /// <summary>
        /// Recalculates the variations.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="point"></param>
        internal void RecalculateVariations(IFullContext context, PointDataObject changedPoint)
        {
            // Without a reference nothing is recomputed and no event is raised.
            if (VariationReferencePoint != null)
            {
                using (LockForWrites(context))
                {
                    var point = Bind<PointDataObject>(new TypeNamePair(VariationReferencePoint.First.Type, VariationReferencePoint.First.Name));
                    // A null changed point, or a change to the reference point itself, makes every
                    // point's variations be recomputed; otherwise only the changed point is
                    // recomputed.
                    if (changedPoint == null || VariationReferencePoint.First == changedPoint.GetDataReference())
                    {
                        var points = GetDataObjectsByType<PointDataObject>();
                        foreach (var pointXX in points)
                        {
                            pointXX.CalculateVariations(context, point, VariationReferencePoint.Second);
                        }
                    }
                    else
                    {
                        changedPoint.CalculateVariations(context, point, VariationReferencePoint.Second);
                    }
                }

                if (CandidateVariationsCalculated != null)
                {
                    CandidateVariationsCalculated(this, null);
                }
            }
        }

        /// <summary>
        /// Clears the variation reference point.
        /// </summary>
        internal void ClearVariationReferencePoint()
        {
            // Only clears the reference; the variations already stored on points are left as they
            // are and no event is raised.
            VariationReferencePoint = null;
        }

        /// <summary>
        /// Gets the variation reference point.
        /// </summary>
        /// <value>
        /// The variation reference point.
        /// </value>
        public Pair<DataReference, OutputSource> VariationReferencePoint { get; private set; }

        /// <summary>
        /// Records the entity failing to load.
        /// </summary>
        /// <param name="entity"></param>
        public void RecordEntityFailingToLoad(DataReference entity)
        {
            // Called while Load runs; the list exists only from the first Load onward and is
            // traced at the end of that Load.
            _entitiesFailingToLoad.Add(entity);
        }

        /// <summary>
        /// create method evaluations
        /// </summary>
        /// <param name="context"></param>
        private void CreateEvaluations(IProtectedContext context)
        {
            // The main evaluation is created first, then the chart evaluation; callers set
            // IsInitializedForEvaluation only after both commands return.
            CreateEvaluationCommand.InvokeAndWait(context, Model, EntityNames.MainEvaluation);
            CreateEvaluationCommand.InvokeAndWait(context, Model, EntityNames.ChartEvaluation);
        }
    }
}
