using System;
using System.IO;
using Melmedex.EngineeringData.Material;

namespace Melmedex.EngineeringData.Gui.Models
{
    /// <summary>
    /// Class used to track source library modification status
    /// </summary>
    internal class SourceStatus
    {
	    /// <summary>
	    /// Last time of file read
	    /// </summary>
	    public object lastRead;
	    /// <summary>
	    /// The last file length of source library
	    /// </summary>
	    public long lastFileLength;
	    /// <summary>
	    /// The time since last status check
	    /// </summary>
	    public DateTime lastStatusAccess = DateTime.MinValue;
	    /// <summary>
	    /// The materials in source
	    /// </summary>
	    public IMaterialColl materialsInSource;

        /// <summary>
        /// Based on file info for a source get the later of either its creation time or modified time.
        /// </summary>
        /// <param name="fileInfo">the file info of the source to get the file creation time or last modified time from.</param>
        /// <returns>a microsoft time object representing the last touch of the file</returns>
        public static DateTime timeFileLastTouched(FileInfo fileInfo)
        {
            // A null argument throws rather than returning a default time, so callers get no
            // fallback value for a missing file.
            if (fileInfo == null)
            {
                throw new Exception("Invalid file information provided.");
            }
            // A copied file can carry a creation time newer than its last write time, so the later
            // of the two is taken as the last touch.
            if (fileInfo.CreationTime < fileInfo.LastWriteTime)
            {
                return fileInfo.LastWriteTime;
            }
            else
            {
                // When the two times are equal the creation time is returned, which is the same
                // value.
                return fileInfo.CreationTime;
            }
        }
    }
}
