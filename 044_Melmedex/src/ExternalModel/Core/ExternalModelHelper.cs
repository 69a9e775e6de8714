#region Using Directives

using System;
using System.Collections.Generic;
using System.IO;

using Melmedex.Addins.Infrastructure.ExternalDataDataTransfer;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;

using Melmedex.ExternalLoad.Common;
using Melmedex.ExternalLoad.Common.DataModel;
using Melmedex.ExternalLoad.Core;

using Melmedex.ExternalModel.Core.DataModel;
using Melmedex.ExternalModel.Core.DataModel.DataObjects;

using Melmedex.Core.FileManagement.Queries;
using Melmedex.Core.ProjectSchematic;
using Melmedex.Core.Locale;
using System.Linq;

#endregion // Using Directives

namespace Melmedex.ExternalModel.Core
{
    /// <summary>
    /// Internal helpers for file sources, dirty flags, setup icons and output objects.
    /// </summary>
    internal class ExternalModelHelper
    {
        /// <summary>
        /// Can tell if a File DataReference came from our internal repository or not
        /// </summary>
        /// <param name="fileData">DataReference to a fileData object to check</param>
        /// <returns></returns>
        public static bool IsFileDataFromRepository(DataReference fileData)
        {
            DataReference dataFile = DataModelHelper.GetProperty<DataReference>(CurrentContext.AsQueryContext, fileData, "File");
            // Assumes the property dictionary always contains IsRepositoryFile. A missing key
            // would throw.
            Dictionary<string, object> dataFileProperties = GetFileEntityPropertiesQuery.InvokeAndWait(CurrentContext.AsQueryContext, dataFile);
            if ((bool)dataFileProperties["IsRepositoryFile"])
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Updates the Setup data object's icon of the setup container passed in depending on if the Files data object is out of
        /// date or if the file provided as a data reference is out of date.
        /// </summary>
        /// <param name="context">Command context</param>
        /// <param name="setupContainer">Setup container to update</param>
        /// <param name="files">DataReference file that has changed and needs to be checked.</param>
        internal static void UpdateSetupDataObjectIcon(IFullContext context, DataContainerReference setupContainer, DataReference[] files)
        {
            DataReference emdData = CommonHelper.GetExternalLoadDataReference(context, setupContainer, "ExternalModelData");
            CommonHelper.UpdateSetupDataObjectIcon(context, setupContainer, emdData, files);
        }

        /// <summary>
        /// Returns the ExteralModelOutput DR object inside container, creates one if one does not exist.
        /// </summary>
        /// <param name="context">IFullContext context object to use to create the new ExternalModelOutput</param>
        /// <param name="setupContainer">DataContainerRefereance object to look through and create the ExternalModelOutput object</param>
        /// <returns>DataReference to the ExternalModelOutput object.</returns>
        internal static DataReference GetExternalModelOutput(IFullContext context, DataContainerReference setupContainer)
        {
            // Creates the output object under the container write lock only when none exists, so
            // repeated calls return the same object.
            DataReference dr = Addin.GetExternalLoadDataReferenceFromContainerByType("ExternalModelOutput", context, setupContainer);
            if (dr == null)
            {
                using (context.ContainerWriteLock(setupContainer))
                {
                    DataObjectContainer container = (DataObjectContainer)context.Project.GetContainerObject(setupContainer, ExternalLoadConstants.MagicKey);
                    ExternalModelOutput emOutput = new ExternalModelOutput("ExternalModelOutput", container);
                    dr = emOutput.GetDataReference();
                }
            }

            return dr;
        }

        /// <summary>
        /// Based on the Extension of the file, return the Application Source (format name) of the file.
        /// </summary>
        /// <param name="context">Command's data model access context</param>
        /// <param name="fileReference">DataReference that can be used to acquire the file path</param>
        /// <returns>Format name matching the file's extension.</returns>
        internal static string GetApplicationSourceForFile(IFullContext context, DataReference fileReference)
        {
            string filePath = DataModelHelper.GetProperty<string>(context, fileReference, "Location");
            string fileExt = Path.GetExtension(filePath);
            // Path.GetExtension returns null only for a null path. A file without an extension
            // gives an empty string and falls through to the scans.
            if (fileExt == null)
            {
                return string.Empty;
            }

            // Default extensions are checked across all parsers before the wider extension lists.
            // For example, if one parser lists ".x" as an extra extension and another uses it as
            // its default, the default wins.
            foreach (var node in FEParserHelper.ParserNodes.Values)
            {
                if (node.DefaultExtension.ToLowerInvariant().Equals(fileExt.ToLowerInvariant()))
                {
                    return node.Format;
                }
            }
            foreach (var node in FEParserHelper.ParserNodes.Values)
            {
                // This check assumes the Extensions lists hold lowercase entries, because only the
                // file extension is lowercased.
                if (node.Extensions.Contains(fileExt.ToLowerInvariant()))
                {
                    return node.Format;
                }
            }

            // When no parser matches, the localized "Unknown" text is returned rather than an
            // empty string.
            return Message.Format("Unknown");
        }

        /// <summary>
        /// Sets the dirty flag for the file data.
        /// </summary>
        /// <param name="context">IFullContext object for properties from the data model to set values into.</param>
        /// <param name="fileData">DataReference to the file data to mark as dirty.</param>
        public static void SetFileDataDirtyFlag(IFullContext context, DataReference fileData)
        {
            DataReference emfdOutput = DataModelHelper.GetProperty<DataReference>(context, fileData, "Output");
            // Unlike SetAllFileDataDirtyFlag, this does not check for a missing Output.
            DataModelHelper.SetProperty<bool>(context, emfdOutput, "Dirty", true);
        }

        /// <summary>
        /// Marks all file data dirty in the container.
        /// </summary>
        /// <param name="context">IFullContext command context.</param>
        /// <param name="container">Container reference to search through and set file data dirty.</param>
        public static void SetAllFileDataDirtyFlag(IFullContext context, DataContainerReference container)
        {
            // GetFilesData returns null for a null or non-matching container, in which case
            // there is nothing to mark.
            List<DataReference> filesData = GetFilesData(context, container);
            if (filesData == null)
            {
                return;
            }
            foreach (DataReference fileData in filesData)
            {
                DataReference emfdOutput = DataModelHelper.GetProperty<DataReference>(context, fileData, "Output");
                if (emfdOutput != null)
                {
                    DataModelHelper.SetProperty<bool>(context, emfdOutput, "Dirty", true);
                }
            }
        }

        /// <summary>
        /// Based on the container passed in, get the ExternalModelData's  Data Property
        /// and return all the FileData objects in it
        /// </summary>
        /// <param name="container">Current Container to look for FilesData objects</param>
        /// <returns>Returns valid file data objects if there is any.</returns>
        public static List<DataReference> GetFilesData(IFullContext context, DataContainerReference container)
        {
            if (container == null)
            {
                return null;
            }

            DataReference propertyObject = Addin.GetExternalModelDataReferenceFromContainer(context, container);
            if (propertyObject == null)
            {
                return null;
            }

            List<DataReference> filesData = DataModelHelper.GetProperty<List<DataReference>>(context, propertyObject, "FilesData");
            return filesData;
        }

        /// <summary>
        /// Matches only the Extensions lists, not DefaultExtension. The extension must include its
        /// leading dot, as Path.GetExtension returns it.
        /// </summary>
        internal static bool IsSupportedFormatType(string extension)
        {
            foreach (var node in FEParserHelper.ParserNodes.Values)
            {
                if (node.Extensions.Contains(extension.ToLowerInvariant()))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
