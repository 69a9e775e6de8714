/*
 * Adapts a parameter into a dynamic data entity with a runtime-built type spec. The spec carries
 * the parameter's default value and a fixed set of query-only members. For output-access
 * parameters, the value usage is set to View. A free-form attribute dictionary and an optional
 * ParamDataRef are kept alongside the spec. Both are saved through AugmentPersistedData and
 * restored through ProcessAugmentedPersistedData. The modified flag is saved and restored only
 * when ParamDataRef is set.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;

namespace Melmedex.Simulation.Core.DataModel.Parameters {
    [DataEntity("ParameterAdapter",
            Exposure=ExposureLevel.eSolutionLikeCommand)]
    public class DynamicParameterObject : DynamicDataObject {
        
        /// <summary>
        /// Name-to-value attribute bag; it is persisted whole and is replaced entirely on load.
        /// </summary>
        private Dictionary<string, object> _atts;

        /// <summary>
        /// Optional link to parameter data; when null, neither it nor IsParameterValueModified is
        /// saved.
        /// </summary>
        public DataReference ParamDataRef = null;

        public bool IsParameterValueModified;

        /// <summary>
        /// The dynamic data constructor requires a data entity specification, object name, and data object container
        /// </summary>
        public DynamicParameterObject(DataEntitySpec spec, string name, DataObjectContainer cont)
          : base(spec, name, cont) {
            _atts = new Dictionary<string, object>();
            IsParameterValueModified = false;
        }

        public DynamicParameterObject(string typeName,
                                      string name,
                                      DataObjectContainer cont, ParameterAccess access, object initialValue)
         : this(CreateTypeSpec(typeName, cont, access, initialValue), name, cont) {
        }

        protected static DataEntitySpec CreateTypeSpec(string typeName,
                                                DataObjectContainer cont, ParameterAccess access, object initialValue) {
            Type t = null;
            // Type.GetType returns null if typeName cannot be resolved, and that null is passed
            // straight to the spec.
            t = Type.GetType(typeName);

            ParameterAdapterTypeSpec spec = new ParameterAdapterTypeSpec(t, cont);

            // initialValue becomes the value's Default in the spec.
            spec.SetValueSpecProperty("Default", initialValue);

            if (access == ParameterAccess.eSimulationParameterOutput) {
                // Output parameters get View usage for their value.
                spec.SetValueSpecProperty("Usage", SpecUsage.View);
            }

            // Each added member gets Query usage, and strings default to ""; the single variable
            // is reused for every member spec.
            DataSpec nameSpec = new StringSpec();
            nameSpec.Default = "";
            nameSpec.Usage = SpecUsage.Query;
            spec.AddMember("WorkbenchParameterId", nameSpec);

            nameSpec = new EnumSpec<ParameterAccess>();
            nameSpec.Default = null;
            nameSpec.Usage = SpecUsage.Query;
            spec.AddMember("Access", nameSpec);

            nameSpec = new EnumSpec<ParameterType>();
            nameSpec.Default = null;
            nameSpec.Usage = SpecUsage.Query;
            spec.AddMember("Type", nameSpec);

            nameSpec = new StringSpec();
            nameSpec.Default = "";
            nameSpec.Usage = SpecUsage.Query;
            spec.AddMember("Name", nameSpec);

            nameSpec = new IntegerSpec<int>();
            // -1 is the FolderDSId default.
            nameSpec.Default = -1;
            nameSpec.Usage = SpecUsage.Query;
            spec.AddMember("FolderDSId", nameSpec);

            nameSpec = new DataReferenceSpec();
            nameSpec.Default = null;
            nameSpec.Usage = SpecUsage.Query;
            spec.AddMember("FrameworkParameterReference", nameSpec);

            return spec;
        }

        public bool AttributeExists(string name) {
            return _atts.ContainsKey(name);
        }

        /// <summary>
        /// Adds or overwrites, so a repeated name keeps only the last value.
        /// </summary>
        public void AddAttribute(string name, object value) {
            if (!_atts.ContainsKey(name)) {
                _atts.Add(name, value);
            }
            else {
                _atts[name] = value;
            }
        }

        public void RemoveAttribute(string name) {
            _atts.Remove(name);
        }

        public object GetAttributeValue(string name) {
            try {
                object value;
                // A missing name leaves value null, so absent attributes return null without going
                // through the catch.
                _atts.TryGetValue(name, out value);

                return value;
            }
            catch(Exception e) {
                AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Error, "Failed to get attribute value in Melmedex.Simulation.Core.DataModel.Parameters.SimulationParameter" + 
                    " (Name=" + name + ")");
                AddinTracing.WriteLineIf(AddinTracing.ExceptionTracing.TraceExceptions, e.ToString());
            }

            return null;
        }
        
        public override void AugmentPersistedData(IDictionary<string, object> dataPairs,
                                        IProtectedContext context) {
            // The dictionary instance itself is stored under "Attributes", not a copy made here.
            dataPairs.Add("Attributes", _atts);

            if(ParamDataRef != null) {
                PersistentDataId paramDataRefId = context.Project.GetPersistentId(ParamDataRef);
                // The reference is saved as its persistent id, and the modified flag is saved with
                // it.
                dataPairs.Add("ParamDataRef", paramDataRefId.Id);
                dataPairs.Add("IsParameterValueModified", this.IsParameterValueModified);
            }
        }

        public override void ProcessAugmentedPersistedData(ReadOnlyDictionary<string, object> dataPairs,
                                            IProtectedContext context) {
            // Requires an "Attributes" entry that is a Dictionary<string, object>; it replaces the
            // dictionary built by the constructor.
            _atts = (Dictionary<string, object>)dataPairs["Attributes"];

            if (dataPairs.ContainsKey("ParamDataRef")) {
                string id = (string)dataPairs["ParamDataRef"];
                ParamDataRef = context.Project.GetPersistedDataReference(new PersistentDataId(id));
                // If the flag is missing from the saved data, it falls back to false.
                this.IsParameterValueModified = DataModelHelper.ResumeProperty<bool>(dataPairs, "IsParameterValueModified", false);
            }
        }
    }
}
