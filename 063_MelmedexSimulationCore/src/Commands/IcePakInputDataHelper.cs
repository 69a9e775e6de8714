/*
 * Pulls IcePak results into a Setup cell. It reads the upstream SummaryFile and LoadFiles
 * references and requires the summary file to exist on disk. Each load file is copied into the
 * data transfer directory under its own name, and the summary file path is returned. Any failure
 * along the way surfaces as one generic InvalidOperationException.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System;
using System.IO;
using Melmedex.Core.Locale;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Addins.Infrastructure.Utilities;

namespace Melmedex.Simulation.Core.Commands
{
    #region IcePak Input Data Helper

    /// <summary>
    /// InputDataHelper for IcePak
    /// </summary>
    internal sealed class IcePakInputDataHelper : SetupContainerInputDataHelper
    {
        internal IcePakInputDataHelper(IFullContext context,
            DataContainerReference container,
            string dataTransferIdentifier,
            string solverType) : base(context, container, dataTransferIdentifier, solverType, "")
        {
        }

        internal override string ObtainTransferDataFromUpstreamContainer(DataReference transferData)
        {
            //Get dataroom LoadFiles of upstream component's transfer data
            string icePakLoadFilePath = null;
            try
            {
                // Both references are read before anything is checked, so a failing property read
                // also ends in the generic message below.
                DataReferenceSet icePakDataReferenceSetLoadFiles = 
                    (DataReferenceSet)DataModelHelper.GetProperty<DataReferenceSet>(context, transferData, "LoadFiles");
                DataReference icePakDataReferenceSummaryFile =
                    (DataReference)DataModelHelper.GetProperty<DataReference>(context, transferData, "SummaryFile");

                icePakLoadFilePath =(string)DataModelHelper.GetProperty<string>(context, icePakDataReferenceSummaryFile, "Location");

                if (!File.Exists(icePakLoadFilePath))
                {
                    throw new InvalidOperationException(Message.Format(
                        "Cannot refresh {0}.  IcePak SummaryFile does not exist: {1}",
                        FormatUtilities.FormatComponentDisplayName(container),
                        icePakLoadFilePath));
                }

                // Missing load files are not fatal: an error is published and the summary path is
                // still returned.
                if (icePakDataReferenceSetLoadFiles == null)
                {
                    ErrorHelper.PublishErrorMessage(Message.Format("No load files were detected in the connected IcePak system." +
                        "\nThe imported load will be added but not valid."));
                    return icePakLoadFilePath;
                }

                //For each LoadFile, copy them in transfer directory
                foreach (DataReference icePakFile in icePakDataReferenceSetLoadFiles)
                {
                    string icePakFilePath = (string)DataModelHelper.GetProperty<string>(context, icePakFile, "Location");
                    string copyLocation = Path.Combine(dataTransferFilesDirectory, Path.GetFileName(icePakFilePath));
                    // Files are copied with overwrite under their bare names, so two load files
                    // with the same name from different folders leave only the later one.
                    File.Copy(icePakFilePath, copyLocation, true);
                }
            }
            catch (Exception)
            {
                // Every exception in the block is replaced by this one message, and the original
                // is not kept. That includes the specific missing-summary message above and any
                // copy failure.
                throw new InvalidOperationException(Message.Format("No Ice Pak data provided by upstream cell."));
            }
            
            return icePakLoadFilePath;
        }
    }

    #endregion
}
