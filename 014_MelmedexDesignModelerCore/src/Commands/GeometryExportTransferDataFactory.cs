using System;
using System.Collections.Generic;
using System.Threading;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Addins.Infrastructure;
using Melmedex.Core.Events;
using Melmedex.DesignModeler.Core.DataModel;
using Melmedex.Addins.Infrastructure.StaticHelpers;

namespace Melmedex.DesignModeler.Core.Commands
{
    /// <summary>
    /// Helper class for export type of transfer factories (ANF, SATB etc).
    /// </summary>
    /// 
    abstract class GeometryExportTransferDataFactory : TransferDataFactory
    {
        /// <summary>
        /// List of file extensions that each factory can export directly from the current state.
        /// </summary>
        List<string> _fileTypes;

        /// <summary>
        /// Base constructor for the geometry export factories.
        /// </summary>
        /// <param name="context">Command context this factory is created in.</param>
        /// <param name="container">The data container (geometry image in DB) this factory will place the new data.</param>
        /// <param name="fileTypes">List of export file types that we can export directly from.</param>
        protected GeometryExportTransferDataFactory(IFullContext context, DataContainerReference container, List<string> fileTypes)
            : base(context, container)
        {
            // Subclasses pass an empty list that addFileType fills; the same instance is kept, not
            // copied.
            _fileTypes = fileTypes;
        }

        /// <summary>
        /// Called by derived classes to add supported file types that can be directly exported.
        /// </summary>
        /// <param name="fileType">The file type to be added to the set of exportable file types.</param>
        protected void addFileType(string fileType)
        {
            // Duplicates are not filtered, but Contains checks are unaffected by them.
            _fileTypes.Add(fileType);
        }

        /// <summary>
        /// Determines if this transfer data factory can create some new data, given the current state.
        /// </summary>
        /// <returns>True if transfer data can be created.</returns>
        public override bool CanCreateData()
        {
            // When the current file already has an exportable suffix, it is used directly and no
            // export runs.
            bool canExport = _fileTypes.Contains(_geometryFileSuffix);

            //Check state of geometry, error if not at Design Modeler level
            if (!_bRunning && (_geometryFileSuffix != "AGDB") && (_geometryFileSuffix != "SCDOC") && !canExport && (_geometryFileSuffix != "FEDB"))
            {
                // With the modeler closed, only AGDB, SCDOC, FEDB or a directly exportable suffix
                // can be handled; anything else must be edited first.
                StandardMessageEvent evt = new StandardMessageEvent(Melmedex.Core.Messaging.MessageType.Information, 
                    "NeedsEditingInDM", "DMAddin", 
                    Melmedex.Core.Locale.Message.Format("EditNeededForExporting"), 
                    Melmedex.Core.Locale.Message.Format("EditNeededForExportingDetail"));
                Thread.Sleep(100); // sleep is required, bug in framework fires the event too early without it.
                EventManager.FrameworkInstance.PublishAndWait(evt);
                return false;
            }
            // An FEDB file that is not directly exportable cannot be transferred at all, so it
            // gets its own message.
            if ((!_bRunning) && (_geometryFileSuffix == "FEDB") && !canExport)
            {
                StandardMessageEvent evt = new StandardMessageEvent(Melmedex.Core.Messaging.MessageType.Information,
                    "CannotTransferFEDB", "DMAddin",
                    Melmedex.Core.Locale.Message.Format("CannotTransferFEDB"),
                    null);
                // Here the pause follows the publish, unlike the first branch.
                EventManager.FrameworkInstance.PublishAndWait(evt);
                Thread.Sleep(100); // sleep is required, bug in framework fires the event too early without it.
                return false;
            }

            // A running modeler can always export, so creation is allowed.
            return true;
        }

        /// <summary>
        /// Creates new transfer data for this factory.
        /// </summary>
        /// <returns>A data reference to the new transfer data.</returns>
        public override DataReference CreateData()
        {
            //We will take the geometry's address currently
            DataReference geometry = Addin.GetDataReferenceFromContainer(_context, _container, "Geometry");
            DataReference geometryFile = null;
            // Defaults to the current geometry file; it is replaced below only when an export is
            // needed.
            geometryFile = DataModelHelper.GetProperty<DataReference>(_context, geometry, "GeomFileReference");


             // For a suffix that is not directly exportable, the file is exported and its new path
             // registered.
             if (!_fileTypes.Contains(_geometryFileSuffix))
             {
                 string filePath = Addin.ResolveTargetFilePath(_context, _container, _transferType, null, null);

                 ExportInvoker.InvokeAndWait(_context, _container, filePath);

                 geometryFile = Addin.RegisterGeometryFile(_context, _container, filePath); 
             }


            // There is no data in the container until after
            // the export is performed (the target data is not available). So the
            // export  command needs to insert it's own data into the container, 
            // after export is performed.

            DataObjectContainer magicContainer = null;
            GeometryExportDataObject exportdata = null;

            // The export data object is created under the write lock because constructing it
            // inserts it into the container.
            using (_context.ContainerWriteLock(_container))
            {
                magicContainer = (DataObjectContainer)_context.Project.GetContainerObject(
                    _container, "DesignModelerMagicKey");
                exportdata = new GeometryExportDataObject(_transferType, magicContainer);
            }

            // TransferFile is set after the lock is released, once the object already sits in the
            // container.
            exportdata.TransferFile = geometryFile;
            return exportdata.GetDataReference();
        }

