using System.Linq;
using System.IO;

using Melmedex.CFX.CFXCore.Data;
using Melmedex.Core.Commands;

namespace Melmedex.CFX.CFXCore.Utils
{
    internal class SolutionRunDirectoryPathUtilities
    {
        //This throws an exception if the result is outside the scope of the model's directory
        internal static string ExtractRunDirectoryPathRelativeToAddinDirectory(string
            baseRunDirectory, string targetRunDirectory)
        {
            //The first part of the result is everything in the base run folder's full path aside from the base name
            //   For example, if the base run folder is "baseDir/name1", then this will give "baseDir/"
            string storageDescriptor = Path.GetFileName(baseRunDirectory);
            // E.g. base "a/b/run1" gives prefix "a/b/"; a trailing separator makes the file name
            // empty, so the prefix is the whole base.
            string originalBase = baseRunDirectory.Substring(0, baseRunDirectory.Length - storageDescriptor.Length);
            // Assumes the target starts with that prefix; a shorter target throws
            // ArgumentOutOfRangeException, and the prefix is never compared.
            string relativeRunDirectory = targetRunDirectory.Substring(originalBase.Length);

            return relativeRunDirectory;
        }
    }
}
