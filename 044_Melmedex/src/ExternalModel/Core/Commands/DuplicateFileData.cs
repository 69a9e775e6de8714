using System.Collections.Generic;
using System.Linq;
using System.CodeDom.Compiler;
using Melmedex.Addins.Infrastructure;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ExternalLoad.Common;
using Melmedex.ExternalLoad.Common.DataModel;
using Melmedex.ExternalModel.Core.DataModel;
using Melmedex.ExternalLoad.Core;

namespace Melmedex.ExternalModel.Core.Commands
{
    /// <summary>
    ///  Removes a data file from the outline
    /// </summary>
    [Command("DuplicateFileData", Namespace = "ExternalModel", Exposure = ExposureLevel.Internal)]
    [DataEntityMethodForJournaling("Melmedex.ExternalLoad.Core.Addin:ExternalModelSetup", "ExternalModelData", "DuplicateFileData")]
    public partial class DuplicateFileData : CommandHelper
    {
        ///<summary>
        ///Reference to the LoadData
        ///</summary>
        [Parameter]
        public DataReference LoadData;

        ///<summary>
        ///Reference to the FileData
        ///</summary>
        [Parameter]
        public DataReference FileData;

        /// <summary />
        public override void ExecuteCommand(IFullContext context)
        {
            // Get list of files
            List<DataReference> fileDataReferences = DataModelHelper.GetProperty<List<DataReference>>(context, LoadData, "FilesData");

            // Without a file list on the load data there is nowhere to add the copy, so the
            // command does nothing.
            if (fileDataReferences == null)
                return;

            // This is the file data to be duplicated.
            ExternalModelFileData modelFileData = context.Project.Bind<ExternalModelFileData>(FileData);

            if (modelFileData == null)
                return;

            // The copy is created in the same container as the load data.
            DuplicateArgs args = new DuplicateArgs(context, null, LoadData.Container, null, null, LoadData.Container);

            IDuplicate duplicateModelFileData = modelFileData;
            ExternalModelFileData newModelData = duplicateModelFileData.DuplicateObject(args) as ExternalModelFileData;

            if (newModelData == null)
                return;

            // Update the file identifier 
            string newFileIdentifier = ExternalDataHelper.GetFileIdentifier(context, fileDataReferences);
            // Identifiers are generated from the current list, so each must be added to the list
            // before the next one is requested.
            DataModelHelper.SetProperty<string>(context, newModelData.FileDataProperty, "FileIdentifier", newFileIdentifier);

            // The copy is added to the list before the supporting files get identifiers, so the
            // identifiers generated next are computed against a list that already includes the
            // copy.
            fileDataReferences.Add(newModelData.GetDataReference());
            DataModelHelper.SetProperty<List<DataReference>>(context, LoadData, "FilesData", fileDataReferences);

            // Update the file identifier for the supporting files
            List<DataReference> supportingFiles = CommonHelper.GetSupportingFiles(newModelData.FileDataProperty);

            foreach (var supportingFile in supportingFiles)
            {
                // A fresh identifier is requested for each supporting file.
                newFileIdentifier = ExternalDataHelper.GetFileIdentifier(context, fileDataReferences);
                DataModelHelper.SetProperty<string>(context, supportingFile, "FileIdentifier", newFileIdentifier);
            }

            // The duplicate creates a new output instance but it copies over the paths for the existing output files and this requires a remap  
            ExternalModelFileDataOutput modelFileDataOutput = context.Project.Bind<ExternalModelFileDataOutput>(newModelData.Output);

            // use existing output directory
            string outputDirectoryOfLatestPreProcess = ExternalModelFileCommandHelper.GetOutputDirectory(args.Context, modelFileDataOutput);
            // The copied output still holds the source's file paths; remapping points them at the
            // output directory and the copy's container, so the two entries don't share output
            // files.
            ExternalModelFileCommandHelper.RemapOutputFiles(context, modelFileDataOutput, outputDirectoryOfLatestPreProcess, true, newModelData.Container.ContainerReference);

            DataContainerReference containerToSave = LoadData.Container;
            using (context.ContainerWriteLock(containerToSave))
            {
                // Taking the write lock before signalling lets the project see the container as
                // modified so it gets saved.
                context.Project.SignalModified(containerToSave); // to mark project as dirty
            }
        }

        /// <summary />
        public override void ValidateArguments(IFullContext context)
        {
        }
    }
}
