/*
 * Holds an ordered collection of IDatum items on top of GenericCollectionImpl and gives each
 * instance an ID from a class-wide counter. EqualsTo compares it with another collection item by
 * item and records why they differ, and GetLastState reads that record back.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Melviren.ComponentSystem;

namespace Melmedex.EngineeringData.Core
{
    [Serializable]
    [Guid("3D95C7CE-328B-47f7-9E66-6BFAE209CF41")]
    public class DatumCollClass : GenericCollectionImpl<IDatum>, IDatumColl,ICollectionCpp
    {
          protected  EnumEDChangedType EDChangedType;
          protected  string EDChangedTypeName;     

        /// <summary>
        /// The ID counter lock
        /// </summary>
        protected readonly static Object IdCounterLock = new Object();
        /// <summary>
        /// This counter is shared by all DatumCollClass instances and is separate from the
        /// DatumClass counter.
        /// </summary>
        private static uint _idCounter = 1;

        public DatumCollClass()
        {
        }

        protected override void CounterConstruct()
        {
            lock (IdCounterLock)
            {
                // On reaching uint.MaxValue the counter restarts at 1, so IDs run from 1 to
                // uint.MaxValue - 1 and can repeat after wrapping.
                if (_idCounter == uint.MaxValue)
                {
                    _idCounter = 1;
                    TraceWrapper.WriteLine("\n DatumCollClass ID reached MaxValue");
                }
                this.ID = _idCounter++;
            }
        }

        public override IDatum AddNew()
        {
            // Each new item is a default-constructed DatumClass with the unit "[undefval]", added
            // through Add so it is watched and raises the change event like any other item.
            IDatum newObj = new DatumClass();

            Add(newObj);

            return newObj;
        }

        public override IDatum GetByName(string name)
        {
            // Lookup by name is not supported, so the string indexer inherited from
            // GenericCollectionImpl also throws here.
            throw new Exception("The method or operation is not supported.");
        }

        #region IDatumColl Members

        /// <summary>
        /// A null argument, the same reference, and an argument that is not a DatumCollClass are
        /// each checked in that order, and each ends the comparison early with its own state.
        /// </summary>
        public bool EqualsTo(IDatumColl DatumCollObj)
        {
            EDChangedType = EnumEDChangedType.datumCollNotModified;
            EDChangedTypeName = "";
            if (DatumCollObj == null)
            {
                EDChangedType = EnumEDChangedType.datumCollWithNull;
                return false;
            }


            if (this == DatumCollObj)
            {
                EDChangedType = EnumEDChangedType.datumCollNotModified;
                return true;
            }

           
                   DatumCollClass DCObj = DatumCollObj as DatumCollClass ;
            

            if (DCObj == null || DCObj==null)
            {
                EDChangedType = EnumEDChangedType.datumCollCastedWithNull;
                EDChangedTypeName = "";
                return false;
            }
            else
            {
                bool flag = true;
         
                // A count difference decides the result without comparing items. "Added" means
                // this collection has more items than the argument, for example 3 against 2.
                if (this.Count > DCObj.Count)
                {
                    EDChangedType = EnumEDChangedType.datumCollItemObjectAdded;
                    flag= false;
                }
                if (this.Count < DCObj.Count)
                {
                    EDChangedType = EnumEDChangedType.datumCollItemObjectRemoved;
                    flag = false;
                }
                
                // Items are compared pairwise by position with each datum's EqualsTo, which for
                // DatumClass converts across differing units. On the first mismatch, the state and
                // text are copied from that item and the result becomes its GetLastState return
                // value.
                for (int i = 0; i < this.Count && flag != false; i++)
                {
                    flag = flag && this[i].EqualsTo(DCObj[i]);
                    if (!flag)
                    {
                        flag = this[i].GetLastState(out EDChangedType, out EDChangedTypeName);
                        break;
                    }
                }
                return flag;
            }
        }

        /// <summary>
        /// Returns true when the integer value of the recorded state is a multiple of 100.
        /// </summary>
        public bool GetLastState(out EnumEDChangedType Status, out string StatusText)
        {
            Status = EDChangedType;
            StatusText = EDChangedTypeName;

            return ((int)EDChangedType % 100 == 0);
        }

        #endregion

        /// <summary>
        /// These overrides only delegate to the base, so null handling, locking and events all come
        /// from GenericCollectionImpl.
        /// </summary>
        public override void Add(IDatum item)
        {
            base.Add(item);
        }
        public override bool Contains(IDatum item)
        {
            return base.Contains(item);
        }
        public override IDatum Get(int index)
        {
            return base.Get(index);
        }
        public override void Remove(IDatum item)
        {
            base.Remove(item);
        }
    }
}
