using System;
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
    /// Holds one property's raw values, qualifiers, occurrence limits and unit details as read from
    /// a MatML file. Entries are filled by SetData, SetDetails and the AddQualifierLD calls, and
    /// are then read back through the IMetaloadData members.
    /// </summary>
    public class PRLoadData : MatMLThreadSafeWorkItemData, IMetaloadData
    {
        #region Members
        #region Protected

        /// <summary>
        /// The owning material also supplies the shared data passed to the base constructor, so it
        /// must not be null.
        /// </summary>
        protected MaterialLoadData _parentMaterialData;
        protected string _ID;
        protected string _DataFormat;
        protected string _DataRaw;
        /// <summary>
        /// This is the position the caller gave this property under its material. It is kept as
        /// given and never changed here.
        /// </summary>
        protected int _index;
        protected PRDetails _PRDetails;
        protected IMaterialProperty _materialProperty;
        /// <summary>
        /// This is set only when the raw data is exactly "-". In that case HasData is also true,
        /// but DataList stays empty.
        /// </summary>
        protected bool _HasDataIsDash;
        protected bool _HasData;

        protected string _AppendFormat = string.Empty;
        protected string _DefinitionAffix = string.Empty;

        /// <summary>
        /// A value of -1 means "not specified", and the Has...Occurrences properties test for it.
        /// Zero is therefore a real limit, not a missing one.
        /// </summary>
        protected int _InitOccurrences = -1;
        protected int _MinOccurrences = -1;
        protected int _MaxOccurrences = -1;
        /// <summary>
        /// An empty string means there is no limit. The setters turn null into empty, so
        /// HasUpperLimit and HasLowerLimit only need to test for empty.
        /// </summary>
        protected string _UpperLimit = string.Empty;
        protected string _LowerLimit = string.Empty;

        protected List<string> _DataList = new List<string>();

        protected string _AppendName = string.Empty;

        /// <summary>
        /// Only one qualifier is kept per known enum value, and the first one added wins.
        /// Qualifiers of undefined type go into _UnknownQualifierColl instead.
        /// </summary>
        protected Dictionary<MatMLXmlTextReader.Qualifier, QualifierLoadData> _QualifierMap = new Dictionary<MatMLXmlTextReader.Qualifier, QualifierLoadData>();
        protected List<QualifierLoadData> _UnknownQualifierColl = new List<QualifierLoadData>();

        protected string _glossaryDefinition = string.Empty;
        protected string _glossarySynonymList = string.Empty;

        protected string _Source = string.Empty;

        protected List<PALoadData> _PALoadDataList = new List<PALoadData>();

        #endregion
        /// <summary>
        /// SetData splits the raw data on this delimiter. It must be set before SetData is called
        /// for the split to use it.
        /// </summary>
        private string _Delimiter = ",";

        #endregion

        #region Constructor

        internal PRLoadData(MaterialLoadData parentMaterialData, ThreadSafeWorkItem readFunction,
            ThreadSafeWorkItem createFunction, CustomXmlTextReader reader, int index)
            : base(parentMaterialData.SharedData, readFunction, createFunction, reader)
        {
            _parentMaterialData = parentMaterialData;
            _index = index;
            _materialProperty = new MaterialPropertyClass();
        }

        #endregion

        #region IMetadata Implementation
        /// <summary>
        /// This property indicates whether the stored data is a dash or not.
        /// </summary>
        public bool DataIsDash
        {
            get { return _HasDataIsDash; }
        }

        /// <summary>
        /// This property indicates whether any data was stored or not.
        /// </summary>
        public bool HasData
        {
            get { return _HasData; }
        }

        /// <summary>
        /// This method indicates whether the qualifier data associated with the IParameter instance is currently qualified.
        /// </summary>
        public bool IsQualified
        {
            // A property counts as qualified only when it holds an ED_VariableType qualifier. No
            // other qualifier affects this.
            get { return _QualifierMap.ContainsKey(MatMLXmlTextReader.Qualifier.ED_VariableType); }
        }
        public bool HasUpperLimit
        {
            get { return !String.IsNullOrEmpty(_UpperLimit); }
        }
        public bool HasLowerLimit
        {
            get { return !String.IsNullOrEmpty(_LowerLimit); }
        }
        /// <summary>
        /// Verifies whether a minimum allowable number of entries limit has been specified.
        /// A return value of false indicates no limit was specified, so defaults to 1 should be used.
        /// </summary>
        public bool HasMinEntries
        {
            // Entry limits are never given here. HasMinEntries and HasMaxEntries always return
            // false, and MinEntries and MaxEntries always return -1.
            get { return false; }
        }
        /// <summary>
        /// Verifies whether a maximum allowable number of entries limit has been specified.
        /// A return value of false indicates no limit was specified, so should be interpreted as Infinity or limit of type.
        /// </summary>
        public bool HasMaxEntries
        {
            get { return false; }
        }
        /// <summary>
        /// Verifies whether a minimum allowable number of occurrences limit has been specified.
        /// A return value of false indicates no limit was specified, so defaults to 1 should be used.
        /// </summary>
        public bool HasInitOccurrences
        {
            get { return InitOccurrences != -1; }
        }
        /// <summary>
        /// Verifies whether a minimum allowable number of occurrences limit has been specified.
        /// A return value of false indicates no limit was specified, so defaults to 1 should be used.
        /// </summary>
        public bool HasMinOccurrences
        {
            get { return MinOccurrences != -1; }
        }
        /// <summary>
        /// Verifies whether a maximum allowable number of occurrences limit has been specified.
        /// A return value of false indicates no limit was specified, so should be interpreted as Infinity or limit of type.
        /// </summary>
        public bool HasMaxOccurrences
        {
            get { return MaxOccurrences != -1; }
        }


        public int Index
        {
            get { return _index; }
        }
        public IMaterialProperty MaterialProperty
        {
            get { return _materialProperty; }
        }
        public virtual string Name
        {
            // Details is null until SetDetails has been called, so reading Name before then
            // throws.
            get { return Details.Name + AppendName; }
        }
        public string AppendName
        {
            get
            {
                return _AppendName;
            }
            set
            {
                if (value == null)
                    _AppendName = string.Empty;
                else
                    _AppendName = value;
            }
        }

        public MetadataDetails Details
        {
            get { return _PRDetails; }
        }

        public List<string> DataList
        {
            get { return _DataList; }
        }

        public string DataFormat
        {
            get
            {
                return _DataFormat;
            }
        }

        public string ID
        {
            get
            {
                return _ID;
            }
            set
            {
                _ID = value;
            }
        }
        public MaterialLoadData ParentMaterialData
        {
            get { return _parentMaterialData; }
        }

        public string AppendFormat
        {
            get
            {
                return _AppendFormat;
            }
            set
            {
                if (value == null)
                    _AppendFormat = string.Empty;
                else
                    _AppendFormat = value;
            }
        }

        public string DefinitionAffix
        {
            get
            {
                return _DefinitionAffix;
            }
            set
            {
                if (value == null)
                    _DefinitionAffix = string.Empty;
                else
                    _DefinitionAffix = value;
            }
        }
        public string Delimiter
        {
            get { return _Delimiter; }
            // A null or empty value is ignored and the current delimiter is kept, because an empty
            // separator would make no sense for a split.
            set
            {
                if (!String.IsNullOrEmpty(value))
                {
                    _Delimiter = value;
                }
            }
        }
        public string Source
        {
            get { return _Source; }
            set
            {
                _Source = value;
            }
        }
        /// <summary>
        /// The raw PAData information parsed, which is used to set the parameter dependencies.
        /// PARentId value is set as the Id of PARLoaddata, and references to the associated PAlD data loads are stored per PAType.
        /// </summary>
        public List<PALoadData> PALoadDataList
        {
            get { return _PALoadDataList; }
        }

        public string UpperLimit
        {
            get
            {
                return _UpperLimit;
            }
            set
            {
                if (value == null)
                    _UpperLimit = string.Empty;
                else
                    _UpperLimit = value;
            }
        }
        public string LowerLimit
        {
            get
            {
                return _LowerLimit;
            }
            set
            {
                if (value == null)
                    _LowerLimit = string.Empty;
                else
                    _LowerLimit = value;
            }
        }
        /// <summary>
        /// Provides the maximum allowable number of entries, if provided.
        /// If value is HasMaxCount() is false, then 1 should be interpreted.
        /// </summary>
        public int MaxEntries
        {
            get { return -1; }
        }
        /// <summary>
        /// Provides the minimum allowable number of entries, if provided.
        /// If value is HasMinCount() is false, then 1 should be interpreted.
        /// </summary>
        public int MinEntries
        {
            get { return -1; }
        }

        /// <summary>
        /// Provides the minimum allowable number of occurrences, if provided.
        /// If value is HasMinOccurrences() is false, then 1 should be interpreted.
        /// </summary>
        public int InitOccurrences
        {
            get { return _InitOccurrences; }
            set
            {
                _InitOccurrences = value;
            }
        }
        /// <summary>
        /// Provides the maximum allowable number of occurrences, if provided.
        /// If value is HasMaxOccurrences() is false, then 1 should be interpreted.
        /// </summary>
        public int MaxOccurrences
        {
            get { return _MaxOccurrences; }
            set
            {
                _MaxOccurrences = value;
            }
        }
        /// <summary>
        /// Provides the minimum allowable number of occurrences, if provided.
        /// If value is HasMinOccurrences() is false, then 1 should be interpreted.
        /// </summary>
        public int MinOccurrences
        {
            get { return _MinOccurrences; }
            set
            {
                _MinOccurrences = value;
            }
        }
        #endregion

        #region IMetaLoadData Implementation
        /// <summary>
        /// A CSV formatted list of possible synonyms associated with the Glossary.
        /// </summary>
        public string GlossarySynonymList
        {
            get { return _glossarySynonymList; }
        }

        /// <summary>
        /// A description of the material Property.
        /// </summary>
        public string GlossaryDefinition
        {
            get { return _glossaryDefinition; }
        }

        #endregion

        #region Methods

        #region IMetaloadData Implementation

        /// <summary>
        /// Allows the caller to add a qualifier object to the metadata container.
        /// This container can determine whether it should persist the qualifier data during loading.
        /// </summary>
        /// <param name="qData">QualifierData loaded by the parameter.</param>
        public virtual void AddQualifierLD(QualifierLoadData qData)
        {
            // Undefined qualifiers are kept in arrival order and compared by reference through
            // Contains, so the same object is never added twice. Known qualifiers keep the first
            // instance added for each enum value.
            if (qData.QualifierEnum == MatMLXmlTextReader.Qualifier.TYPE_UNDEFINED)
            {
                if (!_UnknownQualifierColl.Contains(qData))
                    _UnknownQualifierColl.Add(qData);
            }
            else if (!_QualifierMap.ContainsKey(qData.QualifierEnum))
                _QualifierMap.Add(qData.QualifierEnum, qData);
        }
        /// <summary>
        /// Retrieves a list of unknownqualifier data added to the metadata container.
        /// To enable the persistence of these qualifiers during loading, use self-defining or 
        /// legacy MatMLStateLib's, or use the AddQualifierLD to add a qualifier to the container for the intended
        /// operation.
        /// </summary>
        public virtual List<QualifierLoadData> GetUnknownQualifierLD()
        {
            return _UnknownQualifierColl;
        }

        /// <summary>
        /// Provides qualifier data information based on the enum value, which is compared against and parsed from the 
        /// string value contained in the MatML file.  If it does not exist, null is returned.
        /// </summary>
        /// <param name="qEnum">The enum which is string converted and compared against the "Qualifier" attribute value in MatML.</param>
        public virtual QualifierLoadData GetQualifierLD(MatMLXmlTextReader.Qualifier qEnum)
        {
            // Undefined qualifiers cannot be found by enum value, so they must be read through
            // GetUnknownQualifierLD.
            if (qEnum == MatMLXmlTextReader.Qualifier.TYPE_UNDEFINED)
                throw new NotSupportedException("Must use GetUnknownQualifierLD for MatMLXmlTextReader.Qualifier.TYPE_UNDEFINED");

            if (_QualifierMap.ContainsKey(qEnum))
                return _QualifierMap[qEnum];
            else
                return null;
        }

        /// <summary>
        /// Enables the caller to remove the actual QualifierData from the XmlDataContainer.
        /// </summary>
        public virtual bool RemoveUnknownQualifierLD(QualifierLoadData qData)
        {
            return _UnknownQualifierColl.Remove(qData);
        }

        /// <summary>
        /// Enables the caller to remove the actual QualifierData from the XmlDataContainer.
        /// </summary>
        public virtual void RemoveQualifierLD(MatMLXmlTextReader.Qualifier qEnum)
        {
            if (qEnum == MatMLXmlTextReader.Qualifier.TYPE_UNDEFINED)
                throw new NotSupportedException("Must use RemoveUnknownQualifierLD for MatMLXmlTextReader.Qualifier.TYPE_UNDEFINED");

            if (_QualifierMap.ContainsKey(qEnum))
                _QualifierMap.Remove(qEnum);
        }

        /// <summary>
        /// Indicates a qualified parameter has data, for the provided qualifier value, 
        /// which it persisted the data even when the live qualifier is no longer satisfied by the provided data.  
        /// Thus, when the qualifier once again satisfies the value, the data is manifest.
        /// </summary>
        /// <param name="qEnum">The enum which is string converted and compared against the "Qualifier" attribute value in MatML.</param>
        public virtual bool ContainsQualifierLD(MatMLXmlTextReader.Qualifier qEnum)
        {
            // For TYPE_UNDEFINED, the answer is whether any unknown qualifier exists at all, not
            // whether one particular qualifier exists.
            if (qEnum == MatMLXmlTextReader.Qualifier.TYPE_UNDEFINED)
                return _UnknownQualifierColl.Count > 0;

            return _QualifierMap.ContainsKey(qEnum);
        }

        /// <summary>
        /// Called during the load data routine to set data information.
        /// </summary>
        /// <param name="data"></param>
        /// <param name="format"></param>
        public void SetData(string data, string format)
        {
            //Tracks if parameter has any data (could be a dash)
            _HasData = true;
            _DataRaw = data;
            _DataFormat = format;
            // A dash marks a property that is present but has no value. It returns before the
            // split, so DataList gets nothing added.
            if (data == "-")
            {
                _HasDataIsDash = true;
                return;
            }

            //while we are here, split the _DataRaw int a _DataList or create a list of one value
            string[] vals = _DataRaw.Split(new string[] { Delimiter }, StringSplitOptions.None);
            foreach (var item in vals)
            {
                _DataList.Add(item);
            }
        }
        /// <summary>
        /// Called during the load data routine to set metadata information.
        /// </summary>
        /// <param name="details"></param>
        public void SetDetails(PRDetails details)
        {
            _PRDetails = details;
        }
        public void SetGlossaryData(string definition, string synonymList)
        {
            _glossaryDefinition = definition;
            _glossarySynonymList = synonymList;
        }
        #endregion
        #endregion

        #region Properties
        #region MatML Qualifiers specific

        /// <summary>
        /// This yields only the known qualifiers. Unknown ones come from GetUnknownQualifierLD, and
        /// the legacy subclass adds its own.
        /// </summary>
        public virtual IEnumerable<QualifierLoadData> AllQualifiers
        {
            get
            {
                foreach (var item in _QualifierMap.Values)
                {
                    yield return item;
                }
            }
        }

        public virtual int QualifierCount
        {
            get
            {
                return _QualifierMap.Count;
            }
        }

        #endregion
        #endregion
    }
}
