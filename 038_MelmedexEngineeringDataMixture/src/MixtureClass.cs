/*
 * Implements a mixture as a set of distinct materials in a private collection, with plain text
 * properties and an ID taken from a locked static counter. Materials change only through Add and
 * Remove, which reject duplicate or missing items and then raise a data-modified event, while
 * MaterialList hands out a copy. Equality, hashing and ordering look only at the materials: Equals
 * compares membership, while the hash and CompareTo use the count. A reference-counted
 * WatchChildren flag decides when the material collection is registered for change tracking, and
 * changes from that collection are re-raised as changes of the mixture.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Melviren.ComponentSystem;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Material;


namespace Melmedex.EngineeringData.Mixture
{
    [GuidAttribute("8B9873B1-D66F-4890-A117-E29C4CDC3235")]
    [Serializable()]
    public class MixtureClass : EDBaseClass, IMixture, IComparable
    {
        /// <summary>
        /// Makes the disposal work run once, so the collection is disposed and the watch count
        /// lowered only on the first call.
        /// </summary>
        private bool _disposed;
        /// <summary>
        /// Number of outstanding WatchChildren = true requests; watching is on while this is above
        /// zero.
        /// </summary>
        private uint _watchChildren;

        #region Constructor, Destructor

        public MixtureClass()
        {
            // Raises the watch count from 0 to 1, which registers _materials for change tracking
            // from the start.
            WatchChildren = true;
        }

        /// <summary>
        /// Copies only the material references from the source; Description, DisplayName,
        /// NameInSource and Source are not copied.
        /// </summary>
        public MixtureClass(MixtureClass mixture)
            : this()
        {
            // materials
            foreach (IMaterial material in mixture.MaterialList)
            {
               // Goes straight to the collection rather than through Add, so there is no duplicate
               // check and no data-modified event.
               _materials.Add(material);
            }
        }

        #endregion

        #region IDisposable

        protected override void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    // The owned material collection is disposed only on explicit disposal, not on
                    // the finalizer path.
                    _materials.Dispose();
                }
                // Lowers the watch count by one; the collection leaves the watch list only if this
                // brings the count to zero.
                WatchChildren = false;
            }
            _disposed = true;
            base.Dispose(disposing);
        }

        #endregion

        #region Test for Change

        public override bool WatchChildren
        {
            get
            {
                return _watchChildren != 0;
            }
            set
            {
                if (true == value)
                    _watchChildren++;
                else
                {
                    // A false with the count already at zero is ignored, so the unsigned count
                    // never wraps below zero.
                    if (_watchChildren <= 0)
                        return;
                    _watchChildren--;
                }
                // Registration happens only on the step from 0 to 1, and removal only on reaching
                // 0. For example, true, true, false leaves the count at 1 with the materials still
                // watched.
                if (value && 1 == _watchChildren)
                   AddChildDataMemberToWatch(_materials);
                if (0 == _watchChildren)
                   RemoveChildDataMemberFromWatchList(_materials);
            }
        }

        #endregion

        #region ID Handling

        static readonly protected object IdCounterLock = new object();
        static uint _idCounter = 1; // 0 is reserved for the Native Object

        // Override
        protected override void CounterConstruct()
        {
            bool lockTaken = false;
            try
            {
                // The lockTaken flag lets the finally block call Exit only if the lock was
                // actually acquired.
                System.Threading.Monitor.Enter(IdCounterLock, ref lockTaken);
                // At uint.MaxValue the counter restarts at 1 instead of overflowing, so MaxValue
                // is never handed out; IDs can repeat after the wrap.
                if (_idCounter == uint.MaxValue)
                {
                    _idCounter = 1;
                    TraceWrapper.WriteLine("\n MixtureClass ID reached MaxValue");
                }
                // Post-increment: this mixture takes the current value and the next construction
                // gets the one after, e.g. 1 then 2.
                ID = _idCounter++;
            }
            finally
            {
                if (lockTaken)
                    System.Threading.Monitor.Exit(IdCounterLock);
            }
        }
        #endregion

        #region Object Compare & HashCode

        public override bool Equals(object obj)
        {
           // Only MixtureClass instances, including subclasses, can be equal; the is check also
           // rejects null.
           if ((obj == null) || !(obj is MixtureClass)) 
           {
              return false;
           }

           MixtureClass Mixture = obj as MixtureClass;

           // Equal counts, plus every material here being contained in the other, make the sets
           // equal regardless of order. Text properties and ID are ignored.
           if (_materials.Count != Mixture._materials.Count) return false;

           foreach (IMaterial material in _materials)
           {
              if (!Mixture._materials.Contains(material))
              {
                  return false;
              }
           }

           return true;
        }
        /// <summary>
        /// Hash comes from the material count, which Equals compares, so equal mixtures share a hash.
        /// </summary>
        public override int GetHashCode()
        {
            return _materials.Count;
        }

        #endregion

        #region ToString Support

        public override string ToString()
        {
            string sMixture = string.Empty;
            foreach (IMaterial material in _materials)
            {
               // The first name starts the string and later ones follow a comma, e.g. "Water,
               // Salt"; an empty mixture gives an empty string.
               if (string.IsNullOrEmpty(sMixture))
               {
                  sMixture = material.DisplayName;   
               }
               else
               {
                  sMixture += (", " + material.DisplayName);   
               }
            }
            return sMixture;
        }

        #endregion

        #region operator
        public static bool operator ==(MixtureClass lhs, MixtureClass rhs)
        {
            // Two nulls are equal, and a null left side never equals a non-null right side. A
            // non-null left side delegates to Equals, which returns false for a null right side.
            if (System.Object.ReferenceEquals(lhs, null))
                return System.Object.ReferenceEquals(rhs, null);
            return (lhs.Equals(rhs));
        }

        public static bool operator !=(MixtureClass lhs, MixtureClass rhs)
        {
            return !(lhs == rhs);
        }
        #endregion


        #region EDBaseClass members

        protected override void ChildDataMemberModified(Object sender, DataModifiedEventArgs args)
        {
           // A change raised by _materials itself, rather than passed up from something inside it,
           // is re-raised as this mixture's own modification with the collection's text.
           // Everything else goes to the base handler.
           if (System.Object.ReferenceEquals(sender, _materials) && (args.CausedByChildModification == false))
           {
                DataModifiedEventArgs lArgs = new DataModifiedEventArgs(sender.ToString(), args, false);
                OnDataModified(lArgs);
           }
           else
              base.ChildDataMemberModified(sender, args);
        }
        #endregion

        #region IComparable members

        public int CompareTo(object obj)
        {
            // Anything that is not a mixture, including null, throws. Mixtures order by material
            // count, so one with 2 materials sorts before one with 3.
            if (!(obj is MixtureClass))
                throw new ArgumentException();

            return _materials.Count.CompareTo((obj as MixtureClass)._materials.Count);
        }

        #endregion

        #region IMixture members

        public IMaterialColl MaterialList
        {
           get
           {
              // Builds a new collection on every call, so adding to or removing from the returned
              // list does not change this mixture.
              IMaterialColl materialList = new MaterialCollClass();
              foreach (IMaterial material in _materials)
              {
                 materialList.Add(material);
              }
              return materialList;
           }
        }

        /// <summary>
        /// Owned by this mixture and disposed with it; Add keeps each material in it at most once.
        /// </summary>
        private readonly MaterialCollClass _materials = new MaterialCollClass();

        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                _description = value;
            }
        }
        private string _description;

        public string DisplayName
        {
            get
            {
                return _displayName;
            }
            set
            {
                _displayName = value;
            }
        }
        private string _displayName;

        public string NameInSource
        {
            get
            {
                return _nameInSource;
            }
            set
            {
                _nameInSource = value;
            }
        }
        private string _nameInSource;

        public string Source
        {
            get
            {
                return _source;
            }
            set
            {
                _source = value;
            }
        }
        private string _source;

      public void Add(IMaterial item)
      {
         // The duplicate check runs before any change, so a rejected add raises no event.
         if (_materials.Contains(item))
         {
            throw new ArgumentException("Material is already part of the mixture.");
         }
         _materials.Add(item);
         // notify data modified
         DataModifiedEventArgs args = new DataModifiedEventArgs(ToString(), null, false);
         // The event text is the updated ToString result, the comma-separated material names.
         OnDataModified(args);
      }

      public void Remove(IMaterial item)
      {
         // Removing a material that is not present throws ArgumentException before any event is
         // raised.
         if (_materials.Contains(item))
         {
            _materials.Remove(item);
         }
         else
         {
            throw new ArgumentException("Material is not part of this mixture");
         }
         
         // notify data modified
         DataModifiedEventArgs args = new DataModifiedEventArgs(ToString(), null, false);
         OnDataModified(args);
      }

        /// <summary>
        /// Explicit implementation that forwards to the base ID, which CounterConstruct sets from
        /// the shared counter.
        /// </summary>
        uint IMixture.ID
        {
            get { return base.ID; }
            set
            {
                base.ID = value;
            }
        }

        #endregion

    }
}
