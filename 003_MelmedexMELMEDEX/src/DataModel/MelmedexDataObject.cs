/*
 * Abstract root of the MELMEDEX file data objects, holding a list of GUIDs and one data reference,
 * both exposed as specs. Count, AddGuid and RemoveGuid work directly on that list, so Guids must
 * be assigned before any of them is called.
 */
using System;
using System.Collections.Generic;
using Melmedex.Core;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Units;

namespace Melmedex.MELMEDEX.DataModel
{
    public abstract class MelmedexDataObject : DataObject
    {
        private List<Guid> guids;
        private DataReference data;

        protected MelmedexDataObject( string name, DataObjectContainer cont ) : base( name, cont ) {

        }

        [Spec]
        public List<Guid> Guids
        {
            get 
            {
                return guids;
            }
            set
            {
                guids = value;
            }
        }

        [Spec]
        public DataReference Data
        {
            get 
            {
                return data;
            }   
            set
            {
                data = value;
            }
        
        }

        internal int Count
        {
            get
            {
                return guids.Count;
            }
        }

        internal void AddGuid( Guid g )
        {
            guids.Add( g );
        }

        /// <summary>
        /// Removes the first matching GUID, if there is one, and returns how many remain: from [a,
        /// b], removing a gives 1, and removing an absent c gives 2.
        /// </summary>
        internal int RemoveGuid( Guid g )
        {
            guids.Remove( g );
            return guids.Count;
        }
    }
}
