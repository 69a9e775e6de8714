/*
 * Saves an evaluation result through ISerializable and reads it back. Saving takes the field short
 * id, component and parameter values from the wrapped result at the moment of writing. Reading
 * fills the stored fields instead. So FieldShortId, FieldComponent and ParametersValues hold
 * values only on an instance built by deserialization, and the result is set only by the public
 * constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Melmedex.DesignXplorer.RomViewer.Interfaces;
using Melmedex.DesignXplorer.RomViewer.Utils;

namespace Melmedex.DesignXplorer.RomViewer.DataModel
{
    [Serializable]
    public class EvaluationDescription : ISerializable
    {
        /// <summary>
        /// Used to distinguish which version of this class is saved.
        /// </summary>
        private readonly int _version;

        private readonly IEvaluationResult _result;
        readonly string _fieldShortId;
        readonly int _fieldComponent;

        private readonly Dictionary<string, double> _parameterValues;

        public EvaluationDescription(IEvaluationResult result)
        {
            // This value is written under the "Version" key by GetObjectData.
            _version = 1; //don't forget to increment when making revision
            _result = result;
            
        }

        internal string FieldShortId
        {
            get { return _fieldShortId; }
        }

        internal int FieldComponent
        {
            get { return _fieldComponent; }
        }

        internal Dictionary<string, double> ParametersValues
        {
            get { return _parameterValues; }
        }

        /// <summary>
        /// Reads back the four keys that GetObjectData writes, and GetValue throws
        /// SerializationException if one is missing.
        /// </summary>
        protected EvaluationDescription(SerializationInfo info, StreamingContext context)
        {
            _version = (int) info.GetValue("Version", typeof(int));
            _fieldShortId = (string) info.GetValue("FieldShortId", typeof(string));
            _fieldComponent = (int) info.GetValue("FieldComponent", typeof (int));
            _parameterValues = (Dictionary<string, double>)info.GetValue("ParameterValues", typeof(Dictionary<string, double>));
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Version", _version);
            info.AddValue("FieldShortId", _result.EvaluatedField.GetShortId());
            info.AddValue("FieldComponent", _result.EvaluatedComponent);
            // A new dictionary is built with each key passed through ConvertToShortId;
            // ToDictionary throws ArgumentException if two keys give the same short id.
            info.AddValue("ParameterValues", _result.ParametersValues.ToDictionary(kvp => kvp.Key.ConvertToShortId(), kvp => kvp.Value));
        }
    }
}
