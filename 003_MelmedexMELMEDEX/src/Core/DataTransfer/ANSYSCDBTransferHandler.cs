/*
 * Copies every file listed in the upstream reference's "AuxiliaryFiles" set into the working
 * directory as a hidden "MAPDLCdb" transfer of "ANFGeometry" data. RetrieveData replaces the
 * stored name list on each call and leaves FileName holding the last file copied.
 */
using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.MELMEDEX.DataModel;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;

namespace Melmedex.MELMEDEX.Core.DataTransfer
{
    /// <summary>
    /// This is hidden from the users because it is supposed to be used in conjunction with a MAPDL model upread
    /// </summary>
    [DataEntity("ANSYSCDBTransferData", Exposure = ExposureLevel.Hidden)]
    internal class ANSYSCDBTransferHandler : ReferenceDataTransferDataObject, IMelmedexInputFiles, IMelmedexFiles
    {
        public const string Type = "ANSYSCDBTransferData";

        /// <summary>
        /// Starts as an empty list, so FileNames is never null before RetrieveData has run.
        /// </summary>
        private List<string> fileNames = new List<string>(0);

        public ANSYSCDBTransferHandler(string name, DataObjectContainer cont)
            : base(name, cont)
        {
        }

        public override string TransferType
        {
            get {
                return "MAPDLCdb";
            }
        }

        public override string DataType
        {
            get { return GeometryDataType; }
        }

        public override string FileRefProperty
        {
            get { return "TransferFile";}
        }

        public List<string> FileNames
        {
            get { return fileNames; }
        }

        public override void RetrieveData(Melmedex.Core.Commands.IFullContext context, Melmedex.Core.DataModel.DataReference dr, string workingDir)
        {
            DataReferenceSet setManager = dr.GetProperty<DataReferenceSet>(context, "AuxiliaryFiles");

            // A missing set and an empty set both fail here with a user-readable error, so the
            // name list is never rebuilt empty.
            if ((setManager == null) || (setManager.Count == 0))
            {
                throw new UserReadableFailureException(Message.Format("No CDB files were available for transfer. Please ensure that the upstream container produces at least one CDB file."));
            }

            // A new list replaces the old one, so repeated retrievals do not pile up stale names.
            fileNames = new List<string>(setManager.Count);
            foreach (DataReference refer in setManager)
            {
                // FileName is overwritten on every pass; with three auxiliary files it ends up
                // naming the third copy.
                FileName = CopyFileReference(context, refer, workingDir, string.Empty);
                fileNames.Add(FileName);
            }
        }

        /// <summary>
        /// Declared after its use in DataType, which is fine for a const.
        /// </summary>
        private const string GeometryDataType = "ANFGeometry";
    }
}
