/*
 * Read-only collection wrappers for field data. DataBlock implements both the generic and the
 * non-generic ICollection on top of an abstract Count and a single Enumerate method, so results
 * such as PropertyField's can be consumed with foreach or cast to IEnumerable or ICollection.
 * ArrayDataBlock supplies the sequence from a plain array.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.ACT.FieldEngine.Core
{
    [Serializable]
    public abstract class DataBlock<T> : ICollection<T>, ICollection
    {
        #region ICollection<T> implementation for fast read-only

        public abstract int Count { get; }

        /// <summary>
        /// Both GetEnumerator implementations delegate here, so a subclass only has to provide this
        /// sequence and Count.
        /// </summary>
        public abstract IEnumerable<T> Enumerate();

        /// <summary>
        /// Reports read-only, and Add, Clear and Remove leave the block unchanged.
        /// </summary>
        public bool IsReadOnly { get { return true; } }

        public bool IsSynchronized { get { return false; } }

        public object SyncRoot { get { return this; } }

        public void Add(T item)
        {
            // Not supported
        }

        public void Clear()
        {
            // Not supported
        }

        public bool Contains(T item)
        {
            return false;
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
        }

        public void CopyTo(Array array, int index)
        {
        }

        public bool Remove(T item)
        {
            // Not supported
            return false;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return Enumerate().GetEnumerator();
        }

        IEnumerator<T> IEnumerable<T>.GetEnumerator()
        {
            return Enumerate().GetEnumerator();
        }

        #endregion
    }

    [Serializable]
    public class ArrayDataBlock<T> : DataBlock<T>
    {
        readonly T[] _data;

        /// <summary>
        /// Keeps the caller's array reference without copying it, so later writes to that array are
        /// visible through the block.
        /// </summary>
        public ArrayDataBlock(T[] data)
        {
            _data = data;
        }

        protected ArrayDataBlock(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base() { }

        public override IEnumerable<T> Enumerate()
        {
            return _data;
        }

        public override int Count
        {
            // Enumerable.Count reads an array's length through ICollection<T> instead of walking
            // the elements.
            get { return _data.Count(); }
        }
    }

}