        /// <summary>
        /// Updates existing transfer data.
        /// </summary>
        /// <param name="data">The data to be updated.</param>
        public override void UpdateData(DataReference data)
        {

            // The status tracker decides whether any work is needed; an up-to-date transfer
            // returns unchanged.
            ITransferDataStatusTracker dataStatTracker = _context.Project.Bind<ITransferDataStatusTracker>(data);


            if (!dataStatTracker.IsTransferDataOutOfDate())
            {
                //No need to change anything
                return;
            }


            //Get the current geometry file
            //
            string targetFilePath = GetGeometryFileInvoker.InvokeAndWait(_context, _container);
            // Only design point files are re-exported here; for other files, resetting the tracker
            // is enough.
            if ((Addin.IsDesignPointFile(_context, targetFilePath)))
            {
                // temporary fix to solve the transfer problem of the design points 
                GeometryExportDataObject exportData = _context.Project.Bind<GeometryExportDataObject>(data);
                // obtain the existing transfer file path
                string oldFilePath = DataModelHelper.GetProperty<string>(_context, exportData.TransferFile, "Location");
                string newFilePath = Addin.ResolveTargetFilePath(_context, _container, _transferType, null, null);
                // Paths are compared before exporting, so an unchanged path skips registering a
                // second file reference.
                bool resolvedFilesMatch = (newFilePath == oldFilePath);

                // The export runs even when the path matches, overwriting the old file with
                // current geometry.
                ExportInvoker.InvokeAndWait(_context, _container, newFilePath);

                // if the resolved file name did not change, then we do not need to register it
                if (!resolvedFilesMatch)
                {
                    // register the new geometry file.  There is no way to unregister
                    // the old, because we have no way of knowing if it is being used for
                    // some other transfer.
                    DataReference geometryFile = Addin.RegisterGeometryFile(_context, _container, newFilePath);

                    //set the new file in our currrent data if using the new file

                    exportData.TransferFile = geometryFile;
                }
            }
            // if not a design point file, the data tracker has been reset with signal and nothing 
            // needs to change.

            // new geometry - reset the tracker  so that the cell becomes green again.
            //the target data no need to update
            //update the tracker
            dataStatTracker.ResetSignal();

        }


        /// <summary>
        /// Destroys some existing transfer data controlled by this factory.  Need to unregister files we export.
        /// </summary>
        /// <param name="data">The data to be destroyed.</param>
        public override void DestroyData(DataReference data)
        {
            // Binding happens before the unregister step, so the object is still available to
            // delete afterwards.
            GeometryExportDataObject exportData = _context.Project.Bind<GeometryExportDataObject>(data);

            // A null TransferFile skips unregistering but still deletes the data object.
            DataReference geometryFile = DataModelHelper.GetProperty<DataReference>(_context, data, "TransferFile");
            if (geometryFile != null)
            {
                DataReference geometry = Addin.GetDataReferenceFromContainer(_context, _container, "Geometry");
                DataReference currentGeometryFile = null;
                currentGeometryFile = DataModelHelper.GetProperty<DataReference>(_context, geometry, "GeomFileReference");

                // only unregister the file if it's different from the 'new' geometry file
                if (currentGeometryFile != geometryFile)
                {
                    // An unregister failure is written to the console and ignored, so the data
                    // object is still deleted.
                    try
                    {
                        // unregister the geometry file.
                        Addin.UnregisterGeometryFile(_context, _container, geometryFile, true);
                    }
                    catch (Exception e)
                    {
                        // Only the message is kept; the stack trace is lost.
                        Console.WriteLine(e.Message);
                    }
                }
            }

            // Deletion runs under the container write lock, as in ReleaseDataConnectionHelper.
            DataObjectContainer magicContainer = null;

            using (_context.ContainerWriteLock(_container))
            {
                magicContainer = _context.Project.GetContainerObject(_container,
                    "DesignModelerMagicKey") as DataObjectContainer;
                magicContainer.DeleteDataObject(exportData);
            }
        }
    }
}
