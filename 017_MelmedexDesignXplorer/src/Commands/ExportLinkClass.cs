/*
 * Checks before writing that a target path can be written, and throws a user-readable failure
 * naming the read-only directory or file.
 */
using System.CodeDom.Compiler;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.ProgressMonitoring;


namespace Melmedex.DesignXplorer.Commands
{
public class ExportLinkClass
{
    public static void CheckFilePath(string filename)
    {
        // A null or empty filename skips every check and returns without error.
        if (!string.IsNullOrEmpty(filename))
        {
            string directoryName = System.IO.Path.GetDirectoryName(filename);
            // A bare name such as "out.csv" has an empty directory part, so the current directory
            // "." is checked instead.
            if (string.IsNullOrEmpty(directoryName))
            {
                directoryName = ".";
            }
            if (Melmedex.Utilities.FileSystem.IsReadOnly(directoryName))
            {
                throw new Melmedex.Core.Commands.UserReadableFailureException(Melmedex.Core.Locale.Message.Format("The specified directory is read-only. Path: {0}", directoryName));
            }
            // The file check runs only when the file already exists.
            if (System.IO.File.Exists(filename) && Melmedex.Utilities.FileSystem.IsReadOnly(filename))
            {
                throw new Melmedex.Core.Commands.UserReadableFailureException(Melmedex.Core.Locale.Message.Format("The specified file is read-only. Path: {0}", filename));
            }
        }
    }
}
}
