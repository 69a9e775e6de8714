using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.MetaModelManager;
using Melmedex.DesignXplorer.SessionManager;
using Melmedex.ProjectSchematic;
using Melmedex.Utilities;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Melmedex.DesignXplorer.Commands
{
    ///<summary>
    /// Sends a notification of change to the schematic based on source container changes
    ///</summary>
    [Command("CellSourcesChanged", Namespace = "Parameters", Exposure = ExposureLevel.Admin)]
    public class CellSourcesChangedCommand : ICommand
    {
        ///<summary>
        /// A data container reference.
        /// isOptional : True .
        ///</summary>
        [Parameter(IsOptional = true)]
        public DataContainerReference Container;
        ///<summary>
        /// A source container dictionary.
        /// isOptional : True .
        ///</summary>
        [Parameter(IsOptional = true)]
        public SourceContainerDictionary SourceContainers;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        #region implementation of Melmedex.Core.Commands.ICommand
        /// <summary>
        /// Execution of the command
        /// </summary>
        /// <param name="context">The context how to run this command in</param>
        public void Execute(IFullContext context)
        {
            TraceWriter.WriteLine("***** CellSourcesChangedCommand " + Container);
            ModelContainer cellDataContainer = context.Project.GetContainerObject(Container, "DesignXplorer_MagicKey") as ModelContainer;
            if (cellDataContainer == null || cellDataContainer.FailedToLoad)
            {
                return;
            }

            EvaluationContainer evaluationContainer = Addin.GetEvaluationContainerObject(context, Container.Name);
            evaluationContainer.Reset(context);

            using (context.ContainerWriteLock(Container))
            {
                DataReference metaModelReference = Addin.GetMetaModelFromContainerNoLock(context, Container);
                if (metaModelReference != null)
                {
                    // Proceed with model cleanup.
                    ModelDataObject metaModelDataObject = context.Project.Bind<ModelDataObject>(metaModelReference);
                    metaModelDataObject.Disconnect();
                    metaModelDataObject.RemoveFromParametricContext();
                }

                cellDataContainer.DeleteAndDisposeAllDataObjects();

            }

            string id;
            ParametricContextDataObject pc;
            if (SourceContainers.ContainsKey(ParametricContextDataObject.DataType)
                && (SourceContainers.Count == 2 || (SourceContainers.Count == 3 && SourceContainers.ContainsKey("SelectableFieldContext"))))
            {
                DataContainerReference parametricContextContainerReference = SourceContainers[ParametricContextDataObject.DataType][0];

                ModelContainer sourceContainerObject = context.Project.GetContainerObject(parametricContextContainerReference, "DesignXplorer_MagicKey") as ModelContainer;
                if (sourceContainerObject == null || sourceContainerObject.FailedToLoad)
                {
                    return;
                }

                ReadOnlyCollection<DataObject> dataObjects;
                using (context.ContainerReadLock(parametricContextContainerReference))
                {
                    DataReference parametricContextReference = context.Project.GetDataReferencesByType(parametricContextContainerReference, ParametricContextDataObject.DataType).First();
                    id = (string)context.Project.GetProperty(parametricContextReference, "ID");
                    dataObjects = sourceContainerObject.GetAllDataObjects();
                    pc = context.Project.Bind<ParametricContextDataObject>(parametricContextReference);
                }

                using (context.ContainerWriteLock(Container))
                {
                    DuplicateParametersNoLock(context, dataObjects, cellDataContainer);

                    if (cellDataContainer.GetTypeString() == "Melmedex.DesignXplorer.Commands.Addin:ResponseSurface")
                    {
                        new MinMaxSearchDataObject(MinMaxSearchDataObject.DataType, cellDataContainer);
                    }
                }

                // connect the discrete levels
                cellDataContainer.StartDiscreteLevelSynchronizer(parametricContextContainerReference);

                //get the selected meta model
                KeyValuePair<string, List<DataContainerReference>> dictionaryItem = SourceContainers.FirstOrDefault(x => x.Key != ParametricContextDataObject.DataType && x.Key != "SelectableFieldContext");
                if (dictionaryItem.Key != null)
                {
                    string binSourcesType = dictionaryItem.Key;
                    DataContainerReference binSourcesContainer = dictionaryItem.Value[0];
                    using (context.ContainerReadLock(binSourcesContainer))
                    {
                        var dataReference = context.Project.GetDataReferencesByType(binSourcesContainer, binSourcesType).First();
                        var metaModel = context.Project.Bind<IDXMetaModel>(dataReference);
                        pc.AdaptedObject.ActiveMetaModel = metaModel;
                    }
                }
            }
            else if (SourceContainers.Count == 0)
            {

                if (cellDataContainer.ModelToDuplicate != null)
                {
                    pc = Addin.DuplicateCommonObjectsFromContainer(context, cellDataContainer,
                        cellDataContainer.ModelToDuplicate.Container, true, false, out id);
                }
                else
                {
                    pc = Addin.AddCommonObjectsToSystemFirstContainer(context, cellDataContainer,
                        true, false, out id);
                }


            }
            else if (SourceContainers.ContainsKey(ResponseSurfaceDataTransferDataObject.DataType))
            {

                DataContainerReference dataTransferReference = SourceContainers[ResponseSurfaceDataTransferDataObject.DataType][0];
                DataObjectContainer selectedResponseSurfaceContainer = context.Project.GetContainerObject(dataTransferReference, "DesignXplorer_MagicKey") as DataObjectContainer;

                DataReference dataTransferDS;
                DataReference metaModelReference;
                DataReference srcReferenceToParameteter;
                IDXMetaModel dxRSimpleStandardAsIDXMetamodel;
                ReadOnlyCollection<DataObject> dataObjects;
                using (context.ContainerReadLock(dataTransferReference))
                {
                    dataTransferDS = context.Project.GetDataReferencesByType(dataTransferReference,
                        ResponseSurfaceDataTransferDataObject.DataType).First();

                    metaModelReference = (DataReference)context.Project.GetProperty(
                        dataTransferDS, "ResponseSurface");

                    dxRSimpleStandardAsIDXMetamodel = context.Project.Bind<IDXMetaModel>(metaModelReference);

                    srcReferenceToParameteter = (DataReference)context.Project.GetProperty(dataTransferDS, "ParametricContext");

                    dataObjects = selectedResponseSurfaceContainer.GetAllDataObjects();
                }

                using (context.ContainerReadLock(srcReferenceToParameteter.Container))
                {
                    id = (string)context.Project.GetProperty(srcReferenceToParameteter, "ID");
                    // now bind to the parametric context DataReference object
                    pc = context.Project.Bind<ParametricContextDataObject>(srcReferenceToParameteter);
                }

                using (context.ContainerWriteLock(Container))
                {
                    DuplicateParametersNoLock(context, dataObjects, cellDataContainer);
                }

                cellDataContainer.StartDiscreteLevelSynchronizer(dataTransferReference);

                pc.AdaptedObject.ActiveMetaModel = dxRSimpleStandardAsIDXMetamodel;
            }
            else
            {
                return;
            }

	        List<DataContainerReference> selectableFieldsReferences;
	        if(SourceContainers.TryGetValue("SelectableFieldContext", out selectableFieldsReferences))
            {
                var selectableFieldsReference = selectableFieldsReferences[0];
                var selectablefields = context.Project.GetContainerObject(selectableFieldsReference, "DesignXplorer_MagicKey") as ModelContainer;
                SelectableFieldManager.DuplicateSelectableFields(context, selectablefields, cellDataContainer);
            }

            string containerType = context.Project.GetContainerType(Container);
            string cellDataIndex = Container.Name;
            ModelDataObject modelDataObject = null;
            if (containerType == "Melmedex.DesignXplorer.Commands.Addin:ResponseSurface")
            {
                IDXMetaModel innerMetaModel = Addin.CreateNewMetaModel(enumMetaModelNature.NatureRSM,
                    id);

                ResponseSurfaceModelDataObject responseSurface;
                using (context.ContainerWriteLock(Container))
                {
                    responseSurface = new ResponseSurfaceModelDataObject(innerMetaModel, cellDataContainer, cellDataIndex, id);

                    ResponseSurfaceDataTransferDataObject dataTransfer = new ResponseSurfaceDataTransferDataObject(ResponseSurfaceDataTransferDataObject.DataType, cellDataContainer);
                    dataTransfer.ResponseSurface = responseSurface.GetDataReference();
                    dataTransfer.ParametricContext = pc.GetDataReference();
                }

                if (cellDataContainer.ModelToDuplicate != null)
                {
                    responseSurface.DuplicateSettingRS(context, cellDataContainer.ModelToDuplicate.Container);
                }

                modelDataObject = responseSurface;
            }
            else if (containerType == "Melmedex.DesignXplorer.Commands.Addin:Optimization")
            {
                IDXMetaModel optimizationMetaModel = Addin.CreateNewMetaModel(enumMetaModelNature.NatureOptim,
                    id);

                OptimizationModelDataObject optimization;
                using (context.ContainerWriteLock(Container))
                {
                    optimization = new OptimizationModelDataObject(optimizationMetaModel, cellDataContainer, cellDataIndex, id);
                }

                optimization.SetOptimizationCriteriaList(context);
                optimization.SetMethod(context, cellDataContainer.ModelToDuplicate);

                if (cellDataContainer.ModelToDuplicate != null)
                {
                    optimization.DuplicateGoalList(context, cellDataContainer.ModelToDuplicate.Container);
                    optimization.DuplicateParameterRelationships(context, cellDataContainer.ModelToDuplicate);
                    optimization.DuplicateCustomDefinitions(context, cellDataContainer.ModelToDuplicate.Container);
                }

                modelDataObject = optimization;
            }
            else if (containerType == "Melmedex.DesignXplorer.Commands.Addin:Correlation")
            {
                IDXMetaModel correlationMetaModel = Addin.CreateNewMetaModel(enumMetaModelNature.NatureCorrelation,
                    id);

                CorrelationModelDataObject correlation;
                using (context.ContainerWriteLock(Container))
                {
                    correlation = new CorrelationModelDataObject(correlationMetaModel, cellDataContainer, cellDataIndex, id);
                }

                if (cellDataContainer.ModelToDuplicate != null)
                {
                    correlation.DuplicateOutputSettings(context, cellDataContainer.ModelToDuplicate.Container);
                }

                modelDataObject = correlation;
            }
            else if (containerType == "Melmedex.DesignXplorer.Commands.Addin:SixSigma")
            {
                IDXMetaModel sixsigmaMetaModel = Addin.CreateNewMetaModel(enumMetaModelNature.NatureSixSigma,
                    id);

                SixSigmaModelDataObject sixsigma;
                using (context.ContainerWriteLock(Container))
                {
                    sixsigma = new SixSigmaModelDataObject(sixsigmaMetaModel, cellDataContainer, cellDataIndex, id);
                }

                modelDataObject = sixsigma;
            }
            else if(containerType == "Melmedex.DesignXplorer.Commands.Addin:RomBuilder")
            {
                IDXContext postDxContext = Addin.GetDxContext(id);
                IDXMetaModel dxRomMetaModel = new DXRomBuilderMetaModel(postDxContext);
                using (context.ContainerWriteLock(Container))
                {
                    modelDataObject = new RomBuilderModelDataObject(dxRomMetaModel, cellDataContainer,
                        cellDataIndex, id);
                }
            }

            if (modelDataObject != null)
            {
                if (cellDataContainer.ModelToDuplicate != null)
                {
                    Melmedex.Utilities.Collections.ReadOnlyDictionary<string, object> rodPropertyCollection;
                    using (context.ContainerReadLock(cellDataContainer.ModelToDuplicate.Container))
                    {
                        rodPropertyCollection = context.Project.GetProperties(cellDataContainer.ModelToDuplicate);
                    }

                    modelDataObject.SetWritableProperties(context, rodPropertyCollection);

                    DataReference metaModelReference = Addin.GetMetaModelFromContainer(context, cellDataContainer.ModelToDuplicate.Container);
                    ModelDataObject originatingMMDO = context.Project.Bind<ModelDataObject>(metaModelReference);
                    if (originatingMMDO.State.IsTrue(ModelStateDetails.IsNotSynchronizedWithParameterSet))
                    {
                        modelDataObject.State.Set(ModelStateDetails.IsNotSynchronizedWithParameterSet);
                    }
                }

                DataReference metaModelDataReference = modelDataObject.GetDataReference();
                PersistentDataId persistentId = context.Project.GetPersistentId(metaModelDataReference);

                pc.AddModel(modelDataObject, persistentId);

                modelDataObject.RetrieveParent(context);

                // set connection info at Evaluation container
                evaluationContainer.Setup(context, metaModelDataReference);

                if (cellDataContainer.ModelToDuplicate != null)
                {
                    DataContainerReference evaluationContainerReference = Addin.GetEvaluationContainerReference(context,
                        cellDataContainer.ModelToDuplicate.Container.Name);

                    evaluationContainer.DuplicateObjectsFromContainer(context, evaluationContainerReference);
                    cellDataContainer.ModelToDuplicate = null;
                }

                DesignPointsDataTransferDataObject.CreateIfApplicable(context, modelDataObject, cellDataContainer);

                modelDataObject.RefreshState_OnInsert();
                modelDataObject.UpdateOutputBoundsFromMinMax(context);

                if (SourceContainers.Count == 0 && containerType == "Melmedex.DesignXplorer.Commands.Addin:Correlation")
                {
                    // create the discrete levels of the correlation system
                    BaseCreateCellCommand.CreateDiscreteLevels(context, cellDataContainer);
                }
            }

            cellDataContainer.GetInputFilteredSystems(context);
            cellDataContainer.GetOutputFilteredSystems(context);

            Melmedex.ParameterManager.Data.DesignPointReportSettingEntity dprse;
            using (context.ContainerWriteLockRecursive(cellDataContainer.ContainerReference))
            {
                dprse = new Melmedex.ParameterManager.Data.DesignPointReportSettingEntity("DesignPointReportSetting", cellDataContainer);
                var designPointImagePaths = ProjectReporting.Commands.GetAllDesignPointReportImagePathsCommand.InvokeAndWait(context);
                dprse.ReplaceReportImagePaths(designPointImagePaths);
            }
        }
        #endregion

        /// <summary>
        /// Duplicates the input and output parameters into the target container. Assumes a lock on the source.
        /// </summary>
        private static void DuplicateParametersNoLock(IFullContext context, IEnumerable<DataObject> dataobjs, ModelContainer targetContainer)
        {

            foreach (DataObject dataObject in dataobjs)
            {
                string type = dataObject.GetDataIdentifier().Type;

                if (type == InputParameterDataObject.EntityType)
                {
                    var srcInput = dataObject as InputParameterDataObject;
                    var newInput = new InputParameterDataObject(srcInput, targetContainer);

                    // duplicate discrete levels
                    if (srcInput.Nature == InputParameterDataObject.enumParameterNature.eNatureDiscrete)
                    {
                        foreach (DataReference dr in srcInput.DiscreteLevels)
                        {
                            var srcLevel = context.Project.TryBind<DiscreteLevelDataObject>(dr);
                            if (srcLevel != null)
                            {
                                var newLevel = new DiscreteLevelDataObject(srcLevel, targetContainer,
                                    newInput.GetDataReference(), srcInput.ID);
                                newInput.InsertDiscreteLevel(context, srcLevel.Index, newLevel);
                            }
                        }
                    }
                }
                else if (type == OutputParameterDataObject.EntityType)
                {
                    var newOutput = new OutputParameterDataObject(dataObject as OutputParameterDataObject, targetContainer);
                }
            }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container, SourceContainerDictionary SourceContainers)
        {
            return context.InvokeAsync(Create(Container, SourceContainers));
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, SourceContainerDictionary SourceContainers)
        {
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, Create(Container, SourceContainers)).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container, SourceContainerDictionary SourceContainers)
        {
            return context.InvokeAsync(progressMonitor, Create(Container, SourceContainers));
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container, SourceContainerDictionary SourceContainers)
        {
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, Create(Container, SourceContainers)).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, SourceContainerDictionary SourceContainers)
        {
            return context.InvokeAsync(invokeConfiguration, Create(Container, SourceContainers));
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, SourceContainerDictionary SourceContainers)
        {
            CellSourcesChangedCommand command = Create(Container, SourceContainers);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataContainerReference Container, SourceContainerDictionary SourceContainers)
        {
            return CurrentContext.AsCommandContext.InvokeAsync(Create(Container, SourceContainers));
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataContainerReference Container, SourceContainerDictionary SourceContainers)
        {
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, Create(Container, SourceContainers)).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container, SourceContainerDictionary SourceContainers)
        {
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, Create(Container, SourceContainers));
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container, SourceContainerDictionary SourceContainers)
        {
            CellSourcesChangedCommand command = Create(Container, SourceContainers);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CellSourcesChangedCommand Create()
        {
            return new CellSourcesChangedCommand();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CellSourcesChangedCommand Create(DataContainerReference Container, SourceContainerDictionary SourceContainers)
        {
            return new CellSourcesChangedCommand().SetContainer(Container).SetSourceContainers(SourceContainers);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CellSourcesChangedCommand SetContainer(DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CellSourcesChangedCommand SetSourceContainers(SourceContainerDictionary new_SourceContainers)
        {
            SourceContainers = new_SourceContainers;
            _arguments_.Add("SourceContainers");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            get { return _argumentsList_; }
            set { _argumentsList_ = new List<string>(value); }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            return null;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_
        {
            get
            {
                if (_argumentsList_ == null)
                {
                    _argumentsList_ = new List<string>();
                }
                return _argumentsList_;
            }
        }
    }
}
