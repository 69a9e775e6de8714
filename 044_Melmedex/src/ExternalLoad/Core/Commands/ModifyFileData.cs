/*
 * Changes the path stored in an existing FileData, but only when the new path passes the design
 * point location check. A path that fails the check makes the command throw, so nothing is
 * changed. When it passes, the file is modified first, then the FileData is marked dirty, and last
 * a warning may be published.
 */
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.Core.Units;
using Melmedex.ExternalLoad.Common;
using Melmedex.ExternalLoad.Common.DataModel;
using System;
using System.Linq;

namespace Melmedex.ExternalLoad.Core.Commands
{
    /// <summary>
    /// Changes the file path of the existing FileData
    /// </summary>
    [Command("ModifyFileData", Namespace ="ExternalLoad", 
        Exposure = ExposureLevel.Programming)]
    [DataEntityMethodForJournaling(ExternalLoadConstants.MagicKey, "ExternalLoadFileData", "ModifyFileData")]
    public partial class ModifyFileData : CommandHelper
    {
        /// <summary>
        /// Reference to the FileData to be modified
        /// </summary>
        [Parameter]
        public DataReference FileData;
        /// <summary>
        /// FilePath to be modified in the FileData
        /// </summary>
        [Parameter]
        public string FilePath;

        /// <summary>
        /// FilePath is passed with a null repository file, the opposite of ModifyRepositoryFile,
        /// which passes a repository file and a null path.
        /// </summary>
        public override void ExecuteCommand(IFullContext context)
        {
            if (CommonHelper.IsPathValidDesignPointLocation(FilePath))
            {
                // Change the file path
                FileCommandHelper.ModifyFile(context, FileData, null, FilePath, true);

                // Set FileData to dirty to onsolve
                ExternalDataHelper.SetFileDataDirtyFlag(context, FileData);

                // A path can pass the first check and still match the current design point, so the
                // warning is published after the change is already applied and does not undo it.
                if (CommonHelper.IsPathCurrentDesignPoint(FilePath))
                {
                    ErrorHelper.PublishWarningMessage(Message.Format("Please note that it is not recommended to add files from design point working directories."));
                }
            }
            else
            {
                // The path check is applied here and not in ValidateArguments, so a rejected path
                // only shows up at execution time.
                throw new InvalidOperationException(Message.Format("Unable to select input file from design point location."));
            }
        }

        /// <summary>
        /// No arguments are checked before execution.
        /// </summary>
        public override void ValidateArguments(IFullContext context)
        {
        }
    }
}
