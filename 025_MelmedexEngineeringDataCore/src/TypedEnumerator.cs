using System;
using System.Collections.Generic;

namespace Melmedex.EngineeringData.Core
{
    /// <summary>
    /// Typed enumerator
    /// </summary>
    /// <typeparam name="T"></typeparam>
    internal class TypedEnumerator<T>
        
    {
        /// <summary>
        /// Items of type List.
        /// </summary>
        protected List<T> _items;
        ///<summary>
        ///Is true for an empty enumeration, and is false otherwise.
        ///</summary>
        private bool _nullItemList = true;
        /// <summary>
        /// stores the number of items in _items when this enumerator was created.
        /// </summary>
        private int _itemCount;
        /// <summary>
        /// Position of the enumerator.
        /// </summary>
        protected int position = -1;

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="TypedEnumerator{T}"/> class.
        /// </summary>
        /// <param name="items">The items.</param>
        internal TypedEnumerator(List<T> items)
        {
            if (items == null)
            {
                _items = new List<T>();
            }
            else
            {
                // Unlike GenericEnumerator, this keeps a reference to the caller's list, so adds
                // and removes made after the first MoveNext are detected here.
                _items = items;
                _itemCount = items.Count;
                _nullItemList = false;
            }
        }
        #endregion

        /// <summary>
        /// Gets the element in the collection at the current position of the enumerator.
        /// </summary>
        /// <value></value>
        /// <returns>
        /// The element in the collection at the current position of the enumerator.
        ///   </returns>
        /// <exception cref="T:System.InvalidOperationException">Enumerator is before the first element of the collection or after the last element.-or- The collection was modified after the enumerator was created.
        /// </exception>
        public T Current
        {
            get
            {
                return _items[position];
            }
        }

        /// <summary>
        /// Advances the enumerator to the next element of the collection.
        /// </summary>
        /// <returns>
        /// true if the enumerator was successfully advanced to the next element; false if the enumerator has passed the end of the collection.
        ///  </returns>
        /// <exception cref="T:System.InvalidOperationException">The collection was modified after the enumerator was created.
        /// </exception>
        public bool MoveNext()
        {
            if (_nullItemList)
            {
                //once this method is called the first time, we can no longer ignore
                //the changes to an initially empty item array.
                _nullItemList = false;
                _itemCount = _items.Count;
            }
            // A change that keeps the count the same, such as an add followed by a remove, is not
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
    }
}
