/*
 * Wraps a parameter as a dynamic data object whose entity spec is built at run time from a value
 * type name, an access kind and an initial value. Alongside the spec members it keeps a private
 * name-to-value attribute bag, a reference to related parameter data and a modified flag. Both
 * persistence overrides move these through the same keys. Attributes is always written, while
 * ParamDataRef and IsParameterValueModified are written only together.
 */
#region Using directives

using System;
using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Commands;
using Exposure = Melmedex.Core.DataSpecs.ExposureLevel;
using Melmedex.Utilities.Collections;


#endregion

namespace Melmedex.Meshing.Core.DataModel.Parameters
{
    [DataEntity("ParameterAdapter", Exposure = Exposure.Locked)]
    public class DynamicParameterObject : DynamicDataObject
    {
        #region Construction

        public DynamicParameterObject(DataEntitySpec spec, string name, DataObjectContainer cont)
            : base(spec, name, cont)
        {
            // The bag starts empty here; ProcessAugmentedPersistedData later replaces it with the
            // restored dictionary.
            _atts = new Dictionary<string, object>();
            IsParameterValueModified = false;
        }

        public DynamicParameterObject(string typeName, string name, DataObjectContainer cont, ParameterAccess access, object initialValue)
            : this(CreateTypeSpec(typeName, cont, access, initialValue), name, cont)
        { }
        #endregion


        #region Internal methods

        protected static DataEntitySpec CreateTypeSpec(string typeName, DataObjectContainer cont, ParameterAccess access, object initialValue)
        {
            // Create the data spec for the custom entity type, which mimics the data spec for the underlying symbolic primitive object
            Type valueType = null;
            // Type.GetType returns null when the name cannot be resolved. For a name without
            // assembly qualification, only this assembly and the core library are searched.
            valueType = Type.GetType(typeName);
            var spec = new ParameterAdapterTypeSpec(valueType, cont);

            // Create and hook-up the custom spec members for the parameter adapter type
            spec.SetValueSpecProperty(nameof(DataSpec.Default), initialValue);
            // Only simulation output parameters get a read-only value; every other access kind
            // leaves the value usage untouched.
            if (access == ParameterAccess.eSimulationParameterOutput)
            {
                spec.SetValueSpecProperty(nameof(DataSpec.Usage), SpecUsage.ReadOnly);
            }

            // The six system-usage members below are added under fixed string names, with -1, an
            // empty string or null as their defaults.
            DataSpec member;
            member = new StringSpec
            {
                Default = "",
                Usage = SpecUsage.System,
            };
            spec.AddMember("WorkbenchParameterId", member);

            member = new EnumSpec<ParameterAccess>
            {
                Default = null,
                Usage = SpecUsage.System,
            };
            spec.AddMember("Access", member);

            member = new EnumSpec<ParameterType>
            {
                Default = null,
                Usage = SpecUsage.System,
            };
            spec.AddMember("Type", member);

            member = new StringSpec
            {
                Default = "",
                Usage = SpecUsage.System,
            };
            spec.AddMember("Name", member);

            member = new IntegerSpec<int>
            {
                Default = -1,
                Usage = SpecUsage.System,
            };
            spec.AddMember("FolderDSId", member);

            member = new DataReferenceSpec
            {
                Default = null,
                Usage = SpecUsage.System,
            };
            spec.AddMember("FrameworkParameterReference", member);

            return spec;
        }
        #endregion

        #region Internal parameter attributes - not exposed to user
        public bool AttributeExists(string name)
        {
            return _atts.ContainsKey(name);
        }

        public void AddAttribute(string name, object value)
        {
            // Inserts or overwrites, so adding an existing name replaces its value instead of
            // throwing as Dictionary.Add would.
            if (!_atts.ContainsKey(name))
                _atts.Add(name, value);
            else
                _atts[name] = value;
        }

        public void RemoveAttribute(string name)
        {

            // Dictionary.Remove returns false for an absent name, so removing a name that is not
            // there does nothing.
            _atts.Remove(name);
        }

        public object GetAttributeValue(string name)
        {
            try
            {
                object ret;
                // A missing name yields null through TryGetValue's default out value. A null name
                // makes TryGetValue throw; the catch traces the error and falls through to return
                // null.
                _atts.TryGetValue(name, out ret);
                return ret;
            }
            catch (Exception exc)
            {
                AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Error, "Failed to get attribute value in Melmedex.Meshing.Core.DataModel.Parameters.SimulationParameter (Name=" + name + ")");
                AddinTracing.WriteLineIf(AddinTracing.ExceptionTracing.TraceExceptions, exc.ToString());
            }

            return null;
        }
        #endregion

        public override void AugmentPersistedData(IDictionary<string, object> dataPairs, IProtectedContext context)
        {
            // The live dictionary instance is stored here, not a copy.
            dataPairs.Add("Attributes", _atts);
            // With no ParamDataRef, neither key is written. After load the flag then stays false
            // from its initializer.
            if (ParamDataRef != null)
            {
                var refID = context.Project.GetPersistentId(ParamDataRef);
                dataPairs.Add(nameof(ParamDataRef), refID.Id);
                dataPairs.Add(nameof(IsParameterValueModified),IsParameterValueModified);
            }
        }

        public override void ProcessAugmentedPersistedData(ReadOnlyDictionary<string, object> dataPairs, IProtectedContext context)
        {
            // The cast expects the bag to come back as a Dictionary<string, object>.
            _atts = (Dictionary<string, object>)dataPairs["Attributes"];
            // The presence of the ParamDataRef key means the flag was saved as well, matching the
            // pairing in AugmentPersistedData.
            if (dataPairs.ContainsKey(nameof(ParamDataRef)))
            {
                var refId = (string)dataPairs[nameof(ParamDataRef)];
                ParamDataRef = context.Project.GetPersistedDataReference(new PersistentDataId(refId));
                IsParameterValueModified = DataModelHelper.ResumeProperty(dataPairs, nameof(IsParameterValueModified), false);
            }
        }

        /// <summary>
        /// Keyed by attribute name, kept outside the entity spec and persisted only under the
        /// Attributes key.
        /// </summary>
        Dictionary<string, object> _atts;

        public DataReference ParamDataRef = null;
        public bool IsParameterValueModified = false;
    }
}
