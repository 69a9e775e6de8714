/*
 * Wraps a parameter in a dynamic data object whose spec is built at run time from a value type
 * name, alongside a free-form dictionary of named attributes. The second constructor builds the
 * spec with CreateTypeSpec and hands it to the first, which creates an empty attribute dictionary.
 * On save, the attribute dictionary is added to the data pairs, together with the parameter
 * reference as a persistent id when one is set. On resume they are read back, and the reference is
 * restored only if its key exists.
 */
using System;
using System.Collections.Generic;
using Melmedex.AQWA.DataModel;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Utilities.Collections;

namespace Melmedex.AQWA.DataModel.Parameters
{
    /// <summary>
    /// Dynamic data object that adapts a parameter and keeps a set of
    /// named attributes alongside it.
    /// </summary>
    [DataEntityAttribute("ParameterAdapter",
        Exposure = ExposureLevel.Hidden,
        Usage = SpecUsage.Input)]
    public class DynamicParameterObject : DynamicDataObject
    {
        /// <summary>
        /// Attribute store keyed by name, with one value per name, so adding a name again replaces
        /// the earlier value.
        /// </summary>
        private Dictionary<string, object> _atts;

        #region IDynamicDataObject
        /// <summary>
        /// Optional. Only when non-null is it persisted, together with IsParameterValueModified.
        /// </summary>
        public DataReference ParamDataRef;

        public bool IsParameterValueModified;

        /// <summary>
        /// Constructs a new DynamicParameterObject with the given spec, name
        /// and container.
        /// </summary>
        /// <param name="spec">the spec</param>
        /// <param name="name">the name</param>
        /// <param name="cont">the container</param>
        public DynamicParameterObject(
            DataEntitySpec spec, string name, DataObjectContainer cont)
            : base(spec, name, cont)
        {
            _atts = new Dictionary<string, object>();
            IsParameterValueModified = false;
        }

        /// <summary>
        /// Constructs a new DynamicParameterObject with the given value type name,
        /// name, container, access and initial value.
        /// </summary>
        /// <param name="typeName">the value type name</param>
        /// <param name="name">the name</param>
        /// <param name="cont">the container</param>
        /// <param name="access">the parameter access</param>
        /// <param name="initialValue">the initial value</param>
        public DynamicParameterObject(string typeName, string name, DataObjectContainer cont,
            ParameterAccess access, object initialValue)
            : this(CreateTypeSpec(typeName, cont, access, initialValue), name, cont)
        {
        }

        /// <summary>
        /// Static because it runs in the constructor initializer, before the instance exists.
        /// Type.GetType returns null for a name it cannot resolve; only types in mscorlib or the
        /// calling assembly resolve without assembly qualification, so "System.Double" works as is.
        /// </summary>
        protected static DataEntitySpec CreateTypeSpec(string typeName, DataObjectContainer cont,
            ParameterAccess access, object initialValue)
        {
            Type objType = null;
            objType = Type.GetType(typeName);
            ParameterAdapterTypeSpec spec = new ParameterAdapterTypeSpec(objType, cont);
            spec.SetValueSpecProperty("Default", initialValue);

            // Only output access changes the value Usage, setting it to Output. Any other access
            // leaves Usage as ParameterAdapterTypeSpec set it.
            if (access == ParameterAccess.eAQWAParameterOutput)
            {
                spec.SetValueSpecProperty("Usage", SpecUsage.Output);
            }
            // Six members are added, each with a new spec instance, so reusing the valueSpec
            // variable does not make them share settings.
            DataSpec valueSpec;
            valueSpec = new StringSpec();
            valueSpec.Default = "";
            valueSpec.Usage = SpecUsage.Input;
            spec.AddMember("WorkbenchParameterId", valueSpec);

            valueSpec = new EnumSpec<ParameterAccess>();
            valueSpec.Default = null;
            valueSpec.Usage = SpecUsage.Input;
            spec.AddMember("Access", valueSpec);

            valueSpec = new EnumSpec<ParameterType>();
            valueSpec.Default = null;
            valueSpec.Usage = SpecUsage.Input;
            spec.AddMember("Type", valueSpec);

            valueSpec = new StringSpec();
            valueSpec.Default = "";
            valueSpec.Usage = SpecUsage.Input;
            spec.AddMember("Name", valueSpec);

            valueSpec = new StringSpec();
            valueSpec.Default = "";
            valueSpec.Usage = SpecUsage.Input;
            spec.AddMember("FolderDSId", valueSpec);

            valueSpec = new DataReferenceSpec();
            valueSpec.Default = null;
            valueSpec.Usage = SpecUsage.Input;
            spec.AddMember("FrameworkParameterReference", valueSpec);

            return spec;
        }

        #endregion

        #region "Attribute "

        public bool AttributeExists(string name)
        {
            return _atts.ContainsKey(name);
        }

        /// <summary>
        /// Inserts or overwrites: an existing name has its value replaced instead of triggering the
        /// duplicate-key exception that Dictionary.Add throws. A null name makes the dictionary
        /// throw ArgumentNullException.
        /// </summary>
        public void AddAttribute(string name, object value)
        {
            if (_atts.ContainsKey(name) == false)
            {
                _atts.Add(name, value);
            }
            else
            {
                _atts[name] = value;
            }

        }

        /// <summary>
        /// Removing a name that is not present leaves the dictionary unchanged and raises nothing.
        /// </summary>
        public void RemoveAttribute(string name)
        {
            _atts.Remove(name);
        }

        /// <summary>
        /// Returns null for a missing name, the same as for a name stored with a null value. Use
        /// AttributeExists to tell the two cases apart.
        /// </summary>
        public object GetAttributeValue(string name)
        {
            object v;
            _atts.TryGetValue(name, out v);
            return v;
        }

        #endregion

        public override void AugmentPersistedData(System.Collections.Generic.IDictionary<string, object> dataPairs, IProtectedContext context)
        {
            // The live dictionary is added, not a copy.
            dataPairs.Add("Attributes", _atts);
            if (ParamDataRef != null)
            {
                PersistentDataId pid = context.Project.GetPersistentId(ParamDataRef);
                dataPairs.Add("ParamDataRef", pid.Id);
                dataPairs.Add("IsParameterValueModified", IsParameterValueModified);
            }
        }

        public override void ProcessAugmentedPersistedData(ReadOnlyDictionary<string, object> dataPairs, IProtectedContext context)
        {
            // Replaces the attribute store with the resumed object, which must be a
            // Dictionary<string, object> for the cast to succeed.
            _atts = (Dictionary<string, object>)dataPairs["Attributes"];
            // When the key is absent, ParamDataRef and IsParameterValueModified keep the values
            // they already hold.
            if (dataPairs.ContainsKey("ParamDataRef"))
            {
                string pstr = (string)dataPairs["ParamDataRef"];
                ParamDataRef = context.Project.GetPersistedDataReference(new PersistentDataId(pstr));
                IsParameterValueModified = DataModelHelper.ResumeProperty<bool>(dataPairs, "IsParameterValueModified", false);
            }
        }
    }
}
