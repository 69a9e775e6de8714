/*
 * Keeps items of type T in an ordered list and raises OnDataModified after each add, insert,
 * replace, remove or clear, so listeners on the collection learn of every structural change. When
 * WatchChildren is on, each item that is an EDBaseClass is registered through
 * AddChildDataMemberToWatch. Change events from those items come back through
 * ChildDataMemberModified, which re-raises them as child-caused events of this collection. Adds
 * and removes keep the watch list in step with the item list. Derived classes supply AddNew and
 * GetByName, and enumeration works on a copy of the list taken when the enumerator is created.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Melviren.ComponentSystem;

namespace Melmedex.EngineeringData.Core
{
    /// <summary>
    /// Generic Collection Implementation.
    /// Used as base class for any generic template where no templatization is required.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <seealso cref="EDBaseClass" />
    /// <seealso cref="System.Collections.Generic.IEnumerable{T}" />
    [Serializable]
    public abstract class GenericCollectionImpl<T> : EDBaseClass, IEnumerable<T>
    {
        #region Implementation
        /// <summary>
        /// Because this lock is static in a generic class, it is shared by every instance of the
        /// same constructed type, for example all collections of IDatum. Mutations on different
        /// collections of that type therefore wait on each other.
        /// </summary>
        protected readonly static Object classLock = new Object();
        /// <summary>
        /// True if the object has been disposed.
        /// </summary>
        private bool _disposed = false;
        /// <summary>
        /// Counter used to keep track of calls for watch on children.
        /// </summary>
        private uint _watchChildren = 0;

        /// <summary>
        /// Indexed items of type T.
        /// </summary>
        protected List<T> _items;

        /// <summary>
        /// Gets the by name.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        public abstract T GetByName(string name);

        /// <summary>
        /// Adds the new object.
        /// </summary>
        /// <returns></returns>
        public abstract T AddNew();

        #endregion

        #region Public Members
        /// <summary>
        /// Determines whether the specified <see cref="object" />, is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="object" /> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="object" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            if (object.ReferenceEquals(this, obj))
                return true;

            GenericCollectionImpl<T> objCast = obj as GenericCollectionImpl<T>;
            if (objCast == null)
                return false;

            // Two collections are equal only when they hold the same number of items and the items
            // match pairwise, in order, by each item's Equals. For example, [a, b] and [b, a]
            // differ.
            bool flag = true;
            flag = flag && _items.Count == objCast._items.Count;

            if (flag)
            {
                for (int itemCount = 0; itemCount < _items.Count; ++itemCount)
                {
                    if (!_items[itemCount].Equals(objCast._items[itemCount]))
                    {
                        flag = false;
                        break;
                    }
                }
            }
            
            return flag;
        }
        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. 
        /// </returns>
        public override int GetHashCode()
        {
            // Equal collections always have equal counts, so this hash agrees with Equals. It
            // changes whenever items are added or removed, so a collection stored as a hash key
            // must not change size while it is stored.
            return _items.Count;
        }

        public GenericCollectionImpl()
        {
            _items = new List<T>();
        }

        protected override void Dispose(bool disposing)
        {
            if ( ! this._disposed) 
            {
                // Items are disposed only on an explicit dispose, and only those that are
                // EDBaseClass.
                if (disposing) 
                {
                    foreach (T data in _items)
                    {
                        if (data is EDBaseClass)
                            (data as EDBaseClass).Dispose();
                    }
                }
                // Setting this to false lowers the watch counter by one, and children are detached
                // only when the counter reaches zero.
                this.WatchChildren = false;
             }
             _disposed = true;
        }

        /// <summary>
        /// WatchChildren works as a reference count: each true adds one and each false removes one.
        /// Children are attached only on the move from 0 to 1 and detached only on the move back to
        /// 0. For example, true, true, false leaves the counter at 1 and the children still
        /// watched.
        /// </summary>
        public override bool WatchChildren
        {
            get
            {
                return _watchChildren != 0;
            }
            set
            {
                lock(classLock)
                {
                    if (value)
                        ++_watchChildren;
                    else
                    {
                        // A false while the counter is zero is ignored, so the unsigned counter
                        // never wraps below zero.
                        if (_watchChildren == 0)
                            return;
                        --_watchChildren;
                    }

                    if (value && _watchChildren == 1)
                    {
                        foreach (T data in _items)
                        {
                            if (data is EDBaseClass)
                                AddChildDataMemberToWatch(data as EDBaseClass);
                        }
                    }
                    else if (_watchChildren == 0)
                    {
                        foreach (T data in _items)
                        {
                            if (data is EDBaseClass)
                                RemoveChildDataMemberFromWatchList(data as EDBaseClass);
                        }
                    }
                }

            }
        }

        public virtual T Get(int index)
        {
            if ((index < 0) || (index >= _items.Count))
                throw new ArgumentOutOfRangeException();

            return _items[index];
        }

        public virtual bool Contains(T item)
        {
            return _items.Contains(item);
        }

        /// <summary>
        /// Reading by index goes through the virtual Get, so a derived override also governs this
        /// indexer. Writing replaces the item in place and, when watching is on, moves the watch
        /// from the old item to the new one. It raises OnDataModified while still holding the lock,
        /// and an out-of-range index throws.
        /// </summary>
        public T this[int index]
        {
            get
            {
                return Get(index);
            }
            set
            {
                lock (classLock)
                {
                    if ((index >= 0) && (index < _items.Count))
                    {
                        T oldItem = _items[index];
                        _items[index] = value;

                        // The replaced item is removed from the watch list and the new item
                        // is added.
                        if (WatchChildren && (oldItem is EDBaseClass))
                            RemoveChildDataMemberFromWatchList(oldItem as EDBaseClass);
                        if (WatchChildren && (value is EDBaseClass))
                            AddChildDataMemberToWatch(value as EDBaseClass);

                        OnDataModified(new DataModifiedEventArgs(this.ToString(), null, false));
                    }
                    else
                    {
                        throw new ArgumentOutOfRangeException();
                    }
                }
            }

         }

        /// <summary>
        /// Both the getter and the setter depend on the derived GetByName. The setter looks up the
        /// position of the item that GetByName returns; when that item is not in the list (index
        /// -1), it changes nothing and raises no event.
        /// </summary>
        public T this[String name]
        {
            get
            {
                return GetByName(name);
            }
            set
            {
                lock (classLock)
                {
                    int index = _items.IndexOf(GetByName(name));
                    if (index >= 0)
                    {
                        T oldItem = _items[index];
                        _items[index] = value;
                        if (WatchChildren && (oldItem is EDBaseClass))
                            RemoveChildDataMemberFromWatchList(oldItem as EDBaseClass);
                        if (WatchChildren && (value is EDBaseClass))
                            AddChildDataMemberToWatch(value as EDBaseClass);
                        OnDataModified(new DataModifiedEventArgs(this.ToString(), null, false));
                    }
                }
            }
        }
        /// <summary>
        /// Adds the specified item.
        /// </summary>
        /// <param name="item">The item.</param>
        public virtual void Add(T item)
        {
            lock (classLock)
            {
                // A null item is ignored and raises no event.
                if (item == null)
                    return;

                if (_items == null)
                    _items = new List<T>();

                _items.Add(item);
            }

            // Watch registration and the event happen outside the lock, after the item is already
            // in the list.
            if (WatchChildren)
            {
                if (item is EDBaseClass)
                    AddChildDataMemberToWatch(item as EDBaseClass);
            }

            OnDataModified(new DataModifiedEventArgs(this.ToString(), null, false));

        }

        public virtual void Add(int index, T item)
        {
            lock (classLock)
            {
                if (item == null)
                    return;

                if (_items == null)
                    _items = new List<T>();

                // List.Insert throws ArgumentOutOfRangeException when the index is below zero or
                // above Count, and inserting at Count appends.
                _items.Insert(index, item);
            }

            if (WatchChildren)
            {
                if (item is EDBaseClass)
                    AddChildDataMemberToWatch(item as EDBaseClass);
            }

            OnDataModified(new DataModifiedEventArgs(this.ToString(), null, false));
        }

        /// <summary>
        /// Removes the item at the specified index.
        /// </summary>
        /// <param name="index">The index.</param>
        public virtual void RemoveAt(int index)
        {
            T data;
            lock (classLock)
            {
                // Unlike Get, an out-of-range index returns quietly with no event.
                if ((index < 0) || (index >= _items.Count))
                    return;

                data = _items[index];
                // The item is read before removal so it can be unwatched after the lock is
                // released.
                _items.RemoveAt(index);
            }

            if (WatchChildren)
            {
                if (data is EDBaseClass)
                    RemoveChildDataMemberFromWatchList(data as EDBaseClass);
            }

            OnDataModified(new DataModifiedEventArgs(this.ToString(), null, false));
        }

        /// <summary>
        /// Removes the specified item.
        /// </summary>
        /// <param name="item">The item.</param>
        public virtual void Remove(T item)
        {
            if (item == null)
                return;

            lock (classLock)
            {
                // List.Remove drops only the first equal item and does nothing if none is found.
                // The unwatch step and OnDataModified below still run either way.
                _items.Remove(item);
            }
            
            if (WatchChildren)
            {
                if (item is EDBaseClass)
                    RemoveChildDataMemberFromWatchList(item as EDBaseClass);
            }

            OnDataModified(new DataModifiedEventArgs(this.ToString(), null, false));
        }

        public virtual void  RemoveAll()
        {
     	    lock (classLock)
            {
                // Children are unwatched before the clear, while they are still in the list to
                // iterate. The watch counter itself is left unchanged, so items added later are
                // still watched.
                if (WatchChildren)
                {
                    foreach (T data in _items)
                    {
                        if (data is EDBaseClass)
                            RemoveChildDataMemberFromWatchList(data as EDBaseClass);
                    }    
                }
                _items.Clear();
            }

            OnDataModified(new DataModifiedEventArgs(this.ToString(), null, false));

        }

        public virtual int Count
        {
            get
            {
                // Returns 0 rather than throwing when the list is missing.
                if (_items != null)
                    return _items.Count;
                return 0;
            }
        }

        #endregion

        protected override void ChildDataMemberModified(object sender, DataModifiedEventArgs args)
        {
            // The child's event is wrapped with the child as original source and the child's
            // arguments as ParentArgs, and the new arguments are marked as caused by a child
            // modification.
            DataModifiedEventArgs newEvtArgs = new DataModifiedEventArgs(sender, args);
            OnDataModified(newEvtArgs);
        }

        /// <summary>
        /// Every enumerator built here, by this method or the two interface methods below, copies
        /// the list at creation, so items added or removed afterwards are not seen by that
        /// enumerator.
        /// </summary>
        public IEnumeratorCpp GetEnumerator()
        {
            return new GenericEnumerator<T>(_items);
        }
        #region IEnumerable<T> Members

        IEnumerator<T> IEnumerable<T>.GetEnumerator()
        {
            return new GenericEnumerator<T>(_items);
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return new GenericEnumerator<T>(_items);
        }

        #endregion        
    }
}
