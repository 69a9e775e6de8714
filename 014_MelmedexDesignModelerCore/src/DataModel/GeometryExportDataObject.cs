using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.DesignModeler.Core.Commands;
using System;
using System.IO;
using Melmedex.Core.Commands;

namespace Melmedex.DesignModeler.Core.DataModel
{
    /// <summary>
    /// Represents object to keep track of export caches (data wrapped to smaller entities)
    /// </summary>
    [DataEntity(EntityType, Usage = SpecUsage.Mandatory)]
    public class GeometryExportDataObject : DataObject, ITransferDataStatusTracker
    {
        public const string EntityType = "GeometryExportData";

        /// <summary>
        /// Data type for export cache (icem, mesh, mesh_prism...)
        /// </summary>
        [Spec(Usage = SpecUsage.Mandatory, Access = SpecAccess.ReadOnly)]
        public string DataType;
        /// <summary>
        /// Reference to transfer file
        /// </summary>
        [Spec(Usage = SpecUsage.Mandatory, Access = SpecAccess.ReadOnly)]
        public DataReference TransferFile;
        /// <summary>
        /// Indicates that cache is up to date
        /// </summary>
        [Spec(Usage = SpecUsage.Mandatory, Access = SpecAccess.ReadOnly)]
        public bool IsDataUpToDate = true;

        /// <summary>
        /// Constructor inherited from dataobjects
        /// </summary>
        /// <param name="dataType">Data Type</param>
        /// <param name="container">Container of export cache</param>
        public GeometryExportDataObject(string dataType, DataObjectContainer container)
            : base(dataType, container)
        {
            DataType = dataType;
        }

        /// <summary>
        /// Signals modification.
        /// </summary>
        public void SignalModified()
        {
            IsDataUpToDate = false;
        }

        /// <summary>
        /// Updates the data in the transfer file
        /// </summary>
        public void UpdateTransferData(Melmedex.Core.Commands.IFullContext context)
        {
            if (IsDataUpToDate == false)
            {
                // With no transfer file the flag stays false, so the cache keeps reporting out of
                // date.
                if (TransferFile == null)
                {
                    return;
                }
                string filePath = context.GetProperty<string>(TransferFile, "Location");
                // A missing or empty location also leaves the flag false, so a later call retries.
                if (!String.IsNullOrEmpty(filePath) && File.Exists(filePath))
                {
                    // The file is moved to backup before exporting to the same path, so the export
                    // writes a new file there.
                    if (Addin.IsDesignPointFile(context, filePath))
                    {
                        context.Project.FileManager.MoveFileToBackup(filePath);
                        Melmedex.DesignModeler.Core.Commands.ExportInvoker.InvokeAndWait(context, Container.ContainerReference, filePath);
                    }
                    // Set even when the file is not a design point file and nothing was exported,
                    // so such caches are only marked current.
                    IsDataUpToDate = true;
                }
            }
        }

        /// <summary>
        /// Resets the signal
        /// </summary>
        public void ResetSignal()
        {
            // Reset state
            IsDataUpToDate = true;
        }

        /// <summary>
        /// Checks to see if the transfer data are up to date
        /// </summary>
        /// <returns></returns>
        public bool IsTransferDataOutOfDate()
        {
            return !IsDataUpToDate;
        }
    }


    class GeometryFilePathSpec : FilePathSpec
    {
        public override object Validate(object value, IExecutionContext context)
        {
            var file = value as string;
            // Special paths skip the base validation and are returned unchanged.
            if (Addin.IsFilePathSpecial(file))
            {
                return file;
            }
            else
            {
                // The base result is cast with as, so any non-string result becomes null.
                return base.Validate(value, context) as string;
            }
        }

        public override string ConvertToJournalString(object value, IExecutionContext context)
        {
            if (Addin.IsFilePathSpecial(value as string))
            {
                // Special paths are written to the journal wrapped in double quotes with no
                // escaping of the content.
                return @"""" + (value as string) + @"""";
            }
            else
            {
                return base.ConvertToJournalString(value, context);
            }
        }
    }
}
