/*
 * Holds one parameter value read for a parameterized property: its limits, its raw data split into
 * a list, its entry and occurrence bounds, and its qualifiers keyed by qualifier kind. The
 * constructor fills everything except details and glossary text, which SetDetails and
 * SetGlossaryData supply later. Name reads the details object, so SetDetails must run before Name
 * is used. Count bounds use -1 to mean "not given", and the Has* properties test for that value.
 */
using System;
using System.Collections.Generic;
using Melmedex.EngineeringData.Core;

namespace Melmedex.EngineeringData.MatMLReaderWriter
{
    public class PALoadData : MatMLDataBase, IMetaloadData
    {
        #region Private Members

        PRLoadData _parentLoadData;

        #endregion

        #region Protected Members

        protected string _UpperLimit;
        protected string _LowerLimit;
        protected string _ID;
        protected string _DataRaw;

        protected bool _HasDataIsDash;
        protected bool _HasData;

        protected List<string> _DataList = new List<string>();

        protected PADetails _PADetails;

        protected int _MinEntries = -1;
        protected int _MaxEntries = -1;
        protected int _InitOccurrences = -1;
        protected int _MinOccurrences = -1;
        protected int _MaxOccurrences = -1;

        /// <summary>
        /// The constructor replaces this empty map with the caller's dictionary. That dictionary is
        /// shared rather than copied, so AddQualifierLD also changes the caller's map.
        /// </summary>
        protected Dictionary<MatMLXmlTextReader.Qualifier, QualifierLoadData> _QualifierMap = new Dictionary<MatMLXmlTextReader.Qualifier, QualifierLoadData>();

        protected string _glossaryDefinition = string.Empty;
        protected string _glossarySynonymList = string.Empty;

        protected string _appendName = string.Empty;
        protected string _AppendFormat = string.Empty;

        /// <summary>
        /// This delimiter stays "," when the parent's delimiter is null or empty, because the
        /// Delimiter setter ignores such values.
        /// </summary>
        private string _delimiter = ",";

        #endregion

        #region Constructor

        internal PALoadData(PRLoadData parentLoadData, string id, string lowerLimit, string upperLimit, string data, int minEntries, int maxEntries, int initOccurrences, int minOccurrences, int maxOccurrences, string appendFormat, Dictionary<MatMLXmlTextReader.Qualifier, QualifierLoadData> qualifierMap) : base(parentLoadData.SharedData)
        {
            // Null limits are stored as empty strings, so HasLowerLimit and HasUpperLimit treat
            // null and empty alike, and the limit properties never return null.
            if (lowerLimit == null)
            {
                _LowerLimit = string.Empty;
            }
            else
            {
                _LowerLimit = lowerLimit;
            }

            if (upperLimit == null)
            {
                _UpperLimit = string.Empty;
            }
            else
            {
                _UpperLimit = upperLimit;
            }

            _InitOccurrences = initOccurrences;
            _MinEntries = minEntries;
            _MaxEntries = maxEntries;


            _MinOccurrences = minOccurrences;
            _MaxOccurrences = maxOccurrences;
            _QualifierMap = qualifierMap;            
            _ID = id;
            _parentLoadData = parentLoadData;
            // This must come before SetData below, because SetData splits the raw data on
            // Delimiter. If the order were swapped, the data would always be split on the default
            // ",".
            Delimiter = parentLoadData.Delimiter;

            // For null or empty data, HasData stays false, DataList stays empty and RawData stays
            // null.
            if (!string.IsNullOrEmpty(data))
            {
                SetData(data);
            }

            _AppendFormat = appendFormat;
        }

        #endregion

        #region Public Members

        public bool DataIsDash
        {
            get { return _HasDataIsDash; }
        }

        public bool HasData
        {
            get { return _HasData; }
        }

        public bool IsQualified
        {
            get { return _QualifierMap.Count > 0; }
        }

        public bool HasUpperLimit
        {
            get
            {
                return !string.IsNullOrEmpty(_UpperLimit);

            }
        }

        public bool HasLowerLimit
        {
            get
            {
                return !string.IsNullOrEmpty(_LowerLimit);

            }
        }

        /// <summary>
        /// All five Has* bound checks compare against -1, the value a field keeps when the
        /// constructor receives -1.
        /// </summary>
        public bool HasMinEntries
        {
            get { return _MinEntries != -1; }
        }

        public bool HasMaxEntries
        {
            get { return _MaxEntries != -1; }
        }

        public bool HasInitOccurrences
        {
            get { return _InitOccurrences != -1; }
        }

        public bool HasMinOccurrences
        {
            get { return _MinOccurrences != -1; }
        }

        public bool HasMaxOccurrences
        {
            get { return _MaxOccurrences != -1; }
        }

        public string AppendFormat
        {
            get { return _AppendFormat; }
        }

        public string RawData
        {
            get { return _DataRaw; }
        }

        public string Name
        {
            // The result is the details name followed by the append suffix. For example, a details
            // name "Density" with AppendName "_1" gives "Density_1".
            get { return _PADetails.Name + _appendName; }
        }

        public string AppendName
        {
            get { return _appendName; }
            set { _appendName = value; }
        }

        /// <summary>
        /// This property returns an empty string whatever data was loaded.
        /// </summary>
        public string DataFormat
        {
            get { return string.Empty; }
        }

        public string ID
        {
            get { return _ID; }
        }

