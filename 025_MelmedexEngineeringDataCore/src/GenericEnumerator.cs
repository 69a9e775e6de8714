using System;
using System.Collections;
using System.Collections.Generic;
using Melviren.ComponentSystem;

namespace Melmedex.EngineeringData.Core
{
    /// <summary>
    /// Works on a private copy of the list, so the modification check in MoveNext can never fire
    /// for a non-empty source list.
    /// </summary>
    class GenericEnumerator<T> : IEnumeratorCpp,IEnumerator<T>
    {
        private List<T> _items;
        protected int position = -1;
        ///<summary>
        ///Is true for an empty enumeration, and is false otherwise.
        ///</summary>
        private bool _nullItemList = true;
        /// <summary>
        /// stores the number of items in _items when this enumerator was created.
        /// </summary>
        protected int _itemCount;



        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="GenericEnumerator{T}"/> class.
        /// </summary>
        /// <param name="items">The items.</param>
        internal GenericEnumerator(List<T> items)
        {
            if (items == null)
            {
                _items = new List<T>();
            }
            else
            {
                _items = new List<T>(items);
                _itemCount = items.Count;
                _nullItemList = false;
            }
        }
        #endregion

        #region IEnumerator Members

        /// <summary>
        /// Gets the current element in the collection.
        /// </summary>
        /// <value></value>
        /// <returns>
        /// The current element in the collection.
        /// </returns>
        /// <exception cref="T:System.InvalidOperationException">Enumerator is before the first element of the collection or after the last element.-or- The collection was modified after the enumerator was created.
        /// </exception>
        public object Current
        {
            get
            {
                // Accessing this before the first MoveNext, or after the end, throws
                // ArgumentOutOfRangeException from the list.
                return _items[position];
            }
        }

        /// <summary>
        /// Advances the enumerator to the next element of the collection.
        /// </summary>
        /// <returns>
        /// true if the enumerator was successfully advanced to the next element; false if the enumerator has passed the end of the collection.
        /// </returns>
        /// <exception cref="T:System.InvalidOperationException">The collection was modified after the enumerator was created.
        /// </exception>
        public bool MoveNext()
        {
           // For a null source, the item count is captured lazily on the first MoveNext rather
           // than in the constructor.
           if (_nullItemList)
            {
                //once this method is called the first time, we can no longer ignore
                //the changes to an initially empty item array.
                _nullItemList = false;
                _itemCount = _items.Count;
            }

            // The count check only detects size changes; replacing an item in place is not
            // detected.
            if (_itemCount != _items.Count)
                throw new InvalidOperationException("The collection was modified after the enumerator was created.");

            position++;
            return (position < _items.Count);


            
        }

        /// <summary>
        /// Sets the enumerator to its initial position, which is before the first element in the collection.
        /// </summary>
        /// <exception cref="T:System.InvalidOperationException">The collection was modified after the enumerator was created.
        /// </exception>
        public void Reset()
        {
            position = -1;
        }
        #endregion
        #region IEnumeratorCpp Members


 

        T IEnumerator<T>.Current
        {
            get { return _items[position]; }
        }

        public void Dispose()
        {
            
        }


        #endregion
    }
}
