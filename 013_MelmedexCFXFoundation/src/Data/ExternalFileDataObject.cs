/*
 * Wraps a file registered with the project's file management as a data object in a container,
 * holding a persisted reference to that file and the last absolute location read for it. The full
 * constructor reads the file's "Location" property under a read lock on the file's container.
 * HasAbsoluteFilePathChanged compares the cached location with a fresh read, and
 * UpdateLastKnownExternalFileAbsolutePath accepts the fresh value, so callers can first detect a
 * move and then acknowledge it. On duplication the copy registers the same path again and
 * associates that file with its own container. On disposal the file is disassociated from the
 * container and unregistered if it is still registered.
 */
using System;
using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.DesignPoints;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.CFX.Foundation.Utils;

namespace Melmedex.CFX.Foundation.Data
{
    [DataEntity("ExternalFileDataObjectType", Exposure = ExposureLevel.Hidden)]
    internal sealed class ExternalFileDataObject : ExternalPathDataObject, ICustomDuplicate, ICustomShutdown
    {
        /// <summary>
        /// Guards Dispose so that disassociation and unregistering run at most once for each
        /// instance.
        /// </summary>
        private bool disposed;
        /// <summary>
        /// Cached absolute location, set at construction or by the update method and marked
        /// persistent through LastKnownAbsoluteFilePath.
        /// </summary>
        private string lastKnownAbsoluteFilePath;
        /// <summary>
        /// Null after the two-argument constructor or when set so; every member that reads it
        /// checks for null first.
        /// </summary>
        private DataReference fileReference;

        public ExternalFileDataObject(
                string name,
                DataObjectContainer container,
                DataReference fileReference,
                ExternalPathArchiveOption archiveOption,
                bool requiredForDownstreamInput)
            : base(name, container, archiveOption, requiredForDownstreamInput)
        {
            // Null is rejected up front because the constructor dereferences it at once to read
            // the file's location.
            if (fileReference == null)
            {
                throw new ArgumentNullException("fileReference");
            }

            this.fileReference = fileReference;

            // Reads of file properties take a read lock on the container that owns the file
            // reference, the same pattern each later read follows.
            using (CurrentContext.AsQueryContext.ContainerReadLock(this.fileReference.Container))
            {
                this.lastKnownAbsoluteFilePath = (string)CurrentContext.AsQueryContext.Project.GetProperty(this.fileReference, "Location");
            }
        }

        /// <summary>
        /// Leaves both fields null, so Path returns an empty string and HasAbsoluteFilePathChanged
        /// returns false until FileReference is set.
        /// </summary>
        public ExternalFileDataObject(string name, DataObjectContainer container)
            : base(name, container)
        {
        }

        [Spec(Usage = SpecUsage.Internal, IsPersistent = true, Exposure = ExposureLevel.Hidden)]
        [DesignPointFile(DesignPointMap = true)]
        public DataReference FileReference 
        { 
            get 
            { 
                return this.fileReference; 
            } 

            // Swapping the reference does not refresh the cached location; call
            // UpdateLastKnownExternalFileAbsolutePath afterwards if the cache should follow.
            set 
            {
                this.fileReference = value; 
            }
        }

        [Spec(Usage = SpecUsage.Internal, IsPersistent = true, Exposure = ExposureLevel.Hidden)]
        public string LastKnownAbsoluteFilePath 
        { 
            get 
            { 
                return this.lastKnownAbsoluteFilePath; 
            } 

            set 
            {
                this.lastKnownAbsoluteFilePath = value; 
            }
        }

