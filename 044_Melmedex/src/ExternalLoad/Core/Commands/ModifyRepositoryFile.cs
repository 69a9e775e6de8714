/*
 * Points an existing FileData at a repository file and then tells the owning External Load setup
 * container that its files were refreshed. ValidateArguments rejects a null container or one whose
 * type string does not equal the magic key. ExecuteCommand modifies the file first, then looks up
 * the container object and calls SignalFilesRefreshed while holding a write lock on that
 * container.
 */
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.Core.Units;
using Melmedex.ExternalLoad.Common;
using Melmedex.ExternalLoad.Common.DataModel;
using System;
using System.IO;

namespace Melmedex.ExternalLoad.Core.Commands
{
    /// <summary>
    /// Changes the file path of the existing FileData
    /// </summary>
    [Command("ModifyRepositoryFile", Namespace = "ExternalLoad",
        Exposure = ExposureLevel.Programming)]
    [DataContainerMethodForJournaling(ExternalLoadConstants.MagicKey, "ModifyRepositoryFile")]
    public partial class ModifyRepositoryFile : CommandHelper
    {
        /// <summary>
        /// Reference to the Setup container
        /// </summary>
        [Parameter]
        public DataContainerReference Container;
        /// <summary>
        /// Reference to the FileData to be modified
        /// </summary>
        [Parameter]
        public DataReference FileData;
        /// <summary>
        /// File to be modified in the FileData
        /// </summary>
        [Parameter]
        public DataReference RepositoryFile;

        public override void ExecuteCommand(IFullContext context)
        {
            // Change the file path
            FileCommandHelper.ModifyFile(context, FileData, RepositoryFile, null, true);
            // The lookup uses the same magic key that ValidateArguments compared the container
            // type against.
            var setup = context.Project.GetContainerObject(Container, ExternalLoadConstants.MagicKey) as DataObjectContainer;
            // The lock covers only the refresh signal, not the earlier ModifyFile call, and the
            // using block releases it even if the signal throws.
            using (context.ContainerWriteLock(Container))
            {
                setup.SignalFilesRefreshed();
            }
        }

        #region Validate Arguments
        public override void ValidateArguments(IFullContext context)
        {
            // The null check runs first, so GetContainerType is never called with a null
            // container.
            if (Container == null)
            {
                throw new ArgumentException("Container cannot be null.");
            }

            string type = context.Project.GetContainerType(Container);
            // string.Equals is an ordinal, case-sensitive comparison, so a type that differs from
            // the key only in letter case is still rejected.
            if (!type.Equals(ExternalLoadConstants.MagicKey))
            {
                throw new InvalidOperationException(Message.Format(@"Invalid Parameter Argument: The container type does not match the expected type."));
            }
        }
        #endregion
    }
}
