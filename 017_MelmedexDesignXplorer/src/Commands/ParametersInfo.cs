/*
 * Reads a model's input and output parameters once and keeps them for later lookups by reference
 * or by IMID. Initialize takes a read lock on the model's container, stores each parameter's
 * property dictionary keyed by its reference, and sorts the IMIDs into enabled inputs, disabled
 * inputs, enabled outputs and derived outputs. The list properties hand out the stored lists
 * themselves, so Initialize must run before any of them is read.
 */
using System;
using System.Collections.Generic;
using Melmedex.Utilities.Collections;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Commands;

namespace Melmedex.DesignXplorer.Commands
{
    internal class ParametersInfo : IParametersInfo
    {
        public void Initialize(IProtectedContext context, DataReference model)
        {
            string imid;
            // Both the input and the output lists are read inside this one lock, and the helpers
            // named NoLock are called only while it is held.
            using (IDisposable l = context.ContainerReadLock(model.Container))
            {
                IReadOnlyList<DataReference> inputs = Addin.GetInputsFromContainerNoLock(context, model.Container);
                foreach (DataReference paramRef in inputs)
                {
                    // Properties are stored before the Enabled test, so a disabled input can still
                    // be looked up through CachedProperties.
                    _parameterProperties[paramRef] = context.Project.GetProperties(paramRef);
                    imid = (string)_parameterProperties[paramRef]["IMID"];
                    if (!(bool)_parameterProperties[paramRef]["Enabled"])
                    {
                        _disabledIMID.Add(imid);
                        continue;
                    }
                    // These adds stay together so that position i in EnabledInputsIMID and in
                    // EnabledInputDataReferences names the same parameter; CSVDataParser pairs the
                    // two lists by index.
                    _enabledIMID.Add(imid);
                    _enabledInputIMID.Add(imid);
                    _enabledInputs.Add(paramRef);
                }
                IReadOnlyList<DataReference> outputs = Addin.GetOutputsFromContainerNoLock(context, model.Container);
                foreach (DataReference paramRef in outputs)
                {
                    _parameterProperties[paramRef] = context.Project.GetProperties(paramRef);
                    imid = (string)_parameterProperties[paramRef]["IMID"];
                    // Outputs have no Enabled test: every output that is not derived is treated as
                    // enabled.
                    if ((bool)_parameterProperties[paramRef]["IsDerived"])
                    {
                        _derivedIMID.Add(imid);
                        continue;
                    }
                    _enabledIMID.Add(imid);
                    _enabledOutputIMID.Add(imid);
                    _enabledOutputs.Add(paramRef);
                }
            }
        }

        public ReadOnlyDictionary<string, object> CachedProperties(object paramRef)
        {
            ReadOnlyDictionary<string, object> ret;
            // When the reference is not stored, TryGetValue leaves ret null and null is returned.
            _parameterProperties.TryGetValue(paramRef, out ret);
            return ret;
        }

        public object CachedProperty(object paramRef, string propertyName)
        {
            object ret = null;
            ReadOnlyDictionary<string, object> properties;
            // Returns null when either the reference or the property name is unknown.
            if (_parameterProperties.TryGetValue(paramRef, out properties))
                properties.TryGetValue(propertyName, out ret);
            return ret;
        }

        public bool CachePropAutoSync { get { return false; } }

        /// <summary>
        /// _enabledIMID gets inputs first and then outputs, so this equals EnabledInputsCount plus
        /// EnabledOutputsCount.
        /// </summary>
        public int EnabledInputsOutputsCount { get { return _enabledIMID.Count; } }

        public List<string> EnabledInputsOutputsIMID { get { return _enabledIMID; } }

        public int EnabledInputsCount  { get { return _enabledInputIMID.Count; } }

        public List<string> EnabledInputsIMID { get { return _enabledInputIMID; } }

        public List<object> EnabledInputDataReferences { get { return _enabledInputs; } }

        public int EnabledOutputsCount { get { return _enabledOutputIMID.Count; } }

        public List<string> EnabledOutputsIMID { get { return _enabledOutputIMID; } }

        public List<object> EnabledOutputDataReferences { get { return _enabledOutputs; } }

        public int DisabledInputsCount { get { return _disabledIMID.Count; } }

        public List<string> DisabledInputsIMID { get { return _disabledIMID; } }

        public int DerivedOutputsCount { get { return _derivedIMID.Count; } }

        public List<string> DerivedOutputsIMID { get { return _derivedIMID; } }

        readonly Dictionary<object, ReadOnlyDictionary<string, object>> _parameterProperties = 
            new Dictionary<object, ReadOnlyDictionary<string, object>>();
        readonly List<string> _enabledIMID = new List<string>();
        readonly List<string> _enabledInputIMID = new List<string>();
        readonly List<string> _enabledOutputIMID = new List<string>();
        readonly List<string> _disabledIMID = new List<string>();
        readonly List<string> _derivedIMID = new List<string>();
        readonly List<object> _enabledInputs = new List<object>();
        readonly List<object> _enabledOutputs = new List<object>();
    }
}
