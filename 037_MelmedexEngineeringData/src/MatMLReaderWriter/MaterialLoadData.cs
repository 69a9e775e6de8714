using System;
using System.Collections.Generic;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Utilities;
using Melmedex.EngineeringData.Core;

namespace Melmedex.EngineeringData.MatMLReaderWriter
{
    /// <summary>
    /// MaterialLoadData derives from MatMLThreadSafeWorkItemData, since the loading is finished in parallel
    /// to reduce the loading time. MaterialLoadData is the parent object for each Paramterized Propery(PRLoadData).
    /// Each PRLoadData contains a reference to the parent MaterialLoadData. MaterialLoadData also contains a
    /// reference to the Material object created for the loading material. MaterialLoadData also maintains a list of 
    /// Default Material Flags.
    /// </summary>

    public class MaterialLoadData : MatMLThreadSafeWorkItemData
    {
        #region Protected Members

        /// <summary>
        /// Set only by FlagPRListFilled under CompleteCreateLock; until it is true,
        /// CompletePropertyCreate never reports completion, because the property list may still
        /// grow.
        /// </summary>
        protected bool _prListFilled;
        /// <summary>
        /// Dictionary of key- Id of the glossary member and value-member name.
        /// Example: <Member MemberId="ID_Q8W9CD">
        ///            <Name>ABC</Name>
        ///          </Member>
        /// In the above definition, "ID_Q8W9CD" is the key and "ABC" is the value.
        /// </summary>
        protected Dictionary<string, KeyValuePair<string, string>> _glossary;
        /// <summary>
        /// List of paramterized property loaded as is
        /// eg: Density is one object in the list while
        /// density with "Density at Temperature TT" is another.
        /// </summary>
        protected List<PRLoadData> _prLoadDataList = new List<PRLoadData>();
        /// <summary>
        /// The list of PRLoadData grouped by the material property type.
        /// </summary> 
        protected Dictionary<string, List<PRLoadData>> _prLoadDataDict = new Dictionary<string, List<PRLoadData>>();
        /// <summary>
        /// Materials instance loaded from the file. 
        /// </summary>
        protected IMaterial _material;
        /// <summary>
        /// Guards only the read in GetGlossaryItem; SetGlossary assigns the field without taking
        /// this lock.
        /// </summary>
        protected readonly object _glossaryLock = new object();
        protected List<string> _defaultMaterialFlags = new List<string>();
        /// <summary>
        /// Flag to say the material is to be ignored.
        /// </summary>
        protected bool _ignoreMaterial;
        /// <summary>
        /// Counts CompletePropertyCreate calls and is compared with _prLoadDataList.Count; it is
        /// read and changed only under CompleteCreateLock.
        /// </summary>
        protected int _completeCreateCount = 0;
        protected bool _propertyCreateComplete = false;

        #endregion

        #region Constructor

        internal MaterialLoadData(SharedLoadData sharedData, ThreadSafeWorkItem readFunction, ThreadSafeWorkItem finalizeFunction, CustomXmlTextReader reader)
            : base(sharedData, readFunction, finalizeFunction, reader)
        {
            // Every load data owns a fresh material object from construction, even one later
            // flagged with IgnoreMaterial.
            this._material = new MaterialClass();
        }

        #endregion

        #region Public Members

        /// <summary>
        /// Returns true if the glossary is not null else false.
        /// </summary>
        public bool HasGlossary
        {
            get { return _glossary != null; }
        }

        /// <summary>
        /// Flag to say prList is loaded or not.
        /// </summary>
        public bool PRListFilled
        {
            get { return _prListFilled; }
        }

        /// <summary>
        /// Flag to say if the Material needs to ignored or not since it already exists.
        /// </summary>
        public bool IgnoreMaterial
        {
            get { return _ignoreMaterial; }
            set { _ignoreMaterial = value; }
        }

        /// <summary>
        /// Material instance created for the current loading material. 
        /// </summary>
        public IMaterial Material
        {
            get { return _material; }
        }

        /// <summary>
        /// Thread safe copy of the current PRLoadData list.
        /// </summary>
        /// <remarks>
        /// This property is thread safe.
        /// </remarks>
        public List<PRLoadData> PRLoadDataList
        {
            get
            {
                List<PRLoadData> prLoadDataList;

                lock (this.PRLoadDataListLock)
                {
                    // Copies the list under the lock so callers can enumerate while other threads
                    // keep adding entries.
                    prLoadDataList = new List<PRLoadData>(_prLoadDataList);
                }

                return prLoadDataList;
            }
        }

        /// <summary>
        /// List of currently loaded PRLoadData grouped by material property name.
        /// e.g. Density- Density, Density at Temperature TI, Density at Temperature T2 etc...
        /// </summary>
        public Dictionary<string, List<PRLoadData>> PRLoadDataDict
        {
            // Returns the live dictionary, not a copy; it is empty until CreatePRLoadDataDict has
            // run.
            get { return _prLoadDataDict; }
        }

