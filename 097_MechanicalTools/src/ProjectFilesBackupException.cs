using System;

namespace MechanicalTools
{
    /// <summary>A project file that could not be backed up, with the reason.</summary>
    public class ProjectFilesBackupException : Exception
    {
        public ProjectFilesBackupException(string message, string file, Exception innerException)
            : base(message + " " + file, innerException)
        {
            File = file;
        }

        /// <summary>The file that was not backed up.</summary>
        public string File { get; private set; }
    }
}
