using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using System;
using System.Collections.Generic;
using System.IO;
using Melmedex.Addins.Infrastructure.Utilities;

namespace Melmedex.Simulation.Core.Commands
{
    #region Fluent Input Data Helper

    /// <summary>
    /// InputDataHelper for Fluent system
    /// </summary>
    internal sealed class FluentInputDataHelper : SetupContainerInputDataHelper
    {
        internal FluentInputDataHelper(IFullContext context, DataContainerReference container,
            string dataTransferIdentifier, string solverType) :
            base(context, container, dataTransferIdentifier, solverType, "")
        {
        }

        internal override string ObtainTransferDataFromUpstreamContainer(DataReference transferData)
        {
            //Get dataroom DataFile reference of upstream from transferdata
            DataReference fluentDataReference = (DataReference)DataModelHelper.GetProperty<DataReference>(
                context, transferData, "DataFile");

            string fluentDataFile = (string)DataModelHelper.GetProperty<string>(context, fluentDataReference,
                "Location");

            if (!File.Exists(fluentDataFile))
            {
                throw new InvalidOperationException(Message.Format(
                    "Cannot refresh {0}.  Fluent DataFile does not exist: {1}",
                    FormatUtilities.FormatComponentDisplayName(container),
                    fluentDataFile));
            }

            // copy all files starting with "fluent_file_name-dat" from user directory to data transfer files location
            foreach (string fileToCopy in GetMatchingFluentFiles(fluentDataFile, "*.dat*"))
            {
                // Overwrites any existing file of the same name in the transfer directory.
                string copyLocation = Path.Combine(dataTransferFilesDirectory, Path.GetFileName(fileToCopy));
                File.Copy(fileToCopy, copyLocation, true);
            }

            //also copy all files starting with "fluent_file_name-cas" from user directory to data transfer files location
            foreach (string fileToCopy in GetMatchingFluentFiles(fluentDataFile, "*.cas*"))
            {
                string copyLocation = Path.Combine(dataTransferFilesDirectory, Path.GetFileName(fileToCopy));
                File.Copy(fileToCopy, copyLocation, true);
            }

            return fluentDataFile;
        }

        /// <summary>
        /// Gets the data files matching the passed fluent data file with the file extension to match
        /// </summary>
        /// <param name="dataFilePath"></param>
        /// <param name="fileExtensionToMatch"></param>
        /// <returns></returns>
        private IEnumerable<string> GetMatchingFluentFiles(string dataFilePath, string fileExtensionToMatch)
        {
            var directory = Path.GetDirectoryName(dataFilePath);

            var extension = Path.GetExtension(dataFilePath);
            // A ".gz" path has that extension removed first, so the stem below comes from the
            // uncompressed name.
            if (extension.ToLower().Equals(".gz"))
            {
                //strip the added Fluent user directory extension so can search for fluent project files
                var extensionLessFile = Path.GetFileNameWithoutExtension(dataFilePath);
                dataFilePath = Path.Combine(directory, extensionLessFile);
            }

            // strip auto-saver incremental timestep value from the filename
            var dataFileName = Path.GetFileNameWithoutExtension(dataFilePath);
            // Cuts the name at its last hyphen. Example: "run-0100" gives the pattern "run*.dat*".
            // A name with no hyphen is used whole.
            var lastIndexOf = dataFileName.LastIndexOf("-");
            if (lastIndexOf < 0)
            {
                lastIndexOf = dataFileName.Length;
            }
            // Files of any other run that share this prefix also match and are copied.
            var actualDataFileName = dataFileName.Substring(0, lastIndexOf);

            // search the file folder for all matching fluent project files
            return Directory.GetFiles(Path.GetDirectoryName(dataFilePath), string.Format("{0}{1}",
                actualDataFileName, fileExtensionToMatch));
        }
    }

    #endregion
}
