/*
 * Dictionary that serializes its entries as a list of key/value pairs and rebuilds itself after
 * deserialization completes. GetObjectData writes the pairs under one name. The deserialization
 * constructor only stores the SerializationInfo and that list; the IDeserializationCallback
 * handler later adds the entries, and falls back to an item-by-item layout when no list was read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Melmedex.ACT.Core.Utilities
{

    /// <summary>
    /// Serializable Dictionary.
    /// </summary>
    /// <typeparam name="TKey"></typeparam>
    /// <typeparam name="TVal"></typeparam>
    [Serializable]
    public class SerializableDictionary<TKey, TVal> : Dictionary<TKey, TVal>, IDeserializationCallback
    {
        private SerializationInfo _serializationInfo;
        private List<KeyValuePair<TKey, TVal>> _internalList;

        public SerializableDictionary()
        {
        }
        public SerializableDictionary(IDictionary<TKey, TVal> dictionary)
            : base(dictionary)
        {
        }
        public SerializableDictionary(IEqualityComparer<TKey> comparer)
            : base(comparer)
        {
        }
        public SerializableDictionary(int capacity)
            : base(capacity)
        {
        }
        public SerializableDictionary(IDictionary<TKey, TVal> dictionary, IEqualityComparer<TKey> comparer)
            : base(dictionary, comparer)
        {
        }
        public SerializableDictionary(int capacity, IEqualityComparer<TKey> comparer)
            : base(capacity, comparer)
        {
        }

        #region IDeserializationCallback Members

        /// <summary>
        /// Entries are added here rather than in the constructor, so keys are fully deserialized
        /// objects when they are hashed. Instances not built by the serialization constructor have
        /// no stored info and return at once.
        /// </summary>
        void IDeserializationCallback.OnDeserialization(object sender)
        {
            if (_serializationInfo == null) return;
            if (_internalList != null)
            {
                foreach (var pair in _internalList)
                {
                    Add(pair.Key, pair.Value);
                }
            }
            else
            {
                // Fallback layout: a count, then one key and one value per index. When reading
                // those separate entries throws, one KeyValuePair per index is read instead.
                var itemCount = _serializationInfo.GetInt32("ItemCount");
                for (var i = 0; i < itemCount; i++)
                {
                    try
                    {
                        var key = (TKey)_serializationInfo.GetValue(string.Format("ItemKey{0}", i), typeof(TKey));
                        var val = (TVal)_serializationInfo.GetValue(string.Format("ItemValue{0}", i), typeof(TVal));
                        Add(key, val);

                    }
                    catch
                    {
                        var pair = (KeyValuePair<TKey, TVal>)_serializationInfo.GetValue(string.Format("Item{0}", i), typeof(KeyValuePair<TKey, TVal>));
                        Add(pair.Key, pair.Value);
                    }

                }
            }

            // Clearing the stored info makes any later callback a no-op, so entries are not added
            // twice.
            _serializationInfo = null;

        }

        #endregion
        /// <summary>
        /// Does not pass info to the base constructor, so the dictionary starts empty with the
        /// default key comparer and is filled in OnDeserialization. If reading the list fails, it
        /// stays null and the fallback layout is used.
        /// </summary>
        protected SerializableDictionary(SerializationInfo info, StreamingContext context) 
        {
            _serializationInfo = info;
            try
            {
                _internalList = (List<KeyValuePair<TKey, TVal>>)info.GetValue("Values", typeof(List<KeyValuePair<TKey  , TVal>>));
            }
            catch
            {
            }
        }
        public override void GetObjectData(SerializationInfo info, StreamingContext context) 
        {
            try
            {
                info.AddValue("Values", this.ToList());
            }
            catch (Exception exception)
            {
                System.Console.WriteLine(exception.StackTrace); 
            }
        }

    }


}
