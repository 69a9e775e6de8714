// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.IO;
using Melmedex.Core.Framework;

namespace Melmedex.Core.Persistence.Commands
{
    /// <summary>The user's choices of what an archive holds (DPFiles, ExternalFiles, UserFiles), kept for the session.</summary>
    public partial class ArchiveSettings
    {
        private static readonly ArchiveSettings instance = new ArchiveSettings();
        private readonly Dictionary<string, bool> options = new Dictionary<string, bool>();
        private static readonly Dictionary<string, string> labels = new Dictionary<string, string>
        {
            { "DPFiles", "Include the files of the design points" },
            { "ExternalFiles", "Include the files outside the project directory" },
            { "UserFiles", "Include the user's files" },
        };

        public static ArchiveSettings Instance { get { return instance; } }

        public string GetArchiveLabel(string option) { return labels.TryGetValue(option, out string label) ? label : option; }

        public bool GetArchiveOption(string option) { return options.TryGetValue(option, out bool value) && value; }

        public void SetArchiveOption(string option, bool value) { if (option != null) options[option] = value; }

        /// <summary>Whether the project has a user files directory with files in it.</summary>
        public static bool AreUserFilesAvailable()
        {
            string directory = Path.Combine(Session.Current.Project.FileManager.RootDirectory, "user_files");
            return Directory.Exists(directory) && Directory.GetFiles(directory, "*", SearchOption.AllDirectories).Length > 0;
        }
    }
}