        /// <summary>
        /// Compares with C# string equality, which is ordinal and case-sensitive; for example,
        /// cached "C:\a\x.dat" against a current "C:\b\x.dat" or "C:\A\x.dat" reports true.
        /// </summary>
        internal bool HasAbsoluteFilePathChanged
        {
            get
            {
                if (this.fileReference != null)
                {
                    using (CurrentContext.AsQueryContext.ContainerReadLock(this.fileReference.Container))
                    {
                        return this.lastKnownAbsoluteFilePath !=
                            (string)CurrentContext.AsQueryContext.Project.GetProperty(this.fileReference, "Location");
                    }
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// After this call HasAbsoluteFilePathChanged reports false until the location changes
        /// again; without a reference it does nothing.
        /// </summary>
        internal void UpdateLastKnownExternalFileAbsolutePath()
        {
            if (this.fileReference != null)
            {
                using (CurrentContext.AsQueryContext.ContainerReadLock(this.fileReference.Container))
                {
                    this.lastKnownAbsoluteFilePath = (string)CurrentContext.AsQueryContext.Project.GetProperty(this.fileReference, "Location");
                }
            }
        }

        #region ICustomDuplicate Members

        /// <summary>
        /// Called to copy a data source object to a new copy
        /// </summary>
        /// <param name="context">DataContext</param>
        /// <param name="source">Data object being copied</param>
        /// <param name="upstreamContainerMap">Map of source containers to copy containers</param>
        /// <param name="systemID">string</param>
        public void CopyInternals(IFullContext context, ICustomDuplicate source, Dictionary<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> upstreamContainerMap, string systemID)
        {
            // The reference held on entry is read for its location and file type, then replaced by
            // a new registration of the same path, so the copy ends up with a file reference of
            // its own.
            if (this.fileReference != null)
            {
                string path;
                DataReference fileTypeReference;
                // Both properties are read inside one lock scope, so they reflect the same state.
                using (context.ContainerReadLock(this.fileReference.Container))
                {
                    path = (string)context.Project.GetProperty(this.fileReference, "Location");
                    fileTypeReference = (DataReference)context.Project.GetProperty(this.fileReference, "FileType");
                }

                // Waits for registration because the association on the next line needs the
                // returned reference.
                DataReference fileRef = RegisterFileCommand.InvokeAndWait(context, path, null, fileTypeReference);

                // The association is started asynchronously and not awaited, so the field is
                // updated before the association is known to be complete.
                AssociateFileWithContainerCommand.InvokeAsync(context, fileRef, this.Container.ContainerReference);

                this.fileReference = fileRef;
            }
        }

        /// <summary>
        /// Called after duplicate action to perform action after copying is complete
        /// </summary>
        /// <param name="context">DataContext</param>
        /// <param name="sourceContainer">Container being copied</param>
        /// <param name="upstreamContainerMap">Map of source containers to copy containers</param>
        /// <param name="systemID">systemID</param>
        public void PostDuplicate(IFullContext context, DataObjectContainer sourceContainer, Dictionary<DataContainerReference, DataContainerReference> upstreamContainerMap, string systemID)
        {
        }

        #endregion

        #region ICustomShutdown Members

        /// <summary>
        /// Called to perform and necessary cleanup operations in the object being duplicated
        /// </summary>
        public void ShutdownSourceDataObject()
        {
        }

        #endregion

        // Inherited == ExternalPathDataObject
        public override string Path
        {
            // Reads the live location on each call rather than the cached one, and returns an
            // empty string when there is no reference.
            get
            {
                if (this.fileReference == null)
                {
                    return "";
                }

                using (CurrentContext.AsQueryContext.ContainerReadLock(this.fileReference.Container))
                {
                    return (string)CurrentContext.AsQueryContext.Project.GetProperty(this.fileReference, "Location");
                }
            }
        }

        // Inherited == ExternalPathDataObject (need to implement dispose/disassociate external file reference)
        protected override void Dispose(bool disposing)
        {
            // Cleanup runs only on the disposing path reached through the public Dispose; the flag
            // below is set either way.
            if (disposing)
            {
                if (!this.disposed && this.fileReference != null)
                {
                    // The file is disassociated from this container first, then unregistered only
                    // if the query still reports it as registered.
                    DisassociateFileWithContainerCommand.InvokeAndWait(CurrentContext.AsCommandContext, this.fileReference, this.Container.ContainerReference);

                    if (IsFileRegisteredQuery.InvokeAndWait(CurrentContext.AsQueryContext, this.fileReference, null))
                    {
                        UnregisterFileCommand.InvokeAndWait(CurrentContext.AsCommandContext, this.fileReference, false, false);
                    }
                }
            }

            // Set after cleanup, so a repeated Dispose skips it; the base Dispose still runs each
            // time.
            this.disposed = true;
            base.Dispose(disposing);
        }
    }
}
