using System;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.Core.Commands;
using Melmedex.DesignModeler.Core.DataModel;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.DataModel.DataObjects;

namespace Melmedex.DesignModeler.Core.Commands
{
    /// <summary>
    /// This helper class removes the connection between a TransferData object and
    /// the transfer data entity in another application.
    /// 
    /// If the TransferData object is no longer connected to an transfer data entity,
    /// it will be removed from the container.
    /// </summary>
    internal class ReleaseDataConnectionHelper
    {
        /// <summary>
        /// The reference whose container is searched for the TransferData object to release.
        /// </summary>
        private DataReference entity;
        /// <summary>
        /// Connection key to drop; a TransferData object is deleted only once it holds no keys.
        /// </summary>
        private Guid key;

        /// <summary>
        /// Constructor.  Typically called before the helper is executed.
        /// </summary>
        /// <param name="e">The data reference that is being removed/released.</param>
        /// <param name="k">The key that is being removed from the connection.</param>
        internal ReleaseDataConnectionHelper(DataReference e, Guid k)
        {
            this.entity = e;
            this.key = k;
        }

        /// <summary>
        /// Executes the helper.  Should be called after remove/release has been called 
        /// on the transfer data entity.
        /// </summary>
        /// <param name="context">The command query context run with.</param>
        internal void Execute(IFullContext context)
        {
            // Locate the TransferData object in the current container (if any) associated
            // (only the first one found) with the other application's transfer data
            // entity being removed.
            // The guid key is part of the transfer data entities location URI.

            TransferData td = null;
            DataReference tdRef = null;

            // Only TransferData objects in the same container as the released entity are
            // considered.
            var children = ProjectSchematicHelper.GetDataReferencesByType
                                    (context, entity.Container, "TransferData");

            // The first object holding the key wins, so a key present on several objects releases
            // only one of them.
            foreach (var child in children) {
                // td keeps the last bound object even when no match is found, so after an
                // unmatched loop it is not null while tdRef still is.
                td = context.Project.Bind<TransferData>(child);
                if (td.ConnectionKeys.Contains(key))
                {
                    tdRef = child;
                    break;
                }
            }

            // if we found the TransferData, remove the ties between it and the transfer
            // data entity.
            if (tdRef != null)
            {
                // A return of zero means no keys remain and the object must be torn down; any
                // other count leaves it in place.
                if (td.RemoveKey(key) == 0)
                {
                    // we removed the last 
                    if (td.Data != null)
                    {
                        // destroy the data reference
                        TransferDataFactory f = TransferDataFactory.CreateInstance(context, tdRef.Container, tdRef.Name);
                        // The data must be destroyed through the factory before Data is cleared,
                        // since afterwards the reference is lost.
                        f.DestroyData(td.Data);
                    }
                    
                    // now destroy the container item TransferData entity too.
                    td.Data = null;
                    DataObjectContainer container = null;
                    // Deletion happens under the container write lock so other commands never see
                    // a half-removed object.
                    using (context.ContainerWriteLock(entity.Container))
                    {
                        container = (DataObjectContainer)context.Project.GetContainerObject(entity.Container, "DesignModelerMagicKey");
                        container.DeleteDataObject(td);
                    }
                }
            }
        }
    }
}
