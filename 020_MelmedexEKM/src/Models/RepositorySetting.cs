/*
 * Holds a project's repository settings and stores them as an XML file, named by FileName, inside
 * the user files directory that FileManager.GetUserFilesDirectory gives for the project. OpenXml
 * reads that file into a new instance and keeps the field defaults where elements are missing;
 * Save writes a subset of the fields back as indented XML. Both use DateTimeFormat with the
 * invariant culture, so times round-trip to the second. Exist marks an instance that was loaded
 * from or written to disk. Some fields, such as Description, Comments and CheckInOption, are
 * neither read nor written here.
 */
namespace Melmedex.EKM.Models
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Xml;

    using Melmedex.Core.FileManagement;
    using Melmedex.Core.Locale;

    /// <summary>
    /// RepositorySetting is the object to save ".ekmRepository.xml" file
    /// </summary>
    public class RepositorySetting
    {
        /// <summary>
        /// Defines the FileName
        /// </summary>
        public const string FileName = ".ekmRepository.xml";

        /// <summary>
        /// Defines the DateTimeFormat
        /// </summary>
        public const string DateTimeFormat = "yyyy-MM-dd HH:mm:ss";

        /// <summary>
        /// Defines the DefaultPermissionText
        /// </summary>
        public static string DefaultPermissionText = Message.Format("Use Default Permission");

        /// <summary>
        /// Defines the ExclusiveControlText
        /// </summary>
        public static string ExclusiveControlText = Message.Format("Get Exclusive Control");

        /// <summary>
        /// Defines the VersionControlText
        /// </summary>
        public static string VersionControlText = Message.Format("Place under Version Control");

        /// <summary>
        /// Defines the Description
        /// </summary>
        public string Description = string.Empty;

        /// <summary>
        /// Defines the Comments
        /// </summary>
        public string Comments = string.Empty;

        /// <summary>
        /// Defines the AccessControl
        /// </summary>
        public AccessControlOption AccessControl;

        /// <summary>
        /// Defines the LocalProjectPath
        /// </summary>
        public string LocalProjectPath = string.Empty;

        /// <summary>
        /// Defines the FilePath
        /// </summary>
        public string FilePath = string.Empty;

        /// <summary>
        /// Defines the Connection
        /// </summary>
        public string Connection = string.Empty;

        /// <summary>
        /// Defines the Server
        /// </summary>
        public string Server = string.Empty;

        /// <summary>
        /// Defines the Workspace
        /// </summary>
        public string Workspace = "Default";

        /// <summary>
        /// Defines the CheckedOut
        /// </summary>
        public bool CheckedOut;

        /// <summary>
        /// Defines the ReleaseControl
        /// </summary>
        public bool ReleaseControl;

        /// <summary>
        /// Defines the CheckInOption
        /// </summary>
        public int CheckInOption;

        /// <summary>
        /// Defines the Backup
        /// </summary>
        public bool Backup = true;

        /// <summary>
        /// Defines the ResultFilesIncluded
        /// </summary>
        public bool ResultFilesIncluded = true;

        /// <summary>
        /// Defines the ExternalFilesIncluded
        /// </summary>
        public bool ExternalFilesIncluded = true;

        /// <summary>
        /// Defines the RepositoryTime
        /// </summary>
        public DateTime RepositoryTime = DateTime.MinValue;

        /// <summary>
        /// Defines the LocalTime
        /// </summary>
        public DateTime LocalTime = DateTime.MinValue;

        /// <summary>
        /// Defines the Exist
        /// </summary>
        public bool Exist;

        /// <summary>
        /// Defines the CredentialSaved
        /// </summary>
        public bool CredentialSaved;

        /// <summary>
        /// Defines the CacheServerEnabled
        /// </summary>
        public bool CacheServerEnabled;

        /// <summary>
        /// Defines the UserFilesIncluded
        /// </summary>
        public bool UserFilesIncluded;

        /// <summary>
        /// The GetFullPath
        /// </summary>
        /// <returns>The <see cref="string"/></returns>
        public string GetFullPath()
        {
            // Delegates to Repository.GetPath with Server, Workspace and FilePath. Workspace is
            // Default unless OpenXml read a non-empty workspace or a caller set it.
            return Repository.GetPath(this.Server, this.Workspace, this.FilePath);
        }

        /// <summary>
        /// The GetFileName
        /// </summary>
        /// <param name="localProject">The localProject<see cref="string"/></param>
        /// <returns>The <see cref="string"/></returns>
        public static string GetFileName(string localProject)
        {
            // A null or empty project gives an empty string, which DeleteFile treats as nothing to
            // delete.
            if (string.IsNullOrEmpty(localProject))
            {
                return string.Empty;
            }

            return Path.Combine(FileManager.GetUserFilesDirectory(localProject), FileName);
        }

        /// <summary>
        /// The DeleteFile
        /// </summary>
        /// <param name="localProject">The localProject<see cref="string"/></param>
        public static void DeleteFile(string localProject)
        {
            string filePath = GetFileName(localProject);
            // Does nothing when there is no project or no file; errors from File.Delete, such as a
            // file in use, still propagate.
            if (!string.IsNullOrEmpty(filePath))
            {
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }
            }
        }

        /// <summary>
        /// The OpenXml
        /// </summary>
        /// <param name="path">The path<see cref="string"/></param>
        /// <returns>The <see cref="RepositorySetting"/></returns>
        public static RepositorySetting OpenXml(string path)
        {
            // Every early return below hands back this default instance with Exist still false.
            // Callers can therefore tell a missing path, a missing file or a zero-length file
            // apart from a loaded one by checking Exist.
            RepositorySetting setting = new RepositorySetting();
            if (string.IsNullOrEmpty(path))
            {
                return setting;
            }

            if (!File.Exists(path))
            {
                return setting;
            }

            FileInfo existingInfo = new FileInfo(path);
            // A zero-byte file is treated as absent rather than passed to Load, which would throw
            // because it has no root element.
            if (existingInfo.Length < 1)
            {
                return setting;
            }

            XmlDocument document = new XmlDocument();
            // With no resolver, references in the file to external DTDs or entities are not
            // fetched; malformed content still makes Load throw XmlException.
            document.XmlResolver = null;
            document.Load(path);
            if (document == null)
            {
                return setting;
            }

            // The root element's name is not checked. Only its direct children are read, matched
            // by name, with unknown names ignored and a repeated name overwriting the earlier
            // value.
            XmlElement root = document.DocumentElement;
            if (root == null)
            {
                return setting;
            }

            for (XmlNode node = root.FirstChild; node != null; node = node.NextSibling)
            {
                string key = node.Name;
                string val = node.InnerText;
                if (key == "projectPath")
                {
                    setting.FilePath = val;
                }
                else if (key == "localMode")
                {
                }
                else if (key == "connection")
                {
                    setting.Connection = val;
                }
                else if (key == "serverAddress")
                {
                    setting.Server = val;
                }
                else if (key == "workspace")
                {
                    // An empty workspace keeps the default value Default instead of clearing it.
                    if (!string.IsNullOrEmpty(val))
                    {
                        setting.Workspace = val;
                    }
                }
                else if (key == "saveCredential")
                {
                    // Compares the lower-cased text, so True and TRUE count as true; any other
                    // text, including empty, gives false.
                    setting.CredentialSaved = val.ToLower() == "true" ? true : false;
                }
                else if (key == "backupProject")
                {
                    // A present element overrides the true default of its flag: backupProject with
                    // the text no, or with empty text, turns Backup off, while a missing element
                    // leaves Backup true. The two archive flags behave the same way.
                    setting.Backup = val.ToLower() == "true" ? true : false;
                }
                else if (key == "archiveResultFiles")
                {
                    setting.ResultFilesIncluded = val.ToLower() == "true" ? true : false;
                }
                else if (key == "archiveExternalFiles")
                {
                    setting.ExternalFilesIncluded = val.ToLower() == "true" ? true : false;
                }
                else if (key == "inTransfer")
                {
                    setting.CacheServerEnabled = val.ToLower() == "true" ? true : false;
                }
                else if (key == "cacheId")
                {
                }
                else if (key == "timeStamp")
                {
                    DateTime time;
                    // The text has to match yyyy-MM-dd HH:mm:ss exactly, so a one-digit month or
                    // day, or any trailing text, fails. A failed parse leaves RepositoryTime at
                    // MinValue.
                    if (DateTime.TryParseExact(val, DateTimeFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out time))
                    {
                        setting.RepositoryTime = time;
                    }
                }
                else if (key == "localTime")
                {
                    DateTime time;
                    // Follows the same exact-format rule as timeStamp; a failed parse keeps
                    // LocalTime at MinValue.
                    if (DateTime.TryParseExact(val, DateTimeFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out time))
                    {
                        setting.LocalTime = time;
                    }
                }
            }

            // Set only after a full parse, so Exist true means the file was present, non-empty and
            // well-formed XML.
            setting.Exist = true;
            return setting;
        }

        /// <summary>
        /// The Save
        /// </summary>
        /// <param name="path">The path<see cref="string"/></param>
        public void Save(string path)
        {
            // An empty path writes nothing and leaves Exist unchanged.
            if (string.IsNullOrEmpty(path))
            {
                return;
            }

            if (File.Exists(path))
            {
                // The old file is removed before the new one is written, so if a step before the
                // writer opens throws, no settings file remains at the path.
                File.Delete(path);
            }

            string dir = Path.GetDirectoryName(path);
            if (!Directory.Exists(dir))
            {
                // Creates any missing parent folders, such as a new project's user files
                // directory, so that XmlWriter.Create can open the path.
                Directory.CreateDirectory(dir);
            }

            XmlDocument document = new XmlDocument();
            XmlDeclaration declaration = document.CreateXmlDeclaration("1.0", "UTF-16", "yes");
            XmlElement root = document.CreateElement("repository");
            // DocumentElement is still null at this point, so InsertBefore with a null reference
            // appends the declaration. Adding root afterwards keeps the declaration first, as XML
            // requires.
            document.InsertBefore(declaration, document.DocumentElement);
            document.AppendChild(root);
            XmlElement element = document.CreateElement("projectPath");
            element.InnerText = this.FilePath;
            root.AppendChild(element);
            // localMode is always written as false, whatever the instance holds.
            element = document.CreateElement("localMode");
            element.InnerText = "false";
            root.AppendChild(element);
            element = document.CreateElement("connection");
            element.InnerText = this.Connection;
            root.AppendChild(element);
            element = document.CreateElement("serverAddress");
            element.InnerText = this.Server;
            root.AppendChild(element);
            element = document.CreateElement("workspace");
            element.InnerText = this.Workspace;
            root.AppendChild(element);
            element = document.CreateElement("saveCredential");
            element.InnerText = this.CredentialSaved ? "true" : "false";
            root.AppendChild(element);
            element = document.CreateElement("backupProject");
            element.InnerText = this.Backup ? "true" : "false";
            root.AppendChild(element);
            element = document.CreateElement("archiveResultFiles");
            element.InnerText = this.ResultFilesIncluded ? "true" : "false";
            root.AppendChild(element);
            element = document.CreateElement("archiveExternalFiles");
            element.InnerText = this.ExternalFilesIncluded ? "true" : "false";
            root.AppendChild(element);
            // Times are written in DateTimeFormat with the invariant culture, the exact form
            // OpenXml parses, so an untouched MinValue also reads back as MinValue. Precision
            // below one second is lost.
            element = document.CreateElement("timeStamp");
            element.InnerText = this.RepositoryTime.ToString(DateTimeFormat, CultureInfo.InvariantCulture);
            root.AppendChild(element);
            element = document.CreateElement("localTime");
            element.InnerText = this.LocalTime.ToString(DateTimeFormat, CultureInfo.InvariantCulture);
            root.AppendChild(element);

            // Uses two-space indentation and CRLF line breaks; NewLineHandling.Replace also turns
            // line breaks inside element text into CRLF.
            XmlWriterSettings settings = new XmlWriterSettings
            {
                Indent = true,
                IndentChars = "  ",
                NewLineChars = "\r\n",
                NewLineHandling = NewLineHandling.Replace
            };

            // The using block disposes the writer, which flushes and closes the file before Exist
            // is set.
            using (XmlWriter writer = XmlWriter.Create(path, settings))
            {
                document.Save(writer);
            }

            // Marks the instance as stored on disk, matching what OpenXml sets after a successful
            // load.
            this.Exist = true;
        }
    }
}
