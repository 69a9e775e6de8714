// Stand-in of the host framework (see README): file helpers 097 calls.
using System;
using System.IO;

namespace Melmedex.Utilities
{
    public static partial class FileSystem
    {
        /// <summary>Moves a file; null when it moved, else the reason it did not.</summary>
        public static string MoveFile(string source, string target)
        {
            try
            {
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
