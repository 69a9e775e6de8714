/*
 * Keeps the App Builder user preferences in one serialized object: the last-used folders, the
 * recent project list and two feature flags. The object is read from a single file under the user
 * data directory when the class is constructed. Each setter and each change to the project list
 * calls Save at once, so the file is rewritten in full after every change and nothing is batched.
 * Loading also drops recent projects whose files have disappeared, and that can itself trigger a
 * write.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melmedex.ACT.Core;
using Melmedex.ACT.Core.Messages;
using Melmedex.ACT.Core.Utilities;
using Melmedex.Utilities;

namespace Melmedex.ACT.AppBuilder
{
    public class IDEPreferences
    {
        /// <summary>
        /// Set once in the constructor; both Save and Load read it.
        /// </summary>
        private readonly string _filename;
        /// <summary>
        /// Not null once the constructor has run, because Load falls back to a fresh default
        /// object.
        /// </summary>
        private SerializableIDEPreferences _data;

        #region GUI

        public string LastProjectFolder
        {
            get { return _data.LastProjectFolder; }
            set
            {
                _data.LastProjectFolder = value;
                // Each assignment costs one full rewrite of the preferences file.
                Save();
            }
        }

        public string LastExtensionFolder
        {
            get { return _data.LastExtensionFolder; }
            set
            {
                _data.LastExtensionFolder = value;
                Save();
            }
        }

        public string LastExportResourceFolder
        {
            get { return _data.LastExportResourceFolder; }
            set
            {
                _data.LastExportResourceFolder = value;
                Save();
            }
        }

        #endregion

        #region Init

        public IDEPreferences()
        {
            // The path is the user data directory plus "ACT/preferences/appbuilder"; the file
            // itself has no extension.
            _filename = Path.Combine(ApplicationConfiguration.DefaultConfiguration.UserDataDirectoryPath, "ACT", "preferences", "appbuilder");
            // Must come after _filename is assigned, since Load reads it.
            Load();
        }

        private void Save()
        {
            string data = SerializationUtils.Serialize(_data);
            File.WriteAllText(_filename, data);
        }

        private void Load()
        {
            // A missing file is treated as a first run: defaults are used and nothing is written
            // until a setter or project change calls Save.
            if (!File.Exists(_filename))
            {
                _data = new SerializableIDEPreferences();
                return;
            }

            string data = File.ReadAllText(_filename);
            // A null deserialization result is replaced by defaults so every member can use _data
            // without a null check.
            _data = SerializationUtils.Deserialize<SerializableIDEPreferences>(data) ?? new SerializableIDEPreferences();
            // Pruning runs only when a file existed, and it saves if anything was removed.
            RemoveNoLongerExistingProjects();
        }

        #endregion

        #region Projects

        /// <summary>
        /// Drops the entries whose Path no longer exists on disk and logs one warning per dropped
        /// entry unless logWarning is false. It writes the file only when at least one entry was
        /// removed.
        /// </summary>
        public void RemoveNoLongerExistingProjects(bool logWarning = true)
        {
            // ToList materializes the matches so the list is not modified while it is being
            // enumerated.
            var todelete = _data.RecentProjects.Where(rp => !File.Exists(rp.Path)).ToList();
            _data.RecentProjects.RemoveAll(todelete.Contains);
            if (logWarning)
            {
                foreach (var projectInfo in todelete)
                {
                    Log.WriteWarning(string.Format("Project lost '{0}' : project file no longer exist", projectInfo.Path));
                }
            }
            if (todelete.Any())
            {
                Save();
            }
        }

        /// <summary>
        /// Paths are compared with ordinal, case-sensitive string equality, so "C:\a.actpj" and
        /// "c:\a.actpj" become two entries. The method returns the matching entry whether it was
        /// just added or already present.
        /// </summary>
        public ProjectInfo AddProject(string path)
        {
            if (_data.RecentProjects.All(p => p.Path != path))
            {
                _data.RecentProjects.Add(new ProjectInfo {Path = path, LastTimeUse = DateTime.Now,  FirstTimeUse = DateTime.Now});
                Save();
            }
            return GetProjectInfoWithPath(path);
        }

        /// <summary>
        /// Unknown paths are ignored with no write.
        /// </summary>
        public void UseProject(string path)
        {
            var projectInfo = _data.RecentProjects.FirstOrDefault(p => p.Path == path);
            if (projectInfo == null)
            {
                return;
            }
            projectInfo.LastTimeUse = DateTime.Now;
            Save();
        }

        /// <summary>
        /// Returns the live list rather than a copy, so later additions and removals show through.
        /// </summary>
        public IEnumerable<ProjectInfo> RecentProjects
        {
            get { return _data.RecentProjects; }
        }

        /// <summary>
        /// Returns null when no entry has exactly this path.
        /// </summary>
        public ProjectInfo GetProjectInfoWithPath(string path)
        {
            return _data.RecentProjects.FirstOrDefault(p => p.Path == path);
        }

        #endregion

        #region actions

        public bool BetaFlag
        {
            get { return _data.BetaFlag; }
            set
            {
                _data.BetaFlag = value;
                Save();
            }
        }

        public bool AdvancedXmlBuilder
        {
            get { return _data.AdvancedXmlBuilder; }
            set
            {
                _data.AdvancedXmlBuilder = value;
                Save();
            }
        }

        #endregion
    }
}
