/*
 * A data object registered as TransferData that maps connection Guids to strings and also holds a
 * settable data reference. The Guids property returns the live dictionary, so callers read and
 * change the same map that AddGuid and RemoveGuid modify.
 */
using System;
using System.Collections.Generic;

using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

namespace Melmedex.ICEMCFD
{
    [DataEntity("TransferData")]
    internal class TransferData : DataObject
    {
        public TransferData(string name, DataObjectContainer container) : base(name, container)
        {
            _guids = new Dictionary<Guid, string>();
        }

        [Spec(Label = "Guids")]
        public Dictionary<Guid, string> _guids;

        internal Dictionary<Guid, string> Guids
        {
            get
            {
                return _guids;
            }
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException if the Guid is already present.
        /// </summary>
        internal void AddGuid(Guid g, string d)
        {
            _guids.Add(g, d);
        }

        /// <summary>
        /// Returns the remaining count; removing an absent Guid changes nothing and still returns
        /// the count.
        /// </summary>
        internal int RemoveGuid(Guid g)
        {
            _guids.Remove(g);
            return _guids.Count;
        }

        private DataReference _data;
        internal DataReference Data
        {
            get
            {
                return _data;
            }
            set
            {
                _data = value;
            }
        }
    }
}
