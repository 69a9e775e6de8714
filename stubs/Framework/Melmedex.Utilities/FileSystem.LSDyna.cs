// Stand-in of the host framework (see README): file helpers 097 calls.
using System;
using System.IO;

namespace Melmedex.Utilities
{
    public static partial class FileSystem
    {
        /// <summary>Moves a file (making the target's folder); null when it moved, else the reason it did not.</summary>
        public static string MoveFile(string source, string target)
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Move(source, target);
                return null;
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
    }
}
