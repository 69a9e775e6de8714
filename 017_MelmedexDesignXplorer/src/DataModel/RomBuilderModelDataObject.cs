/*
 * Models a reduced-order-model builder as a project data entity. Its construction, mode, error,
 * projection and snapshot options are kept as fields and mirrored to and from an adapted
 * DXRomBuilderMetaModel through put_Setting and get_Setting. Persisted key/value pairs rebuild the
 * meta-model, input change states, tracked input parameters, model state and the property list. A
 * run goes through RunInit, which sets the output and working directories and loads the snapshot
 * paths and design points from the upstream DOE model. Run then records the selectable fields and
 * tags parameters with snapshot ParameterIds before starting the meta-model. PostRunOperations
 * registers the produced ROM files with the container.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.IO;


using Melmedex.ACT.Interfaces.Analysis;
using Melviren.ComponentSystem;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;
using Melmedex.Core.Units;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Commands;
using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.MetaModelManager;
using Melmedex.DesignXplorer.SessionManager;
using Melmedex.DesignXplorer.ParameterManager;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.ParameterManager;
using Melmedex.ParameterManager.Queries;
using Melviren.ParameterManager.Unmanaged;
using Melmedex.ParameterManager.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.ACT.Interfaces.Common;

namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// Registers the class as the non-parameterizable "RomBuilder" entity, matching the EntityType
    /// constant; which members apply is left to the applicability handler.
    /// </summary>
    [DataEntity("RomBuilder",
    MemberApplicabilityHandler = typeof(ModelDataObjectMemberApplicabilityHandler),
    IsParameterizable = false,
    Exposure = ExposureLevel.Basic,
    Feature = "DesignXplorer.RomBuilder")]
    public class RomBuilderModelDataObject : ModelDataObject, ISupportLogFile
    {
        /// <summary>
        /// Entity type name, identical to the name given in the DataEntity attribute above.
        /// </summary>
        public const string EntityType = "RomBuilder";

        /// <summary>
        /// Selects which of NumMode or MaxRelativeError is active; GetApplicableMembers and
        /// DoPropertyChange both branch on it.
        /// </summary>
        [SpecAttribute(Label="Construction Type", Default = enumConstructionType.eFIXED_ACCURACY, Group = "ROM Builder",
            Exposure = ExposureLevel.Basic)]
        public enumConstructionType ConstructionType;

        /// <summary>
        /// Range 1 to 20, default 5; only accepted through DoPropertyChange under eFIXED_NB_MODE,
        /// and checked against the DOE snapshot count in CheckNumberOfModeConsistency.
        /// </summary>
        [Spec(Label="Number of Modes", Default = 5, Min = 1, Max = 20, Group = "ROM Builder",
              Exposure = ExposureLevel.Basic, ExpressionAllowed = false)]
        public int NumMode;

        /// <summary>
        /// Range 1e-8 to 0.25, default 0.01; only accepted through DoPropertyChange under
        /// eFIXED_ACCURACY.
        /// </summary>
        [Spec(Label="Maximum Relative Error", Default = 0.01, Min = 0.00000001, Max = 0.25, Group = "ROM Builder",
              Exposure = ExposureLevel.Basic, ExpressionAllowed = false)]
        public double MaxRelativeError;

        /// <summary>
        /// Defaults to the mixed strategy and is shown only at verbose exposure; pushed to the
        /// meta-model as ID_ProjectionStrategy.
        /// </summary>
        [Spec(Label="Projection Strategy", Default = enumProjectionStrategy.eMIXTE_PROJECTION, Group = "ROM Builder",
            Exposure = ExposureLevel.Verbose)]
        public enumProjectionStrategy ProjectionStrategy;

        /// <summary>
        /// Pushed to the meta-model as ID_StoreSnapshots when properties are pushed.
        /// </summary>
        [Spec(Label="Store Snapshots", Default = false, Group = "ROM Builder",
            Exposure = ExposureLevel.Verbose)]
        public bool StoreSnapshots;

        // Log file property
        [Spec(Label = "Log", Access = SpecAccess.ReadOnly, Usage = SpecUsage.OutputSpec, Group = "Log File", Exposure = ExposureLevel.Verbose, ExpressionAllowed = false)]
        public String LogFile;


        /// <summary>
        /// Constructor of ModelDataObject.
        /// </summary>
        /// <param name="owningContainer">The data object container to which new data object should be added.</param>
        /// <param name="name">The name of new data object being created.</param>
        public RomBuilderModelDataObject(String name, DataObjectContainer owningContainer)
            : base(name, owningContainer)
        {
        }


        /// <summary>
        /// Constructor of ModelDataObject.
        /// </summary>
        /// <param name="metaModel">The underlying meta-model providing ModelDataObject with solver services</param>
        /// <param name="owningContainer">The data object container to which new data object should be added.</param>
        /// <param name="name">The name of new data object being created.</param>
        public RomBuilderModelDataObject(IDXMetaModel metaModel, DataObjectContainer owningContainer, String name, String dxContextName)
            : base(metaModel, name, dxContextName, owningContainer)
        {
        }



#region User Properties default handlers

        /// <summary>
        /// Answers reads of this entity's own properties from the fields. LogFile is computed from
        /// the meta-model setting on every read rather than stored, and any other name goes to the
        /// base lookup, whose result is returned.
        /// </summary>
        protected override bool DoPropertyLookup(string propertyName, out object propertyValue)
        {
            switch (propertyName)
            {
                case "ConstructionType":
                    propertyValue = this.ConstructionType;
                    break;
                case "NumMode":
                    propertyValue = this.NumMode;
                    break;
                case "MaxRelativeError":
                    propertyValue = this.MaxRelativeError;
                    break;
                case "ProjectionStrategy":
                    propertyValue = this.ProjectionStrategy;
                    break;
                case "StoreSnapshots":
                    propertyValue = this.StoreSnapshots;
                    break;
                case "LogFile":
                    // Yields only the file name part of the log path, or null when no log name is
                    // set.
                    propertyValue = this.GetLogFile();
                    break;
                default:
                    return base.DoPropertyLookup(propertyName, out propertyValue);				
            }
            return true;
        }

        /// <summary>
        /// Applies user edits to the fields. NumMode and MaxRelativeError are ignored unless the
        /// current ConstructionType enables them, yet true is still returned; for example, under
        /// eFIXED_ACCURACY a NumMode of 10 leaves NumMode unchanged.
        /// </summary>
        protected override bool DoPropertyChange(string propertyName, object propertyValue)
        {
            switch (propertyName)
            {
                case "ConstructionType":
                    this.ConstructionType = (enumConstructionType)propertyValue;
                    break;
		        case "NumMode":
                    if (this.ConstructionType == enumConstructionType.eFIXED_NB_MODE)
                        this.NumMode = (int)propertyValue;
                    break;
                case "MaxRelativeError":
                    if (this.ConstructionType == enumConstructionType.eFIXED_ACCURACY)
                        this.MaxRelativeError = (double)propertyValue;
                    break;
                case "ProjectionStrategy":
                    this.ProjectionStrategy = (enumProjectionStrategy)propertyValue;
                    break;
                case "StoreSnapshots":
                    this.StoreSnapshots = (bool)propertyValue;
                    break;
                // LogFile is read-only output, so an edit is accepted and discarded.
                case "LogFile":
				    break;
                default:
                    return base.DoPropertyChange(propertyName, propertyValue);
            }
            return true;
        }
#endregion

#region Persistence methods

        /// <summary>
        /// Adds the LogFile key only when a log name exists; ProcessAugmentedPersistedData uses
        /// that key's presence to decide whether to restore the log path.
        /// </summary>
        public override void AugmentPersistedData(IDictionary<string, object> dataPairs, IProtectedContext context)
        {
            base.AugmentPersistedData(dataPairs, context);
            var logFile = GetLogFile();
            if (!String.IsNullOrEmpty(logFile))
                dataPairs.Add("LogFile", logFile);
        }

        public override void ProcessAugmentedPersistedData(ReadOnlyDictionary<string, object> dataPairs, IProtectedContext context)
        {
            // The parametric context is bound first because AddModel below registers this entity
            // with it.
            DataReference parametricContextRef = Addin.GetSourceEntity(context, this.Container.ContainerReference, "ParametricContext");
            if (parametricContextRef != null)
                this.ParametricContext = context.Project.Bind<ParametricContextDataObject>(parametricContextRef);

            // Handling from ModelDataObject inside
            object val;
            // Every restore step inside depends on the persisted meta-model ID; without that key
            // only the load check at the end runs.
            if (dataPairs.TryGetValue("DXMetaModelID", out val))
            {
                string dxMetaModelID = (string)val;
                IDXContext dxCtx = Addin.SessionManager.Item(this.DXContextName);
                // Rebuilds the meta-model from the session context named by DXContextName and the
                // persisted ID, then installs it as the adapted object.
                IDXMetaModel DXMetaModel = new DXRomBuilderMetaModel(dxCtx, dxMetaModelID);
                this.RestoreAdaptedObject(DXMetaModel);
                DataReference romBuilderRef = GetDataReference();
                var romBuilderPersistentId = context.Project.GetPersistentId(romBuilderRef);
                // Registers this entity with the parametric context under its project persistent
                // id.
                this.ParametricContext.AddModel(this, romBuilderPersistentId);

                // Load input change states
                if (dataPairs.TryGetValue("InputChanges", out val))
                {
                    Dictionary<string, object> dct = new Dictionary<string, object>((IDictionary<string, object>)val);
                    _inputchanges = new Dictionary<string, enumInputPropertyChange>(dct.Count);
                    foreach (KeyValuePair<string, object> P in dct)
                    {
                        // Persisted keys carry one leading character that is removed here; a key
                        // "_P1" becomes "P1". Convert.ToInt32 accepts any numeric boxed type
                        // before the enum cast.
                        _inputchanges[P.Key.Remove(0, 1)] = (enumInputPropertyChange)Convert.ToInt32(P.Value);
                    }
                }

                // Restore persistent info of TrackedEntities
                if (dataPairs.ContainsKey("TrackedInputParameterEntities"))
                {
                    // The container is read-locked while its InputParameter references are
                    // enumerated and bound.
                    using (((IReadLockContainer)context).ContainerReadLock(this.Container.ContainerReference))
                    {
                        DataReferenceSet drs = context.Project.GetDataReferencesByType(this.Container.ContainerReference, "InputParameter");

                        foreach (DataReference DR in drs)
                        {
                            InputParameterDataObject trackedObject = context.Project.TryBind<InputParameterDataObject>(DR);
                            // Only input parameters with a persisted "Properties"+ID entry are
                            // tracked again and subscribed to.
                            string trackedObjectPropsKey = "Properties" + trackedObject.ID;

                            if (dataPairs.TryGetValue(trackedObjectPropsKey, out val))
                            {
                                // Subscribing lets later edits of the parameter reach
                                // TrackedObject_PropertiesModified.
                                trackedObject.PropertiesModified += this.TrackedObject_PropertiesModified;
                                this._TrackedInputParameterEntities.Add(trackedObject, InputParameterDataObject.TransformReadToUserWritableProperties((IDictionary<string, object>)val));
                            }
                        }
                    }
                }
                if (DXMetaModel != null && dataPairs.TryGetValue("TimeStamp", out val))
                {
                    DXMetaModel.TimeStamp = (long)val;
                }

                // State stays null unless the persisted class version is at least 1 and a
                // ModelState entry exists; ResumeFromDictionary then receives null.
                var state = (Dictionary<string, object>)null;
                if (dataPairs.TryGetValue("ModelDataObjectClassVersion", out val))
                {
                    int modelDataObjectClassVersion = (int)val;
                    if (modelDataObjectClassVersion >= 1)
                        if (dataPairs.TryGetValue("ModelState", out val))
                            state = (Dictionary<string, object>)val;
                }
                if (DXMetaModel != null)
                    State.ResumeFromDictionary(state, DXMetaModel.Nature);

                // The property list is persisted as "key=value" entries joined by '|'. Entries
                // without exactly one '=' are dropped, so "NumMode=5|Bad|A=b=c" restores only
                // (NumMode, 5).
                this._modelProperties = new List<Pair<string, string>>();
                if (dataPairs.TryGetValue(ModelDataObject._modelPropertiesAttributeName, out val))
                {
                    string concatenatedValue = (string)val;

                    string[] deserializedValue = concatenatedValue.Split(new char[] { '|' });
                    foreach (string keyValuePairAsSerializedString in deserializedValue)
                    {
                        string[] keyValuePair = keyValuePairAsSerializedString.Split(new char[] { '=' });
                        if (keyValuePair.GetLength(0) == 2)
                            this._modelProperties.Add(new Pair<string, string>(keyValuePair[0], keyValuePair[1]));
                    }
                }

                // Restore persisted data
                {
                    // The persisted value is not used; its presence triggers setting the full log
                    // path resolved for the container.
                    if (dataPairs.TryGetValue("LogFile", out val))
                        this.AdaptedObject.put_Setting("ID_LogFileName", GetLogFileFullName(context));
                    // Subscribes to modifications of other entities in the owning container.
                    this.Container.EntityModified += owningContainer_EntityModified;
                }
            }

            // Reports a load failure to the owning ModelContainer so the entity is recorded as
            // failing to load.
            if (!IsLoaded)
            {
                ModelContainer owningContainer = Container as ModelContainer;
                owningContainer.RecordEntityFailingToLoad(GetDataReference());
            }
        }

#endregion
      
        /// <summary>
        /// Repeated Dispose calls return early once disposed; otherwise disposal is left to the
        /// base.
        /// </summary>
        public override void Dispose()
        {
            if (this._isdisposed)
            {
                return;
            }

            base.Dispose();
        }

        /// <summary>
        /// Reads the stored properties under a container read lock and rebuilds _modelProperties as
        /// string pairs, in display order, for the applicable members only, with null values stored
        /// as empty strings. Each applicable own property is then pushed to the meta-model from its
        /// field, not from props. Under eFIXED_ACCURACY, for example, ID_NumMode is not pushed.
        /// </summary>
        protected override void PushNewPropertiesValues(IFullContext context)
        {
            base.PushNewPropertiesValues(context);
            var props = null as ReadOnlyDictionary<string, object>;
            using (((IReadLockContainer)context).ContainerReadLock(this.GetDataReference().Container))
                props = context.Project.GetProperties(this.GetDataReference());

            this._modelProperties = new List<Pair<string, string>>();
            foreach (var key in this.GetApplicableMembers(props))
            {
                var value = props[key];
                _modelProperties.Add(new Pair<string, string>(key, value == null ? String.Empty : value.ToString()));
                switch (key)
                {
                    case "ConstructionType":
                        this.AdaptedObject.put_Setting("ID_ConstructionType", this.ConstructionType);
                        break;
                    case "NumMode":
                        this.AdaptedObject.put_Setting("ID_NumMode", this.NumMode);
                        break;
                    case "MaxRelativeError":
                        this.AdaptedObject.put_Setting("ID_MaxRelativeError", this.MaxRelativeError);
                        break;
                    case "ProjectionStrategy":
                        this.AdaptedObject.put_Setting("ID_ProjectionStrategy", this.ProjectionStrategy);
                        break;
                    case "StoreSnapshots":
                        this.AdaptedObject.put_Setting("ID_StoreSnapshots", this.StoreSnapshots);
                        break;
                    default:
                        break;
                }
            }
            InitLogFile(context, true);
        }

        /// <summary>
        /// Reverse of the push: copies all five settings back into the fields. Each unboxing cast
        /// needs the exact stored type, so an ID_NumMode held as a long would throw.
        /// </summary>
        protected override void RetrievePropertiesValues()
        {
            base.RetrievePropertiesValues();
            this.ConstructionType = (enumConstructionType)this.AdaptedObject.get_Setting("ID_ConstructionType");
            this.NumMode = (int)this.AdaptedObject.get_Setting("ID_NumMode");
            this.MaxRelativeError = (double)this.AdaptedObject.get_Setting("ID_MaxRelativeError");
            this.ProjectionStrategy = (enumProjectionStrategy)this.AdaptedObject.get_Setting("ID_ProjectionStrategy");
            this.StoreSnapshots = (bool)this.AdaptedObject.get_Setting("ID_StoreSnapshots");
        }

        /// <summary>
        /// Expects all five keys in properties. Unlike DoPropertyChange, NumMode and
        /// MaxRelativeError are both assigned whatever the construction type.
        /// </summary>
        public override void SetWritableProperties(IFullContext context, ReadOnlyDictionary<string, object> properties)
        {
            base.SetWritableProperties(context, properties);

            this.ConstructionType = (enumConstructionType)properties["ConstructionType"];
            this.NumMode = (int)properties["NumMode"];
            this.MaxRelativeError = (double)properties["MaxRelativeError"];
            this.ProjectionStrategy = (enumProjectionStrategy)properties["ProjectionStrategy"];
            this.StoreSnapshots = (bool)properties["StoreSnapshots"];
        }

        /// <summary>
        /// Sets the output directory to the snapshot path and requests a working directory that is
        /// reset and waited for. It then hands the meta-model the sorted snapshot paths and the DOE
        /// design points before base initialization. The cast requires the adapted object to be a
        /// DXRomBuilderMetaModel.
        /// </summary>
        public override object RunInit(IFullContext context)
        {
            string outputDir = RomBuilderUtilities.GetSnapshotPath(context, this.Container.ContainerReference);
            this.AdaptedObject.put_Setting("ID_OutputDirectory", outputDir);

            string derivedDirectoryPath = context.Project.FileManager.GetClientWorkingDirectoryPathForBackgroundTask(RomBuilderUtilities.BackgroundTaskName, resetContents: true, waitUntilAvailable: true);
            this.AdaptedObject.put_Setting("ID_WorkingDirectory", derivedDirectoryPath);

            DXRomBuilderMetaModel metaModel = (DXRomBuilderMetaModel)this.AdaptedObject;
            metaModel.SnapshotList = GetSnapshotList(context);
            metaModel.DesignSetList = GetDesignSetList(context);
            return base.RunInit(context);
        }

        /// <summary>
        /// Marks the state as running, then records the field infos and parameter ids on the
        /// meta-model before its Run is started.
        /// </summary>
        public override IListCpp Run(IFullContext context)
        {
            this.State.Set(ModelStateDetails.IsRunning);

            // Process selectable fields and append additional attributes to all input parameters
            DefineSelectableFieldsInformation(context);
            AddSnapshotParameterIdToDxParameters(context);

            return base.AdaptedObject.Run();
        }

        protected override void PostRunOperations(IFullContext context)
        {
            // ROM files are registered after the base post-run work. The working directory is
            // removed unless running in a test bench or with development functionality enabled.
            base.PostRunOperations(context);

            UpdateRomsRegistration(context);

            if (!ApplicationConfiguration.DefaultConfiguration.IsRunningWithinTestBenchOrArm() && !ApplicationConfiguration.DefaultConfiguration.EnableDevelopmentFunctionality)
            {
                //Delete C_CWD of the model object
                context.Project.FileManager.RemoveClientWorkingDirectoryPathForBackgroundTask(RomBuilderUtilities.BackgroundTaskName);
            }
        }

        /// <summary>
        /// Under a container write lock, collects every SelectableField object, casts it, and
        /// passes the collection to the meta-model as field information.
        /// </summary>
        private void DefineSelectableFieldsInformation(IFullContext context)
        {
            System.Collections.ObjectModel.ReadOnlyCollection<DataObject> declaredSelectableFields;
            System.Collections.ObjectModel.Collection<SelectableFieldDataObject> selectableFields;
            using (((IWriteLockContainer)context).ContainerWriteLock(this.Container.ContainerReference))
            {
                declaredSelectableFields = this.Container.GetDataObjectsByType("SelectableField");
                selectableFields = new System.Collections.ObjectModel.Collection<SelectableFieldDataObject>();
                foreach (DataObject dataObject in declaredSelectableFields) {
                    selectableFields.Add((SelectableFieldDataObject)dataObject);
                }

                ((DXRomBuilderMetaModel)(this.AdaptedObject)).DefineFieldInfos(selectableFields);
            }
        }

        /// <summary>
        /// Parameters with no ManagedParameter ID, such as geometry parts or preserved parameters,
        /// are skipped. The others are resolved from persistent id to data reference and annotated.
        /// </summary>
        private void AddSnapshotParameterIdToDxParameters(IFullContext context)
        {
            // Enhance the ManagedParameter dictionary with SnapshotParameter data
            // Grab the DX parameters. For each one get the mech. parameter, and use its ID as lookup to
            // get the PID, and from there, get the Snapshot Parameter.

            IParameterSetItf dxParameters = this.AdaptedObject.ParameterSet;
            for(int i = 0; i < dxParameters.Count; i++)
            {
                IParameterItf dxParameter = dxParameters[i];

                string mechParamId = UnmanagedParameterHelper.GetStringAttributeByName(dxParameter, "ManagedParameter", "ID");
                if (String.IsNullOrEmpty(mechParamId))
                {
                    continue; // GeometryPart or preserved parameter such as P11_FP or P10_FE. Do not add ParameterId attribute.
                }

                //get PID from Mech. Parameter ID
                PersistentDataId mechParamPersistentId = new PersistentDataId(mechParamId);
                DataReference mechParamRef = context.Project.GetPersistedDataReference(mechParamPersistentId);

                AddSnapshotParameterIdToDxParameter(context, mechParamRef, dxParameter);
            }        
        }

        /// <summary>
        /// Walks the parameterized properties associated with the parameter definition. The first
        /// one whose properties include "ParameterId" supplies the attribute and stops the loop; if
        /// none does, nothing is added.
        /// </summary>
        private void AddSnapshotParameterIdToDxParameter(IFullContext context, DataReference wbParameterRef, IParameterItf dxParameter)
        {
            // Get Snapshot Parameter EOI associated with Parameter Definition
            var associatedParameters = GetParameterizedEntityPropertiesQuery.InvokeAndWait(context, wbParameterRef, null);
            foreach (var keyValuePair in associatedParameters)
            {
                var parameterProperties = GetEntityPropertiesQuery.InvokeAndWait(context, keyValuePair.Key) as ReadOnlyDictionary<string, object>;

                var value = null as object;
                if (parameterProperties.TryGetValue("ParameterId", out value))
                {
                    // Attribute name and attribute id are both "ParameterId"; an existing value is
                    // replaced.
                    dxParameter.AddOrChangeStringAttribute(
                        "ParameterId",
                        "ParameterId",
                        (string)value);
                    break;
                }                       
            }
        }

        /// <summary>
        /// Option labels map to values in order: 0 is "Fixed Number of Modes" and 1 is "Fixed
        /// Accuracy". The aliases eFIXED_MODE and FixedNumber both equal 0, so they compare equal
        /// to eFIXED_NB_MODE.
        /// </summary>
        [SpecAttribute(OptionLabels = new[] { "Fixed Number of Modes", "Fixed Accuracy" })]
        public enum enumConstructionType : int
        {
            eFIXED_NB_MODE = 0,
            eFIXED_ACCURACY,
            // Other spellings the callers use.
            eFIXED_MODE = eFIXED_NB_MODE, FixedNumber = eFIXED_NB_MODE
        }

        /// <summary>
        /// Option labels map in order to values 0 (state vector), 1 (multi fields) and 2 (mixed,
        /// the default).
        /// </summary>
        [SpecAttribute(OptionLabels = new[] { "State Vector", "Multi Fields", "Mixed" })]
        public enum enumProjectionStrategy : int
        {
            eSTATE_VECTOR_PROJECTION = 0,
            eMULTI_FIELD_PROJECTION,
            eMIXTE_PROJECTION
        }

        public override Int32 Version => 1;

        /// <summary>
        /// A change to ConstructionType or NumMode re-evaluates the mode-count reason before the
        /// base handles the changes.
        /// </summary>
        protected override void ProcessMemberChanges(ReadOnlyDictionary<string, object> propertyChanges)
        {
            if (propertyChanges.ContainsKey("ConstructionType") || propertyChanges.ContainsKey("NumMode"))
                CheckNumberOfModeConsistency(CurrentContext.AsQueryContext);
            base.ProcessMemberChanges(propertyChanges);
        }

        /// <summary>
        /// A change in the parent's solve status can change the snapshot count, so consistency is
        /// checked again before the base refresh.
        /// </summary>
        protected override void RefreshState_ProcessParentSolveStatusChanges(IFullContext context)
        {
            CheckNumberOfModeConsistency(context);
            base.RefreshState_ProcessParentSolveStatusChanges(context);
        }

        /// <summary>
        /// Runs the same mode-count check when the entity is inserted.
        /// </summary>
        public override void RefreshState_OnInsert()
        {
            CheckNumberOfModeConsistency(CurrentContext.AsQueryContext);
            base.RefreshState_OnInsert();
        }

        /// <summary>
        /// Active properties are exactly the applicable members, in display order.
        /// </summary>
        protected override IEnumerable<string> GetActiveProperties(IDictionary<string, object> data)
        {
            return this.GetApplicableMembers(data);
        }

        /// <summary>
        /// Returns the list of all member names available to be displayed/listed to the user in Properties or Variables palettes.
        /// The order that the member names are added to the result variable is the order that they will be shown to the user in the palettes.
        /// </summary>
        /// <param name="data">Complete set of data object property names and their current underlying values.</param>
        /// <returns>List of all applicable member names in expected order to be displayed to the user.</returns>
        internal override IEnumerable<string> GetApplicableMembers(IDictionary<string, object> data)
        {
            //ConstructionType
            yield return "ConstructionType";

            //if fixed number of modes, show the number of modes property instead of the maximum relative error
            if ((enumConstructionType)data["ConstructionType"] == enumConstructionType.eFIXED_NB_MODE)
                yield return "NumMode";
            else if ((enumConstructionType)data["ConstructionType"] == enumConstructionType.eFIXED_ACCURACY)
                yield return "MaxRelativeError";

            //Projection Strategy
            yield return "ProjectionStrategy";

            //Snapshot
            yield return "StoreSnapshots";

            //Log File
            string logFile = (string)data["LogFile"];
            // LogFile is listed only once a log name exists. The data must contain both
            // ConstructionType and LogFile entries for the indexer lookups above.
            if (!String.IsNullOrEmpty(logFile))
                yield return "LogFile";
        }


        /// <summary>
        /// Returns the header displayed for this object.
        /// </summary>
        /// <returns>The localized header text.</returns>
        public String GetHeaderForDisplay(IQueryContext context)
        {
            return Melmedex.Core.Locale.Message.Format("ROM reduction");
        }

        public string GetLogFileFullName(IQueryContext context)
        {
            // Full log path resolved per container; GetLogFile, by contrast, exposes only the file
            // name.
            return Addin.GetLogFileFullName(context, this.Container.ContainerReference);
        }

        /// <summary>
        /// Counts the DOE snapshots and passes the construction type, that count and NumMode to the
        /// state's check for the RB_RequestedModesNbExceedsSnapshotsCount reason; the comparison
        /// itself happens in CheckCannotRunReasons.
        /// </summary>
        internal void CheckNumberOfModeConsistency(IQueryContext context)
        {
            int snapshotCount = GetSnapshotCount(context);
            this.State.CheckCannotRunReasons(CannotRunReasons.RB_RequestedModesNbExceedsSnapshotsCount, this.ConstructionType, snapshotCount, this.NumMode);
        }

        /// <summary>
        /// Skipped when the meta-model has no output directory; otherwise the directory is
        /// registered with the container under the DesignXplorerRBFileType file type.
        /// </summary>
        internal void UpdateRomsRegistration(IProtectedContext context)
        {
            var romMetaModel = this.AdaptedObject as DXRomBuilderMetaModel;
            string romFilesPath = romMetaModel.OutputDirectory;
            if (!String.IsNullOrEmpty(romFilesPath))
            {
                DataReference dataFileType = GetFileTypeQuery.InvokeAndWait(context, "DesignXplorerRBFileType");
                Addin.RegisterAndAssociateDirectoryToContainer(context, romFilesPath, this.Container.ContainerReference, dataFileType);
            }
        }

        /// <summary>
        /// Lists the container's files registered under the same DesignXplorerRBFileType used by
        /// UpdateRomsRegistration; the instance overload passes its own container.
        /// </summary>
        internal static DataReferenceSet GetRomFilesReferences(IQueryContext context, DataContainerReference container)
        {
            DataReference romFileTypeRef = GetFileTypeQuery.InvokeAndWait(context, "DesignXplorerRBFileType");
            return Addin.GetFilesOfTypeForContainer(context, container, romFileTypeRef);
        }

        internal DataReferenceSet GetRomFilesReferences(IQueryContext context)
        {
            return RomBuilderModelDataObject.GetRomFilesReferences(context, this.Container.ContainerReference);
        }

        /// <summary>
        /// Snapshot paths come from the upstream DOEModel source entity and are sorted by path text
        /// with the default string comparer.
        /// </summary>
        internal List<string> GetSnapshotList(IQueryContext context)
        {
            DataReference doeRef = Addin.GetSourceEntity(context, this.Container.ContainerReference, "DOEModel");
            DOEModelDataObject doe = ((IExecutionContext)context).Project.TryBind<DOEModelDataObject>(doeRef);
            var snapshots = doe.GetCurrentSnapshotFilePaths(context).ToList();

            snapshots.Sort();

            return snapshots;
        }

        /// <summary>
        /// Design points come from the DOE meta-model's ID_DesignPoints setting, cast to IListCpp.
        /// </summary>
        internal IListCpp GetDesignSetList(IQueryContext context)
        {
            DataReference doeRef = Addin.GetSourceEntity(context, this.Container.ContainerReference, "DOEModel");
            DOEModelDataObject doe = ((IExecutionContext)context).Project.TryBind<DOEModelDataObject>(doeRef);
            return (IListCpp)doe.AdaptedObject.get_Setting("ID_DesignPoints");
        }

        /// <summary>
        /// Each call queries the DOE again and builds a new sorted list just to count it.
        /// </summary>
        internal int GetSnapshotCount(IQueryContext context)
        {
            return this.GetSnapshotList(context).Count();
        }

        #region ILogFileSupport Members

        /// <summary>
        /// Returns null for an empty or missing name; otherwise only the file name, so
        /// "logs/rom.log" becomes "rom.log".
        /// </summary>
        private String GetLogFile()
        {
            string logFile = (string)this.AdaptedObject.get_Setting("ID_LogFileName");
            if (String.IsNullOrEmpty(logFile))
                return null;

            return Path.GetFileName(logFile);
        }

        /// <summary>
        /// After the base finalization, signals a LogFile change under a container write lock, so
        /// the log name set during the run is read again by its observers.
        /// </summary>
        public override void ExecuteFinalizeRun(IFullContext context)
        {
            base.ExecuteFinalizeRun(context);

            using (this.Container.LockForWrites(context))
            {
                this.SignalPropertyChanges("LogFile");
            }
        }

        #endregion
    }
}
