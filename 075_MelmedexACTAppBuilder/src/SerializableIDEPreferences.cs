/*
 * User preferences as public fields of a serializable class: recent projects with their first and
 * last use times, plus the folders last used for projects, extensions and resource export, and two
 * option flags.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Melmedex.ACT.Core;

namespace Melmedex.ACT.AppBuilder
{
    [Serializable]
    public class ProjectInfo
    {
        public String Path;
        public DateTime FirstTimeUse;
        public DateTime LastTimeUse;

        /// <summary>
        /// Delegates with an empty path, so all fields are set the same way as in the other
        /// constructor.
        /// </summary>
        public ProjectInfo() : this("")
        {
        }

        public ProjectInfo(string path)
        {
            Path = path;
            // new DateTime() equals DateTime.MinValue, and both times stay there until they are
            // set.
            FirstTimeUse = new DateTime();
            LastTimeUse = new DateTime();
        }
    }

    [Serializable]
    public class SerializableIDEPreferences
    {
        public List<ProjectInfo> RecentProjects;
        public string LastProjectFolder;
        public string LastExtensionFolder;
        public string LastExportResourceFolder;
        public bool BetaFlag;
        public bool AdvancedXmlBuilder;

        public SerializableIDEPreferences()
        {
            RecentProjects = new List<ProjectInfo>();
            // The Personal special folder is the user's documents folder, and projects default to
            // an ACTProjects subfolder inside it.
            LastProjectFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "ACTProjects");
            // Defaults to the extensions subfolder of the installation folder.
            LastExtensionFolder = Path.Combine(ACTAppConfiguration.ACTInstallFolder,"extensions");
            LastExportResourceFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            BetaFlag = false;
            AdvancedXmlBuilder = false;
        }
    }
}
