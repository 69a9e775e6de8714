/*
 * Collects usage data in one shared instance: named counters, values, lists and elapsed-time
 * samples in one key-to-object map, plus per-object sequential IDs and a running update counter.
 * IncrementCounter, AddData, AddToList and NextClock all write into the same map, so a key must
 * keep one kind of value, and a clash with an incompatible existing value throws
 * ArgumentException. FirstClock starts the timing for a key so that later NextClock calls can
 * measure gaps. Reset clears every map and the counter, so ID numbering and counting start over.
 */
using System;
using System.Collections.Generic;
using Melmedex.Utilities;
using System.Collections;
using Melmedex.DesignXplorer.DataModel;
using System.Linq;
namespace Melmedex.DesignXplorer.Commands.Apip
{
    public sealed class DataAccumulator : Singleton<DataAccumulator>, IEnumerable<KeyValuePair<string, object>>
    {

        /// <summary>
        /// Pre-incremented by NextUpdateCounter, so the first call after a reset returns 1.
        /// </summary>
        int _updateCounter=0;
        readonly Dictionary<string, object> _data = new Dictionary<string, object>();
        /// <summary>
        /// Last clock time per key, kept apart from the data map so NextClock can store its list of
        /// durations under the same key.
        /// </summary>
        readonly Dictionary<string, DateTime> _dataTime = new Dictionary<string, DateTime>();
        /// <summary>
        /// Maps an object ID to a small sequential number; numbering is per map, so context IDs and
        /// model IDs count independently.
        /// </summary>
        readonly Dictionary<string, int> _parametricContextID = new Dictionary<string, int>();
        readonly Dictionary<string, int> _modelID = new Dictionary<string, int>();

        DataAccumulator()
        { }

        public void ResetUpdateCounter()
        {
            _updateCounter = 0;
        }

        public int NextUpdateCounter()
        {
            return ++_updateCounter;
        }

        public int UpdateCounter => _updateCounter;

        public void IncrementCounter(string dataKey, int increment = 1)
        {
            object obj;
            if (_data.TryGetValue(dataKey, out obj))
            {
                // Only a boxed int passes; a key holding null or another type throws. A missing
                // key starts at 0, so IncrementCounter("k", 2) on an empty map stores 2.
                if (!(obj is int))
                    throw new ArgumentException(string.Format("The key '{0}' is already associated to data of the {1} type, this key cannot be used to store a counter value.", dataKey, obj?.GetType().ToString()), "dataKey");
            }
            else
                obj = 0;
            _data[dataKey] = (int)obj + increment;
        }

        public void AddData(string dataKey, object dataValue, bool overwriteIsNotPermitted = true)
        {
            object obj;
            // With the default flag, re-adding an equal value (by object.Equals, so two boxed 5s
            // match) is allowed and only a different value throws; passing false always
            // overwrites.
            if (overwriteIsNotPermitted && _data.TryGetValue(dataKey, out obj) && !object.Equals(obj, dataValue))
                throw new ArgumentException(string.Format("The key '{0}' is already associated to data equals to {1}, this key cannot be used to store another value.", dataKey, obj?.ToString()), "dataKey");

            _data[dataKey] = dataValue;
        }

        public void ResetCounter(string dataKey, int initialValue = 0)
        {
            _data[dataKey] = initialValue;
        }

        public void Reset()
        {
            _data.Clear();
            _dataTime.Clear();
            _parametricContextID.Clear();
            _modelID.Clear();
            ResetUpdateCounter();
        }

        public void FirstClock(string dataKey, DateTime time)
        {
            _dataTime[dataKey] = time;
        }

        public void NextClock(string dataKey, DateTime time)
        {
            DateTime t;
            if (_dataTime.TryGetValue(dataKey, out t))
            {
                // Stores the gap from the previous clock in seconds as a double, appended to a
                // List<double> under the same key; the first call for a key with no earlier time
                // only records the time.
                double time_ms = (time - t).TotalSeconds;
                AddToList(dataKey, time_ms);
            }
            _dataTime[dataKey] = time;
        }

        public void AddToList<T>(string dataKey, T value)
        {
            object obj;
            List<T> l;
            if (_data.TryGetValue(dataKey, out obj))
            {
                // The existing value must be a List<T> of the same T; a List<double> under the key
                // makes AddToList<int> throw.
                l = obj as List<T>;
                if (l == null)
                    throw new ArgumentException(string.Format("The key '{0}' is already associated to a value of the {1} type, this key cannot be used to store a list of values of the {2} type.", dataKey, obj?.GetType().ToString(), typeof(T).ToString()), "dataKey");
            }
            else
            {
                l = new List<T> ();
                _data.Add(dataKey, l);
            }
            l.Add(value);
        }

        public string GetContextID(ParametricContextDataObject contextObj)
        {
            int contextID;
            if (_parametricContextID.TryGetValue(contextObj.ID, out contextID))
                return contextID.ToString();

            // A new ID is the largest existing one plus one, starting at 1: with 1 and 2 already
            // given, the next object gets 3. A known object keeps its number.
            contextID = 0;
            if (_parametricContextID.Values.Count > 0)
                contextID = _parametricContextID.Values.Max();
            ++contextID;
            _parametricContextID.Add(contextObj.ID, contextID);
            return contextID.ToString();
        }

        public string GetModelID(ModelDataObject modelObj)
        {
            int contextID;
            if (_modelID.TryGetValue(modelObj.ID, out contextID))
                return contextID.ToString();

            contextID = 0;
            if (_modelID.Values.Count > 0)
                contextID = _modelID.Values.Max();
            ++contextID;
            _modelID.Add(modelObj.ID, contextID);
            return contextID.ToString();
        }

        public IEnumerator<KeyValuePair<string, object>> GetEnumerator()
        {
            // Only the data map is enumerated; clock times and the ID maps are not.
            return _data.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
