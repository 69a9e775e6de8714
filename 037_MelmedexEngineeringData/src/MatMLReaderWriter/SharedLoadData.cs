/*
 * Holds the state shared by the load objects of one MatML parse. This includes detail dictionaries
 * keyed by id, the per-material load data list with its completion count, the thread load data
 * list, a FIFO queue of work items, default materials, and the load-complete and load-failed
 * flags. Each collection has its own lock object, so unrelated updates do not wait on each other.
 * LoadComplete becomes true only after MaterialLDListPopulated is set and the count of completed
 * materials equals the list size. A task failure or AbortLoad sets LoadFailed, after which
 * NewThreadLoadData hands out no more thread data.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.DataProvider;
using Melmedex.EngineeringData.Core;
using Melmedex.Addins.Infrastructure.Threading;
using Melmedex.EngineeringData.Utilities;
using Melmedex.EngineeringData.Mixture;

namespace Melmedex.EngineeringData.MatMLReaderWriter
{
    public class SharedLoadData
    {
        protected MatMLSaxData _data;

        protected readonly object _threadLDListLock = new object();
        protected List<ThreadLoadData> _threadLDList = new List<ThreadLoadData>();
        protected bool _loadComplete;
        protected bool _loadFailed;

        protected Dictionary<string, PADetails> _paDetailsDict = new Dictionary<string, PADetails>();
        protected readonly object _paDetailsDictLock = new object();
        protected bool _paDetailsLoadComplete;

        protected Dictionary<string, PRDetails> _prDetailsDict = new Dictionary<string, PRDetails>();
        protected readonly object _prDetailsDictLock = new object();
        protected bool _prDetailsLoadComplete;

        protected Dictionary<string, DSDetails> _dsDetailsDict = new Dictionary<string, DSDetails>();
        protected readonly object _dsDetailsDictLock = new object();
        protected bool _dsDetailsLoadComplete;

        /// <summary>
        /// Holds the material load data created by the factory methods; its size is what the
        /// completion count is compared against.
        /// </summary>
        protected List<MaterialLoadData> _materialLoadDataList = new List<MaterialLoadData>();
        internal readonly object MaterialLoadDataListLock = new object();
        protected bool _materialLDListPopulated;

        /// <summary>
        /// Number of CompleteMaterialLoadData calls so far.
        /// </summary>
        protected int _completedMaterials;
        protected readonly object _completedMaterialsLock = new object();

        protected bool _namedMaterialFound;

        internal readonly object DatumLock = new object();
        protected readonly object _targetMaterialCollLock = new object();

        protected Dictionary<string, IMaterial> _defaultMaterialDict = new Dictionary<string, IMaterial>();
        protected readonly object _defaultMaterialDictLock = new object();

        protected int _materialDataDepth;

        protected Queue<MatMLThreadSafeWorkItemData> _workItemQueue = new Queue<MatMLThreadSafeWorkItemData>();
        protected readonly object _workItemQueueLock = new object();

        internal SharedLoadData(MatMLSaxData data)
        {
            _data = data;
        }

        /// <summary>
        /// Returns a copy taken under the lock, so callers can iterate it while other threads keep
        /// adding.
        /// </summary>
        public List<MaterialLoadData> MaterialLoadDataList
        {
            get 
            { 
                lock (MaterialLoadDataListLock) 
                { 
                    return new List<MaterialLoadData>(_materialLoadDataList); 
                } 
            }
        }

        public bool PRDetailsLoadComplete
        {
            get { return _prDetailsLoadComplete; }
            set { _prDetailsLoadComplete = value; }
        }

        public bool PADetailsLoadComplete
        {
            get { return _paDetailsLoadComplete; }
            set { _paDetailsLoadComplete = value; }
        }

        public bool DSDetailsLoadComplete
        {
            get { return _dsDetailsLoadComplete; }
            set { _dsDetailsLoadComplete = value; }
        }

        public MatMLSaxData Data
        {
            get { return _data; }
        }

        public int ActiveThreads
        {
            get
            {
                lock (_threadLDListLock)
                {
                    return _threadLDList.Count;
                }
            }
        }

        public bool LoadComplete
        {
            get { return _loadComplete; }
        }

        public bool LoadFailed
        {
            get { return _loadFailed; }
            set { _loadFailed = value; }
        }

        /// <summary>
        /// Returns the live list without taking the lock, unlike MaterialLoadDataList.
        /// </summary>
        public List<MaterialLoadData> debug_MaterialLDList
        {
            get { return _materialLoadDataList; }
        }

        public Dictionary<string, IMaterial> DefaultMaterialDict
        {
            get { return _defaultMaterialDict; }
        }

        public List<ThreadLoadData> ThreadLoadDataList
        {
            get { return _threadLDList; }
        }

        public int WorkQueueCount
        {
            get
            {
                lock (_workItemQueueLock)
                {
                    return _workItemQueue.Count;
                }
            }
        }

        public int CompletedMaterialCount
        {
            get
            {
                lock (MaterialLoadDataListLock)
                {
                    return _completedMaterials;
                }
            }
        }

        public bool NamedMaterialFound
        {
            get { return _namedMaterialFound; }
            set { _namedMaterialFound = value; }
        }

        public int MaterialDataDepth
        {
            get { return _materialDataDepth; }
            set { _materialDataDepth = value; }
        }

        /// <summary>
        /// The setter takes the list lock and then the completion lock, the same order
        /// CheckAllMaterialsCompleted uses. It does not re-check completion, so LoadComplete turns
        /// true only on a later CompleteMaterialLoadData or CheckAllMaterialsCompleted call.
        /// </summary>
        public bool MaterialLDListPopulated
        {
            get { return _materialLDListPopulated;}
            set
            {
                lock (MaterialLoadDataListLock)
                {
                    lock (_completedMaterialsLock)
                    {
                        _materialLDListPopulated = value;
                    }
                }
            }
        }

        /// <summary>
        /// The result is not added to the thread list, so ActiveThreads does not count it and
        /// AbortLoad does not reach it.
        /// </summary>
        public MetadataLoadData NewMetaLoadData(CustomXmlTextReader reader, ThreadWrapper thread)
        {
            return new MetadataLoadData(
                this,
                thread,
                reader);
        }

        /// <summary>
        /// Returns null once the load has failed. The index is the list count before the add, so
        /// the first worker gets 0 and the second gets 1. The flag check and the add happen under
        /// one lock, so no worker is added after AbortLoad has set LoadFailed under that same lock.
        /// </summary>
        public ThreadLoadData NewThreadLoadData(
            ThreadedLoadDataStart task1,
            ThreadedLoadDataStart task2,
            CustomXmlTextReader reader)
        {
            lock (_threadLDListLock)
            {
                if (_loadFailed)
                    return null;

                int index = _threadLDList.Count;
                ThreadWrapper thread = MatMLThreadableDataBase.NewThread();
                ThreadLoadData tLD = new ThreadLoadData(this, thread, index, reader, task1, task2);
                _threadLDList.Add(tLD);

                return tLD;
            }
        }

        /// <summary>
        /// Virtual so a subclass can create a different MaterialLoadData type; each object made
        /// here is registered in the list that completion is counted against.
        /// </summary>
        public virtual MaterialLoadData NewMaterialLoadData(
            ThreadSafeWorkItem readFunction,
            ThreadSafeWorkItem finalizeFunction,
            CustomXmlTextReader reader)
        {
            MaterialLoadData mLD = new MaterialLoadData(this, readFunction, finalizeFunction, reader);
            AddMaterialLoadDataToList(mLD);

            return mLD;
        }

        /// <summary>
        /// A repeated id throws InvalidFormatException and leaves the first entry in place; the
        /// lock lets concurrent callers add safely against each other.
        /// </summary>
        public void AddPADetails(PADetails details)
        {
            lock (_paDetailsDictLock)
            {
                if (_paDetailsDict.ContainsKey(details.Id))
                {
                    throw new InvalidFormatException("Multiple Parameter Details with id = " + details.Id);
                }

                _paDetailsDict.Add(details.Id, details);
            }
        }

        public void AddPRDetails(PRDetails details)
        {
            lock (_prDetailsDictLock)
            {
                if (_prDetailsDict.ContainsKey(details.Id))
                {
                    throw new InvalidFormatException("Multiple Property Details with id = " + details.Id);
                }

                _prDetailsDict.Add(details.Id, details);
            }
        }

        /// <summary>
        /// Same duplicate rule as AddPADetails, keyed on DSDetails.ID.
        /// </summary>
        public void AddDSDetails(DSDetails details)
        {
            lock (_dsDetailsDictLock)
            {
                if (_dsDetailsDict.ContainsKey(details.ID))
                {
                    throw new InvalidFormatException("Multiple Source Details with id = " + details.ID);
                }

                _dsDetailsDict.Add(details.ID, details);
            }
        }

        /// <summary>
        /// A true result is final. Once PADetailsLoadComplete is set, the dictionary is read
        /// without the lock, and a missing id returns true with null details. Before that, false
        /// means the id is not there yet. For example, an id "p1" that is added later returns false
        /// now and true after it is added.
        /// </summary>
        public bool GetPADetails(string id, out PADetails details)
        {
            details = null;
            if (_paDetailsLoadComplete)
            {
                if (_paDetailsDict.ContainsKey(id))
                {
                    details = _paDetailsDict[id];
                }
                return true;
            }

            lock (_paDetailsDictLock)
            {
                if (!_paDetailsDict.ContainsKey(id))
                {
                    details = null;
                    return false;
                }

                details = _paDetailsDict[id];
                return true;
            }
        }

        /// <summary>
        /// Same scheme as GetPADetails, using PRDetailsLoadComplete.
        /// </summary>
        public bool GetPRDetails(string id, out PRDetails details)
        {
            details = null;
            if (_prDetailsLoadComplete)
            {
                if (_prDetailsDict.ContainsKey(id))
                {
                    details = _prDetailsDict[id];
                }
                return true;
            }

            lock (_prDetailsDictLock)
            {
                if (!_prDetailsDict.ContainsKey(id))
                {
                    details = null;
                    return false;
                }

                details = _prDetailsDict[id];
                return true;
            }
        }

        /// <summary>
        /// Same scheme as GetPADetails, using DSDetailsLoadComplete.
        /// </summary>
        public bool GetDSDetails(string id, out DSDetails details)
        {
            details = null;
            if (_dsDetailsLoadComplete)
            {
                if (_dsDetailsDict.ContainsKey(id))
                {
                    details = _dsDetailsDict[id];
                }
                return true;
            }

            lock (_dsDetailsDictLock)
            {
                if (!_dsDetailsDict.ContainsKey(id))
                {
                    details = null;
                    return false;
                }

                details = _dsDetailsDict[id];
                return true;
            }
        }

        /// <summary>
        /// Adds under the list lock, like the getters.
        /// </summary>
        public void AddMaterialLoadDataToList(MaterialLoadData mData)
        {
            lock (MaterialLoadDataListLock)
            {
                _materialLoadDataList.Add(mData);
            }
        }

        /// <summary>
        /// The lock serializes adds from concurrent completions to the target collection, which is
        /// read from Data.
        /// </summary>
        public void AddMaterialToTargetColl(IMaterial material)
        {
            lock (_targetMaterialCollLock)
            {
                Data.TargetMaterialColl.Add(material);
            }
        }

        /// <summary>
        /// A repeated key throws and keeps the first material.
        /// </summary>
        public void AddDefaultMaterial(string key, IMaterial material)
        {
            lock (_defaultMaterialDictLock)
            {
                if (_defaultMaterialDict.ContainsKey(key))
                {
                    throw new Exception("Duplicate default material for : " + key);
                }

                _defaultMaterialDict.Add(key, material);
            }
        }

        public void EnqueueWorkItem(MatMLThreadSafeWorkItemData workItem)
        {
            lock (_workItemQueueLock)
            {
                _workItemQueue.Enqueue(workItem);
            }
        }

        /// <summary>
        /// Returns null on an empty queue instead of throwing, so callers can poll; items come out
        /// in the order they were enqueued.
        /// </summary>
        public MatMLThreadSafeWorkItemData DequeueWorkItem()
        {
            lock (_workItemQueueLock)
            {
                if (_workItemQueue.Count == 0)
                    return null;

                return _workItemQueue.Dequeue();
            }
        }

        /// <summary>
        /// Increments the count under its own lock, then checks whether it now matches the list
        /// size.
        /// </summary>
        public void CompleteMaterialLoadData(MaterialLoadData mData)
        {
            lock (_completedMaterialsLock)
            {
                _completedMaterials++;
            }

            CheckAllMaterialsCompleted();
        }

        /// <summary>
        /// Returns early until the list is marked populated, because a partly built list could
        /// match the count too soon. Example: with three entries, the first and second completions
        /// leave LoadComplete unset, and the third makes 3 equal 3 and sets it. After that it stays
        /// true.
        /// </summary>
        public void CheckAllMaterialsCompleted()
        {
            if (!_materialLDListPopulated)
                return;

            lock (MaterialLoadDataListLock)
            {
                lock (_completedMaterialsLock)
                {
                    if (_loadComplete)
                        return;
                    if (_completedMaterials == _materialLoadDataList.Count)
                    {
                        _loadComplete = true;
                    }
                }
            }
        }

        /// <summary>
        /// With a single-material target, the completed material is passed together with the target
        /// to UtilHelper.CloneMaterialWithDataTransferID; otherwise it is added to the target
        /// collection under that collection's lock.
        /// </summary>
        public void AddCompletedMaterialToTarget(MaterialLoadData mData)
        {
            if (Data.IsMaterialRead)
            {
                UtilHelper.CloneMaterialWithDataTransferID(Data.TargetMaterial, mData.Material);
            }
            else
            {
                AddMaterialToTargetColl(mData.Material);
            }
        }

        /// <summary>
        /// Sets LoadFailed and calls Abort on each thread load data while holding the thread list
        /// lock, so no new entry can be added during the loop.
        /// </summary>
        public void AbortLoad()
        {
            lock (_threadLDListLock)
            {
                _loadFailed = true;
                for (int i = 0; i < _threadLDList.Count; i++)
                {
                    _threadLDList[i].Abort();
                }
            }
        }
    }
}