        /// <summary>
        /// 
        /// This gives the values when all variable data has been fully instantiated, meaning when CompletePropertyCreate has been called.
        /// 
        /// </summary>
        public IEnumerable<IMaterialProperty> FinalizedMaterialProperties
        {
            get
            {
                foreach (List<PRLoadData> pList in _prLoadDataDict.Values)
                {
                    // Only the first entry of each group is yielded, so each property type name
                    // appears once even when several entries share it.
                    yield return (pList[0]).MaterialProperty;
                }
            }
        }

        public IEnumerable<KeyValuePair<string, string>> FinalGlossaryMap
        {
            get
            {
                // Throws if SetGlossary was never called or was given null; check HasGlossary
                // first.
                foreach (string key in _glossary.Keys)
                    yield return new KeyValuePair<string, string>(key, _glossary[key].Value);
            }
        }
        #endregion

        #region Virtual Public Methods

        /// <summary>
        /// Constructs and returns a PRLoadData object. Adds it to the list of loaded properties locally.  
        /// </summary>
        /// <param name="readFunction"> Loading from a reader function is defined here.</param>
        /// <param name="createFunction">Creating the material is defiend here.</param>
        /// <param name="reader">Reader instance to load the parameterized property.</param>
        public virtual PRLoadData NewPRLoadData(ThreadSafeWorkItem readFunction, ThreadSafeWorkItem createFunction, CustomXmlTextReader reader)
        {
            // The current count becomes the new entry's index, so indexes follow insertion order:
            // the first is 0, the third is 2.
            PRLoadData prLoadData;
            lock (this.PRLoadDataListLock)
            {
                prLoadData = new PRLoadData(this, readFunction, createFunction, reader, _prLoadDataList.Count);

                // This Add takes PRLoadDataListLock, the same lock under which PRLoadDataList and
                // the completion checks read the list.
                _prLoadDataList.Add(prLoadData);
            }

            return prLoadData;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Map of Glosssary ids with the ID name and the value.
        /// </summary>
        public void SetGlossary(Dictionary<string, KeyValuePair<string, string>> glossary)
        {
            _glossary = glossary;
        }

        /// <summary>
        /// threadsafe method to get the value for the key from the glossary. 
        /// </summary>
        /// <param name="name">Id of the glossary member to look up.</param>
        public KeyValuePair<string, string> GetGlossaryItem(string name)
        {
            KeyValuePair<string, string> returnValue;

            lock (_glossaryLock)
            {
                if (_glossary == null)
                {
                    // An absent glossary and an unknown id both yield a pair of two empty strings,
                    // so callers cannot tell these cases apart.
                    returnValue = new KeyValuePair<string, string>(string.Empty, string.Empty);
                }
                else if (_glossary.ContainsKey(name))
                {
                    returnValue = _glossary[name];
                }
                else
                {
                    returnValue = new KeyValuePair<string, string>(string.Empty, string.Empty);
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Calling this twice appends every entry to its group a second time; it needs each
        /// MaterialProperty to be set already, because TypeName is read from it.
        /// </summary>
        public void CreatePRLoadDataDict()
        {
            // Iterates the list without PRLoadDataListLock, so no further entries may be added
            // while this runs.
            foreach (PRLoadData prLoadData in _prLoadDataList)
            {
                if (!_prLoadDataDict.ContainsKey(prLoadData.MaterialProperty.TypeName))
                {
                    List<PRLoadData> prList = new List<PRLoadData>();
                    prList.Add(prLoadData);
                    _prLoadDataDict.Add(prLoadData.MaterialProperty.TypeName, prList);
                }
                else
                {
                    _prLoadDataDict[prLoadData.MaterialProperty.TypeName].Add(prLoadData);
                }
            }
        }

        /// <summary>
        /// Each created property calls this exactly once; the call that brings the count up to the
        /// list size returns true, so only that caller goes on to finish the material.
        /// </summary>
        public bool CompletePropertyCreate(PRLoadData prLoadData, IMaterialPropertyData prMPData)
        {
            lock(this.CompleteCreateLock)
            {
                _completeCreateCount++;

                // The count is still incremented before this early return, so calls made before
                // the list is filled still count towards the total.
                if (_prListFilled == false)
                {
                    return false;
                }

                // Lock order is CompleteCreateLock, then PRLoadDataListLock, the same as in
                // FlagPRListFilled, which keeps the two methods from deadlocking.
                lock(this.PRLoadDataListLock)
                {
                    if(_completeCreateCount == _prLoadDataList.Count)
                    {
                        _propertyCreateComplete = true;
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Handles the case where every property finished before the list was marked filled;
        /// otherwise no CompletePropertyCreate call would ever report completion.
        /// </summary>
        public void FlagPRListFilled()
        {
            lock(this.CompleteCreateLock)
            {
                _prListFilled = true;

                lock (this.PRLoadDataListLock)
                {
                    if (_completeCreateCount == _prLoadDataList.Count)
                    {
                        this._propertyCreateComplete = true;
                        // Queued here only when all properties already completed; in the other
                        // case the caller that got true from CompletePropertyCreate carries on.
                        this.SharedData.EnqueueWorkItem(this);
                    }
                }
            }
        }

        internal readonly object PRLoadDataListLock = new object();
        internal readonly object CompleteCreateLock = new object();

        #endregion
    }
}
