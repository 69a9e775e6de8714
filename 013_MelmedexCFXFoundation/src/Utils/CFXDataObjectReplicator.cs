/*
 * Extends the standard replicator used when data objects are copied between containers. After the
 * base update has copied an object, any destination object implementing ICustomDuplicate also gets
 * CopyInternals. That call receives the stored context, the upstream container map and the system
 * ID given at construction.
 */
using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.CFX.Foundation.Utils
{
    /// <summary>
    /// The following class inherits from StandardDataObjectReplicator, and adds processing for data containers
    /// copied during a system copy
    /// </summary>
    public class CFXDataObjectReplicator : StandardDataObjectReplicator
    {
        #region Fields

        private IFullContext _context;
        private string _systemID;
        private Dictionary<DataContainerReference, DataContainerReference> _upstreamContainerMap;

        #endregion


        #region Constructors and Initialization

        public CFXDataObjectReplicator(DataObjectContainer source,
                                       DataObjectContainer dest,
                                       IFullContext context,
                                       Dictionary<DataContainerReference, DataContainerReference> upstreamContainerMap,
                                       string systemID):
            base(source, dest, context.Project)
        {
            _context = context;
            _upstreamContainerMap = upstreamContainerMap;
            _systemID = systemID;
        }

        #endregion


        #region Overridden Members

        public override void UpdateDataObject(DataObject obj, DataObject fromObject)
        {
            // Call parent class first
            base.UpdateDataObject(obj, fromObject);

            // Now, perform any function specific duplication processing
            if (obj is ICustomDuplicate)
            {
                ICustomDuplicate dObj = obj as ICustomDuplicate;
                ICustomDuplicate fromObj = fromObject as ICustomDuplicate;

                // The destination's type selects this branch. A source lacking ICustomDuplicate is
                // therefore reported as an error, and this happens after the base copy has already
                // run.
                if (fromObj == null)
                {
                    throw new System.ApplicationException("Source object is of unexpected type.");
                }
                dObj.CopyInternals(_context, fromObj, _upstreamContainerMap, _systemID);
            }
        }

        #endregion
    }
}
