/*
 * Changes the path of an existing external model file data entry, but only when the new path is a
 * valid design point location. A disallowed location throws and leaves the entry untouched. After
 * the path is updated, the container setup is flagged dirty. A path in the current design point is
 * still accepted with a warning.
 */
using System;
using System.Linq;

using Melmedex.ExternalLoad.Common;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.ExternalModel.Core.DataModel;
using Melmedex.Core.Locale;

namespace Melmedex.ExternalModel.Core.Commands
{
    [Command("ModifyFileData", Namespace = "ExternalModel", Exposure = default(ExposureLevel))]
    [DataEntityMethodForJournaling("Melmedex.ExternalLoad.Core.Addin:ExternalModelSetup", "ExternalModelFileData", "ModifyFileData")]
    public partial class ModifyFileData : CommandHelper
    {
        [Parameter]
        public DataReference FileData;

        [Parameter]
        public string FilePath;

        /// <summary>
        /// Changes the file path of the existing FileData
        /// </summary>
        public override void ExecuteCommand(IFullContext context)
        {
            // The location check runs before any change, so an invalid path throws without
            // touching FileData or the dirty flag.
            if (CommonHelper.IsPathValidDesignPointLocation(FilePath))
            {
                // update FileData Path
                ExternalModelFileCommandHelper.ModifyFile(context, FileData, null, FilePath, false);

                // mark Container Setup Cell dirty flag
                ExternalModelHelper.SetFileDataDirtyFlag(context, FileData);

                if (CommonHelper.IsPathCurrentDesignPoint(FilePath))
                    ErrorHelper.PublishWarningMessage(Message.Format("Please note that it is not recommended to add files from design point working directories."));
            }
            else
                throw new InvalidOperationException(Message.Format("Unable to select input file from design point location."));
        }

        /// <summary>
        /// This command does no argument checks of its own, so FileData and FilePath reach
        /// ExecuteCommand as given.
        /// </summary>
        public override void ValidateArguments(IFullContext context)
        {

        }
    }
}
