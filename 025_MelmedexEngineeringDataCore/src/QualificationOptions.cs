/*
 * Holds an unordered bag of option strings for a qualifier and reports every change through
 * OnDataModified, passing the current text. Items of any type are stored as their ToString text,
 * and lookups compare that text. ToString sorts a copy of the list, so ToString, GetHashCode and
 * Equals all ignore insertion order. Each instance takes a process-wide ID from a static counter
 * guarded by a lock.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Melviren.ComponentSystem;
using Melmedex.Utilities;

namespace Melmedex.EngineeringData.Core
{
    [Serializable()]
    internal class QualificationOptions : EDBaseClass, IListCpp, ICollectionCpp
	{
        protected static readonly object IdCounterLock = new object();
        private static uint _idCounter = 1;
        /// <summary>
        /// The counter is read and advanced under a lock so that concurrent constructions get
        /// distinct IDs. When it reaches UInt32.MaxValue it restarts at 1 before assigning, so
        /// MaxValue itself is never handed out and IDs repeat after the wrap.
        /// </summary>
        protected override void CounterConstruct()
        {
            bool lockwasTaken = false;
            try
            {
                System.Threading.Monitor.Enter(IdCounterLock, ref lockwasTaken);
                if (_idCounter == System.UInt32.MaxValue)
                {
                    _idCounter = 1;
                    TraceWrapper.WriteLine("\n QualificationOptions ID reached MaxValue");
                }
                ID = _idCounter++;
            }
            finally
            {
                if (lockwasTaken)
                {
                    System.Threading.Monitor.Exit(IdCounterLock);
                }
            }
        }

		private List<string> _options = new List<string>();
		
		public QualificationOptions()
        {
		}
		
		private bool _disposed = false;		
		/// <summary>
		/// The list is cleared only on the first call; base.Dispose runs on every call.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (!_disposed)
			{
				this._options.Clear();
			}
            _disposed = true;
            base.Dispose(disposing);
		}

		public override int GetHashCode()
		{
			return ToString().GetHashCode();
		}

		/// <summary>
		/// Sorting a copy leaves the order of _options intact; ["b","a"] and ["a","b"] both give
		/// "a,,b", and an empty list gives an empty string.
		/// </summary>
		public override string ToString() 
		{
			StringBuilder toString = new StringBuilder();

            List<String> tempList = new List<string>();
            foreach (string str in _options)
                tempList.Add(str);
            tempList.Sort();

            if(tempList.Count > 0)
            {
                string joinedString = string.Join(",,", tempList.ToArray());
                toString.Append(joinedString);
            }

			return toString.ToString();
		}

		/// <summary>
		/// Requires equal counts and mutual containment, not equal per-item counts: ["a","a","b"]
		/// and ["a","b","b"] compare equal.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj == null)
				return false;

			if ( !(obj is QualificationOptions))
				return false;

			if (this._options.Count != (obj as QualificationOptions)._options.Count)
				return false;

            foreach (string str in (obj as QualificationOptions)._options)
            {
				if (!this._options.Contains(str))
					return false;
            }
            foreach (string str in this._options)
            {
                if (!(obj as QualificationOptions)._options.Contains(str))
                    return false;
            }
			return true;
		}

		// Add an object to the collection.
		public int Add(object p_item)
		{
                // Another QualificationOptions is merged item by item, raising one event and only
                // if something was added; any other object is stored as its ToString text, and
                // null throws on that call. The result is the index of the last item, which is -1
                // when an empty set is merged into an empty list.
                bool modified = false;
                if (p_item is QualificationOptions)
                {
                    foreach (string str in (p_item as QualificationOptions)._options)
                    {
                        this._options.Add(str);
                        modified = true;
                    }
                }
                else
                {
                    this._options.Add(p_item.ToString());
                    modified = true;
                }

                if (modified)
                    OnDataModified(new DataModifiedEventArgs(ToString(), null, false));

                return this._options.Count - 1;
		}

        public void Clear()
        {
                this._options.Clear();
                OnDataModified(new DataModifiedEventArgs(ToString(), null, false));
        }

        // Indicates whether the current object is in the collection.
        public bool Contains(object p_item)
        {
                return (this._options.Contains(p_item.ToString()));
        }

        // Gets the number of items currently contained in the collection.
        public int Count
        {
            get
            {
                    return (this._options.Count);
            }
        }

        // Returns an enumerator for the current collection.
        public IEnumeratorCpp GetEnumerator()
        {
                return (new GenericEnumerator<string>(_options));
        }

        // Gets the index of an item.
        public int IndexOf(object p_item)
        {
                return (this._options.IndexOf(p_item.ToString()));
        }

        // Inserts an item into the collection.
        public void Insert(int p_idx, object p_item)
        {
                // An index outside 0..Count makes List.Insert throw ArgumentOutOfRangeException
                // before any event is raised.
                this._options.Insert(p_idx, p_item.ToString());
                OnDataModified(new DataModifiedEventArgs(ToString(), null, false));
        }

        // Removes an item from the collection.
        public void Remove(object p_item)
        {
                // Removes only the first entry with matching text, and raises the event even when
                // nothing matched.
                this._options.Remove(p_item.ToString());
                OnDataModified(new DataModifiedEventArgs(ToString(), null, false));
        }

        // Removes an item at the specified index from the collection.
        public void RemoveAt(int p_idx)
        {
                this._options.RemoveAt(p_idx);
                OnDataModified(new DataModifiedEventArgs(ToString(), null, false));
        }

        // Gets an item located at the specified index.
        public object this[int p_idx]
        {
            get
            {
                    return (this._options[p_idx]);
            }
        }
    }
}
