using System;
using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

namespace Melmedex.IceUtils
{
    [DataEntity("DataTransfer")]
    public abstract class DataTransfer : DataObject
    {
        #region Data Specs
        [Spec]
        public List<Guid> Guids;

        [Spec(Default=null)]
        public DataReference Data;
        #endregion



#if !NO_PUBLIC_INTERFACE

        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public DataTransfer()
        {
        }

        /// <summary>
        /// Standard constructor
        /// </summary>
        /// <param name="name">Name of the data owner</param>
        /// <param name="container">Container in which the dataowner will live</param>
        public DataTransfer(String name, DataObjectContainer container) :
            base(name, container)
        {
            Guids = new List<Guid>();
        }

        #endregion

        #endif // !NO_PUBLIC_INTERFACE

        #region Public Instance Methods

        public void AddGuid(Guid g)
        {
            Guids.Add(g);
        }

        /// <summary>
        /// Remove Guid g from the list of the output variables
        /// return the count of remainging Guids
        /// </summary>
        public int RemoveGuid(Guid g)
        {
            Guids.Remove(g);
            return Guids.Count;
        }
        #endregion

    }
}
