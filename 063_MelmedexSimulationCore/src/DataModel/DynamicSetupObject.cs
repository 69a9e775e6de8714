/*
 * Represents a setup data object whose type spec comes from the container or, when the type is not
 * registered, is built on the fly with a fixed set of members and transfer commands. Its public
 * state flags, external loads and design assessment file reference are written into a key/value
 * dictionary by AugmentPersistedData and read back by ProcessAugmentedPersistedData under the same
 * keys, with the constructor's defaults used as fallbacks. For data transfer,
 * AcquireDataConnection returns a Guid, and RetrieveData and ReleaseDataConnection take a
 * connection key; all three pass this object's own data reference to a helper and run it against
 * the context.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Melmedex.Addins.Infrastructure;
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.ProjectSchematic;
using Melmedex.Simulation.Core.Commands;
using Melmedex.Simulation.Core.DataModel;
using SM = Melmedex.SolverManager;
using Melmedex.Utilities.Collections;
using Melmedex.Addins.Infrastructure.StaticHelpers;

namespace Melmedex.Simulation.Core.DataModel
{
    /// <summary>
    /// DynamicSetup represents the set-up state of objects, such as the Mechanical model, AppModel, or Fluidflow
    /// </summary>
    public class DynamicSetupObject : DynamicDataObject, ITransferData
    {
        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="spec">Field Specification</param>
        /// <param name="name">Name</param>
        /// <param name="cont">Owner Container</param>
        public DynamicSetupObject(DataEntitySpec spec, string name, DataObjectContainer cont)
            : base(spec, name, cont)
        {
            // These defaults match the fallbacks used on resume. ListExternalLoads must start
            // non-null because SaveExternalLoads reads its Count and ResumeExternalLoads appends
            // to it.
            EnvironmentState = State.NoResults;
            AttentionRequired = false;
            ParameterValueModified = false;
            MechanicalBusyPendingChange = false;
            FutureIntent = false;
            IsUsingDP0BasedWorkingDirectory = false;
            ListExternalLoads = new List<ExternalLoadData>();
            DesignAssessmentFileRef = null;
            IsModifiedDueToDesignPointZeroOnlyDataChange = false;
            ModelContainerInputParameterValueWhichReallyAffectsTheSetupContainerHasBeenModified = false;
            this.HasBeenReplaced = false;
}

        /// <summary>
        /// Goes through CreateTypeSpec, so the object gets a usable spec even when typeName has no
        /// registered spec.
        /// </summary>
        public DynamicSetupObject(string typeName, string name, DataObjectContainer cont)
            : this(CreateTypeSpec(typeName, cont), name, cont)
        {
        }

        /// <summary>
        /// Creates the correct type of specification for the given name
        /// </summary>
        /// <param name="typeName">Type Name</param>
        /// <param name="cont">Owner Container</param>
        /// <returns></returns>
        protected static DataEntitySpec CreateTypeSpec(string typeName, DataObjectContainer cont)
        {
            // This code gets around the annoying exception that gets thrown everytime the TypeSpec is not registered with the project
            DataEntitySpec spec = null;
            // A TypeSpecNotFoundException from the lookup is treated the same as a null result:
            // both lead to the spec being built below.
            try
            {
                spec = (DataEntitySpec)cont.GetTypeSpec(typeName);
            }
            catch (TypeSpecRepository.TypeSpecNotFoundException)
            {
            }

            if (spec == null)
            {
                // Create a data spec that contains all necessary information
                spec = new DataEntitySpec(new string[] { typeName });
                // EnvironmentId defaults to -1.
                IntegerSpec<int> environmentId = new IntegerSpec<int>();
                environmentId.Default = -1;
                spec.AddMember("EnvironmentId", environmentId);
                StringSpec solveHandlerName = new StringSpec();
                solveHandlerName.Default = null;
                // Read-only usage is set on SolveHandlerName, SetupOnly, ConnectionGUID and
                // IsModifiedDueToDataTransferOnlyChange, but not on EnvironmentId or IsCreating.
                solveHandlerName.Usage = SpecUsage.ReadOnly;
                spec.AddMember("SolveHandlerName", solveHandlerName);

                BooleanSpec isCreating = new BooleanSpec();
                isCreating.Default = false;
                spec.AddMember("IsCreating", isCreating);

                BooleanSpec SetupOnly = new BooleanSpec();
                SetupOnly.Default = false;
                SetupOnly.Usage = SpecUsage.ReadOnly;
                spec.AddMember("SetupOnly", SetupOnly);

                StringSpec connGUID = new StringSpec();
                connGUID.Default = null;
                connGUID.Usage = SpecUsage.ReadOnly;
                spec.AddMember("ConnectionGUID", connGUID);

                BooleanSpec isModifiedDueToDataTransfer = new BooleanSpec();
                isModifiedDueToDataTransfer.Default = false;
                isModifiedDueToDataTransfer.Usage = SpecUsage.ReadOnly;
                spec.AddMember("IsModifiedDueToDataTransferOnlyChange", isModifiedDueToDataTransfer);

                // The method names match the three ITransferData methods below, each mapped to a
                // command type.
                spec.AddMethod("AcquireDataConnection", typeof(AcquireSetupDataConnection));
                spec.AddMethod("RetrieveData", typeof(RetrieveSimulationDataCommand));
                spec.AddMethod("ReleaseDataConnection", typeof(ReleaseSimulationDataConnectionCommand));

                // ProcessAugmentedPersistedData adds this same Attributes member to resumed specs
                // that lack it, so both paths end with the member present.
                var attributes = new DictionarySpec<string, List<string>>();
                attributes.Default = new Dictionary<string, List<string>>();
                spec.AddMember("Attributes", attributes);
            }

            return spec;
        }
        #endregion
        #region Public Methods

        /// <summary>
        /// Augment Persisted Data
        /// </summary>
        /// <param name="dataPairs">Data that needs to be persisted</param>
        /// <param name="context">Command Context</param>
        public override void AugmentPersistedData(IDictionary<string, object> dataPairs, IProtectedContext context)
        {
            // Any exception, such as a duplicate key from Add, is only traced. Keys added before
            // the failure stay in dataPairs, and base.AugmentPersistedData is then skipped.
            try
            {
                // Stored as an int and cast back to State on resume.
                dataPairs.Add("EnvironmentState", (int)this.EnvironmentState);
                dataPairs.Add("AttentionRequired", this.AttentionRequired);
                dataPairs.Add("ParameterValueModified", this.ParameterValueModified);
                dataPairs.Add("FutureIntent", this.FutureIntent);
                dataPairs.Add("IsUsingDP0BasedWorkingDirectory", this.IsUsingDP0BasedWorkingDirectory);
                dataPairs.Add("MechanicalBusyPendingChange", this.MechanicalBusyPendingChange);
                dataPairs.Add("ModelContainerInputParameterValueWhichReallyAffectsTheSetupContainerHasBeenModified",
                    this.ModelContainerInputParameterValueWhichReallyAffectsTheSetupContainerHasBeenModified);
                this.SaveExternalLoads(dataPairs, context);
                // The literal string "null" marks an absent reference.
                // ProcessAugmentedPersistedData checks for the same string, so both must stay the
                // same.
                var designAssessmentFileRef = "null";
                if (this.DesignAssessmentFileRef != null)
                {
                    // Only the project's persistent id is saved, as a string. On resume it is
                    // turned back into a reference through the project.
                    designAssessmentFileRef = context.Project.GetPersistentId(this.DesignAssessmentFileRef).ToString();
                }
                dataPairs.Add("DesignAssessmentFileRef", designAssessmentFileRef);

                base.AugmentPersistedData(dataPairs, context);
            }
            catch (Exception e)
            {
                AddinTracing.WriteLineIf(AddinTracing.ExceptionTracing.TraceExceptions, e.ToString());
            }
        }

        private void SaveExternalLoads(IDictionary<string, object> dataPairs, IProtectedContext context)
        {
            // The count is written first so that resume knows how many indexed keys to read. With
            // two loads this writes ExternalLoadsCount = 2 and passes the keys "ExternalLoad1" and
            // "ExternalLoad2" to each load's Save.
            int count = this.ListExternalLoads.Count;
            dataPairs.Add("ExternalLoadsCount", count);
            int nameIndex = 1;
            foreach (var externalLoad in this.ListExternalLoads)
            {
                string key = string.Format("ExternalLoad{0}", nameIndex);
                externalLoad.Save(key, dataPairs, context);
                ++nameIndex;
            }
        }

        public override void ProcessAugmentedPersistedData(ReadOnlyDictionary<string, object> dataPairs, IProtectedContext context)
        {
            try
            {
                // EnvironmentState and AttentionRequired fall back to the constructor defaults when
                // data was saved without them.
                this.EnvironmentState = (State)DataModelHelper.ResumeProperty<int>(dataPairs, "EnvironmentState", (int)State.NoResults);
                this.AttentionRequired = DataModelHelper.ResumeProperty<bool>(dataPairs, "AttentionRequired", false);
                // The remaining flags fall back to false, matching the constructor.
                this.ParameterValueModified = DataModelHelper.ResumeProperty<bool>(dataPairs, "ParameterValueModified", false);
                this.FutureIntent = DataModelHelper.ResumeProperty<bool>(dataPairs, "FutureIntent", false);
                this.IsUsingDP0BasedWorkingDirectory = DataModelHelper.ResumeProperty<bool>(dataPairs, "IsUsingDP0BasedWorkingDirectory", false);
                this.MechanicalBusyPendingChange = DataModelHelper.ResumeProperty<bool>(dataPairs, "MechanicalBusyPendingChange", false);
                this.ModelContainerInputParameterValueWhichReallyAffectsTheSetupContainerHasBeenModified =
                    DataModelHelper.ResumeProperty<bool>(dataPairs, "ModelContainerInputParameterValueWhichReallyAffectsTheSetupContainerHasBeenModified", false);
                // Loads are appended to the existing list, not used to replace it.
                this.ResumeExternalLoads(dataPairs, context);
                string designAssessmentFileRefFromDataPairs = DataModelHelper.ResumeProperty<string>(dataPairs, "DesignAssessmentFileRef", "null");
                // Only a saved persistent id is resolved. With the "null" marker,
                // DesignAssessmentFileRef keeps its current value.
                if (designAssessmentFileRefFromDataPairs != "null")
                {
                    this.DesignAssessmentFileRef = context.Project.GetPersistedDataReference(
                    new PersistentDataId(designAssessmentFileRefFromDataPairs));
                }

                // Host side won't resume the old spec from Solve
                CommandReference defaultReference = new CommandReference(typeof(RetrieveSimulationDataCommand));
                // The RetrieveData entry is reset to RetrieveSimulationDataCommand whatever
                // command the resumed spec held.
                var entitySpec = this.TypeSpec as DataEntitySpec;
                if (entitySpec != null)
                {
                    entitySpec.Methods["RetrieveData"] = defaultReference;
                }

                // A TypeSpec that is not a DataEntitySpec is left as it is.
                if (entitySpec != null && !entitySpec.HasMember("Attributes"))
                {
                    // Brings specs saved without the Attributes member up to the shape built by
                    // CreateTypeSpec.
                    var attributes = new DictionarySpec<string, List<string>>();
                    attributes.Default = new Dictionary<string, List<string>>();
                    entitySpec.AddMember("Attributes", attributes);
                }

                // The base is called last, after the spec has been patched.
                base.ProcessAugmentedPersistedData(dataPairs, context);
            }
            catch (Exception e)
            {
                AddinTracing.WriteLineIf(AddinTracing.ExceptionTracing.TraceExceptions, e.ToString());
            }
        }

        private void ResumeExternalLoads(ReadOnlyDictionary<string, object> dataPairs, IProtectedContext context)
        {
            try
            {
                // The count must be a boxed int. Any exception from reading it or from resuming a
                // load is traced here, so the caller still goes on to restore
                // DesignAssessmentFileRef. Loads resumed before the failure stay in the list.
                int count = (int)dataPairs["ExternalLoadsCount"];
                // Keys are 1-based, as written by SaveExternalLoads.
                for (int nameIndex = 1; nameIndex <= count; ++nameIndex)
                {
                    string key = string.Format("ExternalLoad{0}", nameIndex);
                    var externalLoad = new ExternalLoadData();
                    externalLoad.Resume(key, dataPairs, context);
                    this.ListExternalLoads.Add(externalLoad);
                }
            }
            catch (Exception e)
            {
                AddinTracing.WriteLineIf(AddinTracing.ExceptionTracing.TraceExceptions, e.ToString());
            }
        }

        #endregion //Public Methods

        #region ITransferData Implementations

        public System.Guid AcquireDataConnection(IFullContext context, ITransferDataArgs args)
        {
            // Only SimGeneratedMeshTransferDataArgs are accepted, because the helper needs their
            // DataType. Any other args type, including null, throws ArgumentException.
            if (!(args is SimGeneratedMeshTransferDataArgs))
            {
                throw new System.ArgumentException("The given DataTransferArgs must be of type SimGeneratedMeshTransferDataArgs", "args");
            }

            // The type check above guarantees that this cast is non-null.
            var simGeneratedMeshTransferDataArgs = (args as SimGeneratedMeshTransferDataArgs);

            DataReference simulatonSetupRef = this.GetDataReference();
            // The helper gets this object's own reference and the requested data type. The Guid it
            // returns is passed straight back to the caller.
            var helper = new AcquireDataConnectionHelper(simulatonSetupRef, simGeneratedMeshTransferDataArgs.DataType);
            var guid = helper.Execute(context);
            return guid;
        }

        public DataReference RetrieveData(IFullContext context, System.Guid connectionKey)
        {
            DataReference simulationSetupData = this.GetDataReference();
            // The connection key is passed to the helper unchanged, together with this object's
            // reference.
            var helper = new RetrieveDataHelper(simulationSetupData, connectionKey);
            var resultData = helper.Execute(context);
            return resultData;
        }

        public void ReleaseDataConnection(IFullContext context, System.Guid connectionKey)
        {
            DataReference simulationSetupData = this.GetDataReference();
            // Uses the same reference-plus-key pairing as RetrieveData. Nothing is returned.
            var helper = new ReleaseDataConnectionHelper(simulationSetupData, connectionKey);
            helper.Execute(context);
        }

        #endregion

        /// <summary>
        /// Persisted as an int and defaults to State.NoResults.
        /// </summary>
        public ProjectSchematic.State EnvironmentState;
        // Flag to hold state of the object
        public bool AttentionRequired;

        public bool ParameterValueModified;

        public bool MechanicalBusyPendingChange;

        /// <summary>
        /// Neither of the persistence methods here writes or reads this flag, so after a resume it
        /// keeps the constructor's false.
        /// </summary>
        public bool IsModifiedDueToDesignPointZeroOnlyDataChange;
        public bool ModelContainerInputParameterValueWhichReallyAffectsTheSetupContainerHasBeenModified;

        // Future Intent to export CAD data from Mechanical
        public bool FutureIntent;
        public bool IsUsingDP0BasedWorkingDirectory;

        /// <summary>
        /// Set to false by the constructor and not persisted by the methods shown.
        /// </summary>
        public bool HasBeenReplaced;
        //ExternalLoads list
        public List<ExternalLoadData> ListExternalLoads;

        /// <summary>
        /// Null means no design assessment file. It is saved as a persistent id string or the
        /// "null" marker.
        /// </summary>
        public DataReference DesignAssessmentFileRef;
    }
}