        public string UpperLimit
        {
            get { return _UpperLimit; }
        }

        public string LowerLimit
        {
            get { return _LowerLimit; }
        }

        public int MaxOccurrences
        {
            get { return _MaxOccurrences; }
        }

        public int MaxEntries
        {
            get { return _MaxEntries; }
        }

        public int MinEntries
        {
            get { return _MinEntries; }

        }

        public int InitOccurrences
        {
            get { return _InitOccurrences; }
        }

        public int MinOccurrences
        {
            get { return _MinOccurrences; }
        }

        public List<string> DataList
        {
            get { return _DataList; }
        }

        /// <summary>
        /// Details and PADetails return the same object. Details exposes it through the broader
        /// MetadataDetails type.
        /// </summary>
        public MetadataDetails Details
        {
            get { return _PADetails; }
        }

        public PADetails PADetails
        {
            get { return _PADetails; }

        }

        public string Delimiter
        {
            get
            {
                return _delimiter;
            }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    _delimiter = value;
                }
            }
        }

        public MaterialLoadData ParentMaterialData
        {
            get
            {
                // The material is not stored here; it is reached through the parent PRLoadData.
                return this._parentLoadData.ParentMaterialData;                
            }
        }

        public string GlossarySynonymList
        {
            get
            {
                return this._glossarySynonymList;  
            }
        }

        public string GlossaryDefinition
        {
            get
            {
                return this._glossaryDefinition;
            }
        }

        #endregion

        #region Virtual Public Members

        /// <summary>
        /// Adds the current Qualifier to the Qualifier Loaddata map
        /// </summary>
        /// <example>
        /// Example: In this case, the qualifierMap for PALoad contains Testdata and TestPieceid values.
        /// Qualifier Test Data : T
        /// Qualifier TestpieceId: 2
        /// 
        /// <ParameterValue Name="Thermal Conductivity" Format="float">
        ///     <Qualifier Name="Test Data" Value="T" />
        ///     <Qualifier Name="Testpiece Id" Value="2" />
        ///     <Data>222.3,0.24</Data>
        ///     
        /// </ParameterValue>
        /// </example>
        public virtual void AddQualifierLD(QualifierLoadData qData)
        {
            // Only the first qualifier of each kind is kept. A later qualifier of the same kind is
            // dropped without notice.
            if (!_QualifierMap.ContainsKey(qData.QualifierEnum))
            {
                _QualifierMap.Add(qData.QualifierEnum, qData);
            }
        }

        /// <summary>
        /// Qualifier object for the corresponding key.
        /// </summary>
        /// <param name="qEnum">Key to search in the QualifierMap</param>
        /// <returns>QualifierLoaddata if the key exists else null</returns>
        /// <example>
        /// Example: In this case, the qualifierMap for PALoad contains Testdata and TestPieceid values.
        /// Qualifier Test Data : T
        /// Qualifier TestpieceId: 2
        /// 
        /// <ParameterValue Name="Thermal Conductivity" Format="float">
        ///     <Qualifier Name="Test Data" Value="T" />
        ///     <Qualifier Name="Testpiece Id" Value="2" />
        ///     <Data>222.3,0.24</Data>
        ///     
        /// </ParameterValue>
        /// </example>
        public virtual QualifierLoadData GetQualifierLD(MatMLXmlTextReader.Qualifier qEnum)
        {
            // Returns null when no qualifier of that kind was added, so callers must check
            // ContainsQualifierLD or test for null.
            if (_QualifierMap.ContainsKey(qEnum))
            {
                return _QualifierMap[qEnum];
            }
            return null;
        }

        /// <summary>
        /// true if the keys exists else false.
        /// </summary>
        /// <param name="qEnum">Qualifier used to denote context of the property.</param>
        public virtual bool ContainsQualifierLD(MatMLXmlTextReader.Qualifier qEnum)
        {
            return _QualifierMap.ContainsKey(qEnum);
        }
        #endregion

        #region Public Methods

        private void SetData(string data)
        {
            _HasData = true;
            _DataRaw = data;
            // StringSplitOptions.None keeps empty pieces. For example, "222.3,0.24" gives
            // ["222.3", "0.24"], while "222.3,,0.24" gives three entries with an empty middle one.
            string[] dataStrings = _DataRaw.Split(new string[] { Delimiter }, StringSplitOptions.None);
            foreach (string d in dataStrings)
            {
                _DataList.Add(d);
            }

            // Only the first entry is tested, and it must equal "-" exactly. So "-,5" sets
            // DataIsDash, but "5,-" and " -" do not.
            if (dataStrings[0].CompareTo("-") == 0)
            {
                _HasDataIsDash = true;
            }
        }

        public void SetDetails(PADetails details)
        {
            _PADetails = details;
        }

        public void SetGlossaryData(string definition, string synonymList)
        {
            _glossaryDefinition = definition;
            _glossarySynonymList = synonymList;
        }

        public virtual int QualifierCount
        {
            get { return _QualifierMap.Count; }
        }

        /// <summary>
        /// The enumeration reads the live map lazily. Adding a qualifier while a caller is still
        /// iterating makes the Dictionary enumerator throw InvalidOperationException.
        /// </summary>
        public virtual IEnumerable<QualifierLoadData> AllQualifiers
        {
            get
            {
                foreach (QualifierLoadData qLoadData in this._QualifierMap.Values)
                {
                    yield return qLoadData;
                }
            }
        }

        #endregion
    }
}
