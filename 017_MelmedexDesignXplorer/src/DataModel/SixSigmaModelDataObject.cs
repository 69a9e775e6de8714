using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Units;
using Melmedex.Utilities;
using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.EvaluationManager;
using Melmedex.DesignXplorer.MetaModelManager;
using Melmedex.DesignXplorer.Utils;

namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// A data object that refers to a Six Sigma model.
    /// </summary>
    [DataEntity("SixSigmaModel", MemberApplicabilityHandler = typeof(ModelDataObjectMemberApplicabilityHandler), IsParameterizable = false, Exposure = ExposureLevel.User)]
    public class SixSigmaModelDataObject : ModelDataObject
    {
        /// <summary>
        /// The data type of this data object.
        /// </summary>
        public const string EntityType = "SixSigmaModel";

        /// <summary>
        /// The type of sampling for this model.
        /// </summary>
        [Spec(Label = "Sampling Type", Group = "Six Sigma",
        Exposure = ExposureLevel.User, OptionLabels = new string[] { "LHS", "WLHS" })]
        public enumSampleGenType SampleGenType;

        /// <summary>
        /// The number of Six Sigma samples to use.
        /// </summary>
        [Spec(Label = "Number of Samples", Default = 10000, Min = 2, Max = 10000000,
        Group = "Six Sigma", ExpressionAllowed = false, Exposure = ExposureLevel.User)]
        public int NumSamp;

        /// <summary>
        /// The chart types that this data object could produce.
        /// </summary>
        public override System.Collections.ObjectModel.ReadOnlyCollection<Type> SupportedChartTypes
        {
            get
            {
                // A new collection is built on every access.
                return new System.Collections.ObjectModel.ReadOnlyCollection<Type>(
                    new Type[] { typeof(SensitivitiesChartDataObject) });
            }
        }

        /// <summary>
        /// Initializes a Six Sigma data object.
        /// </summary>
        /// <param name="name">The name of the data object.</param>
        /// <param name="owningContainer">
        /// The <see cref="DataObjectContainer">DataObject container</see> this data object belongs to.
        /// </param>
        public SixSigmaModelDataObject(string name, DataObjectContainer owningContainer)
            : base(name, owningContainer) { }

        /// <summary>
        /// Initializes a DataObject encapsulating a DesignXplorer SixSigmaModel
        /// </summary>
        /// <param name="name">The DataObject name</param>
        /// <param name="dxcontextname"></param>
        /// <param name="owningContainer">The ModelContainer this DataObject belongs to.</param>
        /// <param name="metamodel">metamodel of type (Melmedex::DesignXplorer::MetaModelManager)IDXMetaModel.</param>
        public SixSigmaModelDataObject(IDXMetaModel metamodel, DataObjectContainer owningContainer, string name, string dxcontextname)
            : base(metamodel, name, dxcontextname, owningContainer) { }

        /// <summary>
        /// Performs a property lookup for unique properties of a Six Sigma model data object.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="propertyValue">Value of the property.</param>
        /// <returns>
        /// True if the property's name is known,
        /// false if this data object won't report a property with this name.
        /// </returns>
        protected override bool DoPropertyLookup(string propertyName,
            out object propertyValue)
        {
            switch (propertyName)
            {
                case "SampleGenType":
                    propertyValue = this.SampleGenType;
                    break;
                case "NumSamp":
                    propertyValue = this.NumSamp;
                    break;
                default:
                    return base.DoPropertyLookup(propertyName, out propertyValue);
            }
            return true;
        }

        /// <summary>
        /// Sets the value for a unique property of a Six Sigma model data object.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="propertyValue">Value of the property.</param>
        /// <returns>
        /// True if the property's name is known,
        /// false if this data object won't set a property with this name.
        /// </returns>
        protected override bool DoPropertyChange(string propertyName,
           object propertyValue)
        {
            switch (propertyName)
            {
                case "SampleGenType":
                    this.SampleGenType = (enumSampleGenType)propertyValue;
                    break;
                case "NumSamp":
                    this.NumSamp = (int)propertyValue;
                    break;
                default:
                    return base.DoPropertyChange(propertyName, propertyValue);
            }
            return true;
        }

        /// <summary>
        /// Processes the member (property) changes. we need to call the base method
        /// too, to handle any DV-specific member as well.
        /// </summary>
        /// <param name="propertyChanges">The property changes.</param>
        protected override void ProcessMemberChanges(
            Utilities.Collections.ReadOnlyDictionary<string, object> propertyChanges)
        {
            // CannotRunReasons related
            if (propertyChanges.Count > 0)
            {
                // Minimum Sample size
                object value;
                // The sample-count precondition is rechecked only when NumSamp itself changed,
                // against the current enabled parameter count. The base is still always called
                // afterwards.
                if (propertyChanges.TryGetValue("NumSamp", out value))
                {
                    State.CheckCannotRunReasons(CannotRunReasons.SSA_NotEnoughSamples, value,
                        _dxContext.ParameterDataCache.EnabledParameterCount);
                }
            }
            base.ProcessMemberChanges(propertyChanges);
        }

        /// <summary>
        /// Pushes the new property values (coming from Automation API) to adapted object.
        /// </summary>
        /// <param name="context">The readwrite context.</param>
        protected override void PushNewPropertiesValues(IFullContext context)
        {
            base.PushNewPropertiesValues(context);

            Utilities.Collections.ReadOnlyDictionary<string, object> project_properties;
            // Project properties are read under a container read lock. The pushes to the adapted
            // object happen after that lock is released.
            using (context.ContainerReadLock(this.GetDataReference().Container))
            {
                project_properties = context.Project.GetProperties(this.GetDataReference());
            }
            _modelProperties = new List<Pair<string, string>>();
            foreach (string name in GetApplicableMembers(project_properties))
            {
                object value = project_properties[name];
                // Each applicable member is recorded as a name/value string pair, with a null
                // value stored as an empty string.
                _modelProperties.Add(new Pair<string, string>(name, value == null ? string.Empty : value.ToString()));
                switch (name)
                {
                    case "SampleGenType":
                        // These setting keys must match the ones read back in
                        // RetrievePropertiesValues, or the two sides drift apart.
                        AdaptedObject.put_Setting("ID_SampleGenType", SampleGenType);
                        break;
                    case "NumSamp":
                        AdaptedObject.put_Setting("ID_NumberSamples", NumSamp);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Push DX object properties back to DataObject properties after they are
        /// updated by DX.
        /// </summary>
        protected override void RetrievePropertiesValues()
        {
            base.RetrievePropertiesValues();
            // The direct casts throw if the settings hold values of another type.
            this.SampleGenType = (enumSampleGenType)AdaptedObject.get_Setting("ID_SampleGenType");
            this.NumSamp = (int)AdaptedObject.get_Setting("ID_NumberSamples");
        }

        /// <summary>
        /// Sets the writable properties.
        /// </summary>
        /// <param name="context">The read-write context.</param>
        /// <param name="properties">The writable properties and their new values.</param>
        public override void SetWritableProperties(IFullContext context,
            Utilities.Collections.ReadOnlyDictionary<string, object> properties)
        {
            base.SetWritableProperties(context, properties);
            this.SampleGenType = (enumSampleGenType)properties["SampleGenType"];
            this.NumSamp = (int)properties["NumSamp"];
        }

        /// <summary>
        /// Sets up the tables containing no evaluation-specific results.
        /// </summary>
        /// <param name="context">The context being used.</param>
        /// <remarks>
        /// Creates or sets up the statistics table of every enabled input and every output.
        /// </remarks>
        public override void SetupTables(IFullContext context)
        {
            List<DataReference> inputOutputReferences;
            // Inputs and outputs are collected under the read lock. The commands below run after
            // the lock is released.
            using (context.ContainerReadLock(Container.ContainerReference))
            {
                inputOutputReferences = new List<DataReference>(Addin.GetInputsFromContainerNoLock(context, Container.ContainerReference));
                inputOutputReferences.AddRange(Addin.GetOutputsFromContainerNoLock(context, Container.ContainerReference));
            }

            foreach (DataReference inputOutputRef in inputOutputReferences)
            {
                if (inputOutputRef.Type == "InputParameter")
                {
                    InputParameterDataObject inputobj = context.Project.TryBind<InputParameterDataObject>(inputOutputRef);
                    // Disabled inputs get no statistics table. Every output gets one.
                    if (!inputobj.Enabled)
                    {
                        continue;
                    }
                }
                DataReference parameterStatisticsRef = GetParameterStatistics(context, inputOutputRef);
                if (parameterStatisticsRef == null)
                {
                    // A missing statistics object is created, and an existing one is set up again.
                    // Either way its table is named "Statistics" plus the parameter name, so P1
                    // gives "StatisticsP1".
                    parameterStatisticsRef = CreateParameterStatisticsCommand.InvokeAndWait(context, this.GetDataReference(), inputOutputRef, "Statistics" + inputOutputRef.Name);
                }
                else
                {
                    ParameterStatisticsDataObject parameterStatisticsObj = context.Project.TryBind<ParameterStatisticsDataObject>(parameterStatisticsRef);
                    parameterStatisticsObj.SetupTables(context, "Statistics" + inputOutputRef.Name);
                }
            }
        }

        /// <summary>
        /// Refreshes the model when a change is unrecognized.
        /// </summary>
        /// <param name="context">The read-write context.</param>
        /// <param name="change">The change that is causing a refresh.</param>
        /// <returns>True if anything changed, false if nothing changed.</returns>
        public override bool Refresh(IFullContext context, IDataChange change)
        {
            if (change is AddedDerivedParameterDataChange)
            {
                // An added derived parameter needs the evaluation container set up again, the
                // parametric table results updated, and an update event published. A deleted one
                // only needs its own refresh. The base refresh runs in both cases.
                this.RefreshForAddedDerivedParameter(context, change as AddedDerivedParameterDataChange);
                DataReference self = this.GetDataReference();
                EvaluationContainer evalContainer = Addin.GetEvaluationContainerObject(context, self);
                evalContainer.Setup(context, self);
                evalContainer.UpdateResultsByType(context, "ParametricTable", true);
                context.EventManager.PublishAndWait(new DXModelUpdatedEvent(self, "NewParameterSet"));
            }
            else if (change is DeletedDerivedParameterDataChange)
            {
                this.RefreshForDeletedDerivedParameter(context, change as DeletedDerivedParameterDataChange);
            }

            return base.Refresh(context, change);
        }

        /// <summary>
        /// To be called when display (user) units are being updated.
        /// </summary>
        /// <param name="context">read-lock context</param>
        public override void UpdateUnits(IFullContext context)
        {
            // A change of display units rebuilds the statistics in the new units. This does
            // nothing when the model is not solved.
            ConvertSampleSetUnitsAndCalculateStatistics(context);
        }

        /// <summary>
        /// Refreshes DX representation of the current project taking into account unit systems.
        /// </summary>
        /// <param name="context">read-write context</param>
        protected override void PostRunOperations(IFullContext context)
        {
            // Statistics are rebuilt after every run, so a later GetStatisticsInUnits call finds
            // them ready.
            ConvertSampleSetUnitsAndCalculateStatistics(context);
        }

        /// <summary>
        /// Gets the active properties. Active properties are the ones that we'll store in our internal representation
        /// and keep in sync with the DX counterpart. Active properties are also restored when a project is loaded.
        /// </summary>
        /// <param name="data">The properties of the evaluation DataObject.</param>
        /// <returns>Names of active properties</returns>
        protected override IEnumerable<string> GetActiveProperties(IDictionary<string, object> data)
        {
            return GetApplicableMembers(data);
        }

        /// <summary>
        /// Returns the member (properties) collection of this model, for the cureent project.
        /// </summary>
        internal override IEnumerable<string> GetApplicableMembers(IDictionary<string, object> data)
        {
            // SampleGenType, NumSamp
            yield return "SampleGenType";
            // These two members are returned whatever data holds.
            yield return "NumSamp";
        }

        /// <summary>
        /// Called when <see cref="ParameterDataCache"/> has been changed 
        /// in order to refresh this model's <see cref="Status"/>.
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event arguments</param>
        /// <remarks>
        /// If <see cref="ParameterDataCache"/> has been changed, invoke
        /// precondition checks as needed
        /// </remarks>
        protected override void RefreshState_OnParameterDataCacheChanged(object sender, PropertiesChangedEventArgs e)
        {
            base.RefreshState_OnParameterDataCacheChanged(sender, e);

            // Senders that are not a ParameterDataCache are ignored once the base has run. Each
            // cannot-run reason is rechecked only when the property it depends on appears among
            // the changed properties.
            ParameterDataCache cache = sender as ParameterDataCache;
            if (cache != null)
            {
                Dictionary<string, object> changedProperties = e.ChangedProperties;

                String key = PropertiesChangedEventArgs.GetPropertyName(() => cache.HasRandomVariable);
                if (changedProperties.ContainsKey(key))
                {
                    State.CheckCannotRunReasons(CannotRunReasons.SSA_NotEnoughRandomVariable,
                        cache.HasRandomVariable);
                }
                key = PropertiesChangedEventArgs.GetPropertyName(() => cache.EnabledParameterCount);
                if (changedProperties.ContainsKey(key))
                {
                    State.CheckCannotRunReasons(CannotRunReasons.SSA_NotEnoughSamples,
                        NumSamp, cache.EnabledParameterCount);
                }
            }
        }

        #region ParameterStatistics

        /// <summary>
        /// Gets the object reference for the ParameterStatistics object that points to a given parameter's ParameterStatistics.
        /// </summary>
        /// <param name="context">The querycontext being used.</param>
        /// <param name="parameter">The parameter to check.</param>
        /// <returns>The object reference for the ParameterStatistics datamodel object that points to the IParameterStatistics object stored in the DX object associated with this physics object for statistics of the given parameter.</returns>
        public DataReference GetParameterStatistics(IQueryContext context,
            DataReference parameter)
        {
            if (parameter != null)
            {
                EvaluationContainer parent = Addin.GetEvaluationContainerObject(context,
                    this.GetDataReference());
                if (parent != null)
                {
                    // The first statistics object bound to this parameter is returned. A null
                    // parameter or a missing evaluation container gives null.
                    return parent.GetDataObjectsByType<ParameterStatisticsDataObject>().Where(psobj => psobj.Parameter == parameter).Select(psobj => psobj.GetDataReference()).FirstOrDefault();
                }
            }

            return null;
        }

        /// <summary>
        /// Gets the statistics, possibly converted to user unit
        /// </summary>
        /// <param name="context">the read-write context</param>
        /// <returns>the calculated statistics</returns>
        internal IDXStatistics GetStatisticsInUnits(IFullContext context)
        {
            // The statistics are computed lazily on first request. After UpdateUnits or a run they
            // are recomputed eagerly.
            if (this._statisticsInUnits == null)
            {
                ConvertSampleSetUnitsAndCalculateStatistics(context);
            }
            return _statisticsInUnits;
        }

        /// <summary>
        /// The transient statistics calculated after the six sigma is solved
        /// </summary>
        private IDXStatistics _statisticsInUnits;

        /// <summary>
        /// The certain routine calls this method to get six sigma stat table refresh.
        /// </summary>
        /// <param name="context">The in-use context.</param>
        private void ConvertSampleSetUnitsAndCalculateStatistics(IFullContext context)
        {
            DataReference parent = this.GetDataReference();
            EvaluationContainer evalContainer = Addin.GetEvaluationContainerObject(context, parent);

            //Don't refresh it if model is not solved or evalContainer doesn't exist.
            if (this.SolveStatus != enumMMSolveStatus.mmSolveStatusSolved
                || evalContainer == null || !evalContainer.IsInitializedForEvaluation)
            {
                return;
            }

            // The previously stored table is cleared before the evaluation runs again.
            DXEvaluationDataObject eval = Addin.GetEvaluationObject(context, parent, "MainEvaluation");
            //Clear the cache of previously stored table
            eval.Clear();

            List<DataReference> inputReferences;
            List<DataReference> outputReferences;
            using (context.ContainerReadLock(parent.Container))
            {
                inputReferences = Addin.GetInputsFromContainerNoLock(context, parent.Container);
                outputReferences = Addin.GetOutputsFromContainerNoLock(context, parent.Container);
            }

            // The conversion loop below treats list position as the matrix column (colCount + 1).
            // This order, enabled inputs first and then outputs, therefore has to match the column
            // order of the evaluated sample set.
            List<DXParameterDataObject> applicableInputoutputsList = inputReferences
                .Select(
                inputRef => context.Project.TryBind<InputParameterDataObject>(inputRef))
                .Where(input => input != null && input.Enabled)
                .Select(input => (DXParameterDataObject)input)
                .ToList();
            applicableInputoutputsList.AddRange(outputReferences
                .Select(
                    outputRef => context.Project.TryBind<OutputParameterDataObject>(outputRef))
                    .Where(output => output != null)
                    .Select(output => (DXParameterDataObject)output)
                    );

            //Create DXEvaluationObject properties
            Dictionary<string, object> dxevalprops 
                = new Dictionary<string, object>();
            dxevalprops["ReturnType"]
                = enumEvaluatorReturnType.evaluatorReturnTypeSixSigma;
            dxevalprops["EvaluationType"] 
                = enumEvaluatorAddlFlag.evaluatorAddlFlagWithoutDuplication;

            //Set properties on DXEvaluationObject
            using (context.ContainerWriteLock(eval.Container.ContainerReference))
            {
                // The return type and evaluation flags are written under the container write lock
                // before the evaluation runs, so the run picks them up.
                context.Project.SetProperties(eval.GetDataReference(), dxevalprops);
            }

            //Run the evaluation to get the updated statistics ( call to engine)
            RunEvaluationCommand.InvokeAndWait(context, eval.GetDataReference());

            //Retrieve the sample set updated as part of evaluation
            ISampleSet results = eval.AdaptedObject.SampleSet;

            //No need for calculating statsitics explcitly
            if (!applicableInputoutputsList.Any(paramObj => !String.IsNullOrEmpty(paramObj.Units) && !String.IsNullOrEmpty(paramObj.DataUnits)
                        && paramObj.Units != paramObj.DataUnits))
            {
                // When no parameter has both unit strings non-empty and different, the engine's
                // statistics are already in display units and are used as they are.
                _statisticsInUnits = results.Statistics;
                return;
            }

            // The field is cleared before the rebuild. If anything below throws, it stays null and
            // the next GetStatisticsInUnits call recomputes it.
            _statisticsInUnits = null;
            //Turn sample set into measured values which is to be used to calculate the statistics
            ISampleSet sampSet2 = new SampleSet();
            // The new set shares the parameter set and the LHS weighting option. Marking it as
            // measured data makes its statistics come from the converted values given to it.
            sampSet2.ParameterSet = results.ParameterSet;
            //Set the properties on SampleSet2. 
            //Only the parameter values need to be copied from results, which will be converted to user unit 
            sampSet2.Type = enumSampleSetType.sampleSetTypeMeasuredData;
            sampSet2.LHSWgtOpt = results.LHSWgtOpt;
            //Create a matrix 
            IDXMatrix2D mtxToConvert = new DXMatrix2D();
            results.GetMatrix(mtxToConvert);
            int uBoundCols = ((_DXMatrix2DClass)mtxToConvert).get_UBound(2);
            int colCount = 0;
            //Go through each applicable inputoutputs
            foreach (DXParameterDataObject paramObj in applicableInputoutputsList)
            {
                //Convert column wise if there is a differnce in the units among data units and Units
                if (!String.IsNullOrEmpty(paramObj.Units) && !String.IsNullOrEmpty(paramObj.DataUnits) && paramObj.Units != paramObj.DataUnits)
                {
                    string sUnit = paramObj.Units;
                    string sDataUnit = paramObj.DataUnits;
                    string sQuantityname = paramObj.QuantityName;
                    for (int i = 1; i <= uBoundCols; i++)
                    {
                        double originalValue = ((_DXMatrix2DClass)mtxToConvert).get_Value(i, colCount + 1);
                        // Each value goes from data units to display units. For example, a length
                        // stored in millimetres and shown in metres turns 1500 into 1.5.
                        double dvalue = UnitsManager.ConvertUnit(originalValue, sDataUnit, sUnit, sQuantityname);
                        ((_DXMatrix2DClass)mtxToConvert).put_Value(i, colCount + 1, dvalue);
                    }
                }
                // colCount advances for every parameter, whether or not it was converted, so later
                // parameters stay on their own column.
                ++colCount;
            }
            //set the converted matrix in sample set2
            if (SampleGenType == enumSampleGenType.sampleGenTypeLHS)
            {
                sampSet2.Matrix = mtxToConvert;
            }
            else
            {
                sampSet2.Matrix3D = mtxToConvert;
            }
            _statisticsInUnits = sampSet2.Statistics;
        }
        #endregion

    }



}
