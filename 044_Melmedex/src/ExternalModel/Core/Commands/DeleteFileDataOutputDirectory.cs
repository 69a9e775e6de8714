/*
 * Deletes a conversion's output directory tree as a command. ExecuteCommand skips the work when
 * the path does not exist, otherwise calls DeleteDirectory, which clears the attributes on each
 * file and deletes it, recurses into each subdirectory, and then removes the emptied directory.
 * Any exception raised during deletion is replaced by a user-readable failure that names the path.
 * InvokeAndWait sets the path on a new command and blocks until the context has run it.
 */
using System;
using System.CodeDom.Compiler;
using System.IO;
using Melmedex.Addins.Infrastructure;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ExternalLoad.Common;

namespace Melmedex.ExternalModel.Core.Commands
{
    /// <summary>
    ///  Cleanup the output directory after a conversion
    /// </summary>
    [Command("DeleteFileDataOutputDirectory", Namespace = "ExternalModel", Exposure = ExposureLevel.Public)]
    [DataEntityMethodForJournaling("Melmedex.ExternalLoad.Core.Addin:ExternalModelSetup", "ExternalModelData", "DeleteFileDataOutputDirectory")]
    public partial class DeleteFileDataOutputDirectory : CommandHelper
    {
        /// <summary />
        [Parameter]
        public string OutputDirectoryPath;

        /// <summary />
        public static void DeleteDirectory(string directoryPath)
        {
            string[] files = Directory.GetFiles(directoryPath);
            string[] dirs = Directory.GetDirectories(directoryPath);

            foreach (string file in files)
            {
                // Resetting the attributes to Normal lets read-only files be removed, because
                // File.Delete throws on a read-only file.
                File.SetAttributes(file, FileAttributes.Normal);
                File.Delete(file);
            }

            foreach (string dir in dirs)
            {
                DeleteDirectory(dir);
            }
            // The non-recursive delete only succeeds because every file and subdirectory has
            // already been removed above.
            Directory.Delete(directoryPath, false);
        }

        /// <summary />
        public override void ExecuteCommand(IFullContext context)
        {
            try
            {
                // A missing directory counts as already cleaned, so it raises no error.
                if (Directory.Exists(OutputDirectoryPath))
                {
                    DeleteDirectory(OutputDirectoryPath);
                }
            }
            catch (Exception)
            {
                // Exception message - Failed to delete output directory {0}.
                throw new UserReadableFailureException(Message.Format("Failed to delete output directory {0}.", OutputDirectoryPath));
            }

            // No undo stuff here, just fire and forget
        }

        /// <summary />
        public override void ValidateArguments(IFullContext context)
        {
        }

        /// <summary>Runs the DeleteFileDataOutputDirectory command and waits for it.</summary>
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, string OutputDirectoryPath)
        {
            var command = new DeleteFileDataOutputDirectory { OutputDirectoryPath = OutputDirectoryPath };
            // Wait blocks the calling thread, and a failure inside the command comes back wrapped
            // in an AggregateException.
            context.InvokeAsync(new Melmedex.Core.Commands.InvokeConfiguration { WillBeWaitedFor = true }, command).Wait();
        }
    }
}
