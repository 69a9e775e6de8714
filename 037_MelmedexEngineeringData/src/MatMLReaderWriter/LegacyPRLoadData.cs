using System.Collections.Generic;

using Melmedex.EngineeringData.DataProvider.Attributes;
using Melmedex.EngineeringData.DataProvider.Interfaces;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Utilities;
using Melviren.TabularData;

namespace Melmedex.EngineeringData.MatMLReaderWriter
{
    /// <summary>
    /// This is a property in the older layout. Qualifiers of undefined type are keyed by their raw
    /// value instead of kept in a list, and the name can be overridden.
    /// </summary>
    public class LegacyPRLoadData : PRLoadData
    {
        #region Members

        protected bool _hasOverridenName, _isSuppressed;
        protected string _measurementTechId = string.Empty;
        protected string _overridenName = string.Empty;

        //legacy qualifiers indexed by their raw qualifier value.
        protected Dictionary<string, QualifierLoadData> _undefinedTypeQualifiers = new Dictionary<string, QualifierLoadData>();


        #endregion

        #region Constructor

        internal LegacyPRLoadData(MaterialLoadData parentMaterialData, ThreadSafeWorkItem readFunction,
            ThreadSafeWorkItem createFunction, CustomXmlTextReader reader, int index)
            : base(parentMaterialData, readFunction, createFunction, reader, index)
        {

        }

        #endregion

        #region IMetadata Implementation

        /// <summary>
        /// This property indicates whether the associated Parameter should be suppressed.
        /// This member is only relevant to legacy parameters.
        /// </summary>
        public bool IsSuppressed
        {
            get { return _isSuppressed; }
            set { _isSuppressed = value; }
        }

        public override string Name
        {
            get
            {
                // Once OverrideName has been called, the override replaces both Details.Name and
                // AppendName.
                if (_hasOverridenName)
                    return _overridenName;
                else
                    return base.Name;
            }
        }

        public string MeasurementTechniqueId
        {
            get { return _measurementTechId; }
            set { _measurementTechId = value; }
        }

        #endregion        

        #region Methods

        public override void AddQualifierLD(QualifierLoadData qData)
        {
            // Undefined qualifiers are kept only in the dictionary here, never in the base unknown
            // list, with the first one for each raw value winning. A null raw value would throw as
            // a dictionary key.
            if (qData.QualifierEnum == MatMLXmlTextReader.Qualifier.TYPE_UNDEFINED)
            {
                if (!_undefinedTypeQualifiers.ContainsKey(qData.QualifierRawValue))
                    _undefinedTypeQualifiers.Add(qData.QualifierRawValue, qData);
            }
            else
                base.AddQualifierLD(qData);
        }
        public override QualifierLoadData GetQualifierLD(MatMLXmlTextReader.Qualifier qEnum)
        {
            // This returns null instead of throwing like the base class does. Callers should use
            // GetUndefinedQualifierLD to read these.
            if (qEnum == MatMLXmlTextReader.Qualifier.TYPE_UNDEFINED)
                return null;
            return base.GetQualifierLD(qEnum);
        }

        /// <summary>
        /// Retrieves legacy qualifier data information based on the Identifier attribute value.
        /// This method is only useful for legacy qualifier implementation.
        /// </summary>
        /// <param name="rawValue">The Identifier attribute value provided in MatML file.</param>
        public QualifierLoadData GetUndefinedQualifierLD(string rawValue)
        {
            if (_undefinedTypeQualifiers.ContainsKey(rawValue))
                return _undefinedTypeQualifiers[rawValue];
            else
                return null;
        }

        /// <summary>
        /// Indicates a qualified parameter has data, for the provided qualifier value, 
        /// which it persisted the data even when the live qualifier is no longer satisfied by the provided data.  
        /// Thus, when the qualifier once again satisfies the value, the data is manifest.
        /// </summary>
        /// <param name="rawValue">The Identifier attribute value provided in MatML file.</param>
        public bool ContainsUndefinedTypeQualifierLD(string rawValue)
        {
            return _undefinedTypeQualifiers.ContainsKey(rawValue);
        }

        /// <summary>
        /// Enables the caller to remove the actual QualifierData from the XmlDataContainer.
        /// </summary>
        /// <param name="rawValue">The Identifier attribute value provided in MatML file.</param>
        public void RemoveUndefinedTypeQualifierLD(string rawValue)
        {
            if (ContainsUndefinedTypeQualifierLD(rawValue))
                _undefinedTypeQualifiers.Remove(rawValue);
        }

        /// <summary>
        /// Retrieves legacy qualifier data information based on index value.
        /// This method is only useful for legacy qualifier implementation.
        /// </summary>
        /// <param name="index">Zero-based index of QualifierLoadData object accessible in keys collection of the dictionary.</param>
        public QualifierLoadData GetUndefinedQualifierLD(int index)
        {
            // The index follows the dictionary's key enumeration order, and the cost grows with
            // the index. An index out of range, including a negative one, returns null.
            int i = 0;

            foreach (string key in _undefinedTypeQualifiers.Keys)
            {
                if (i == index)
                    return _undefinedTypeQualifiers[key];
                i++;
            }
            return null;
        }

        public void OverrideName(string newName)
        {
            _hasOverridenName = true;
            _overridenName = newName;
        }

        #endregion

        #region Properties
        /// <summary>
        /// This lists known qualifiers first and then legacy undefined ones. QualifierCount counts
        /// the same two sets.
        /// </summary>
        public override IEnumerable<QualifierLoadData> AllQualifiers
        {
            get
            {
                foreach (var item in _QualifierMap.Values)
                {
                    yield return item;
                }
                foreach (var item in _undefinedTypeQualifiers.Values)
                {
                    yield return item;
                }
            }
        }

        public override int QualifierCount
        {
            get
            {
                return _QualifierMap.Count + _undefinedTypeQualifiers.Count;
            }
        }

        public int UndefinedQualifierCount
        {
            get
            {
                return _undefinedTypeQualifiers.Count;
            }
        }
        #endregion
    }
}
