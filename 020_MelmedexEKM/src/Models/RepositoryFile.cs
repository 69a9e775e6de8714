/*
 * Carries one repository file entry and converts it to and from a small XML fragment whose root
 * element is fileInfo. ToXmlString writes only the members that are set, plus an optional
 * exception message, and returns an empty string when nothing was written. FromString parses one
 * fragment and FromMultipleString parses a fileInfoList root; both hand each fileInfo node to
 * FromXml. FromXml reads the known child elements and normalizes the server address and repository
 * path. The copy constructor duplicates the same six properties that the XML carries.
 */
namespace Melmedex.EKM.Models
{
    using System.Collections.Generic;
    using System.Xml;

    /// <summary>
    /// Defines the <see cref="RepositoryFile" />
    /// </summary>
    public class RepositoryFile
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RepositoryFile"/> class.
        /// </summary>
        public RepositoryFile()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RepositoryFile"/> class.
        /// </summary>
        /// <param name="copy">The copy<see cref="RepositoryFile"/></param>
        public RepositoryFile(RepositoryFile copy)
        {
            // Copies the six properties one by one; passing null for copy throws
            // NullReferenceException at the first access.
            this.Server = copy.Server;
            this.Workspace = copy.Workspace;
            this.IsLocal = copy.IsLocal;
            this.RepositoryPath = copy.RepositoryPath;
            this.DestinationPath = copy.DestinationPath;
            this.ModifiedTime = copy.ModifiedTime;
        }

        /// <summary>
        /// Gets or sets the Server
        /// </summary>
        public string Server { get; set; }

        /// <summary>
        /// Gets or sets the Workspace
        /// </summary>
        public string Workspace { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether IsLocal
        /// </summary>
        public bool IsLocal { get; set; }

        /// <summary>
        /// Gets or sets the RepositoryPath
        /// </summary>
        public string RepositoryPath { get; set; }

        /// <summary>
        /// Gets or sets the DestinationPath
        /// </summary>
        public string DestinationPath { get; set; }

        /// <summary>
        /// Gets or sets the ModifiedTime
        /// </summary>
        public string ModifiedTime { get; set; }

        /// <summary>
        /// The ToXmlString
        /// </summary>
        /// <returns>The <see cref="string"/></returns>
        public string ToXmlString()
        {
            // Passes null as the message, so this overload never emits an exceptionMessage
            // element.
            return this.ToXmlString(null);
        }

        /// <summary>
        /// The ToXmlString
        /// </summary>
        /// <param name="exceptionMessage">The exceptionMessage<see cref="string"/></param>
        /// <returns>The <see cref="string"/></returns>
        public string ToXmlString(string exceptionMessage)
        {
            // Builds a fresh document with fileInfo as its root, and each member that is set
            // becomes one child element in a fixed order. FromXml matches children by name, so the
            // order is not needed for reading back.
            XmlDocument document = new XmlDocument();
            XmlElement fileNode = document.CreateElement("fileInfo");
            document.AppendChild(fileNode);
            // Turns true as soon as any child element is added; it decides between returning the
            // XML text and returning an empty string.
            bool valid = false;
            XmlElement element;

            if (!string.IsNullOrEmpty(this.Server))
            {
                element = document.CreateElement("serverAddress");
                element.InnerText = this.Server;
                fileNode.AppendChild(element);
                valid = true;
            }

            if (!string.IsNullOrEmpty(this.Workspace))
            {
                element = document.CreateElement("workspace");
                element.InnerText = this.Workspace;
                fileNode.AppendChild(element);
                valid = true;
            }

            // Only true is ever written: when IsLocal is false no localMode element appears, and
            // FromXml then leaves IsLocal at its default of false.
            if (this.IsLocal)
            {
                element = document.CreateElement("localMode");
                element.InnerText = "true";
                fileNode.AppendChild(element);
                valid = true;
            }

            if (!string.IsNullOrEmpty(this.RepositoryPath))
            {
                element = document.CreateElement("repositoryPath");
                element.InnerText = this.RepositoryPath;
                fileNode.AppendChild(element);
                valid = true;
            }

            if (!string.IsNullOrEmpty(this.DestinationPath))
            {
                element = document.CreateElement("destinationPath");
                element.InnerText = this.DestinationPath;
                fileNode.AppendChild(element);
                valid = true;
            }

            if (!string.IsNullOrEmpty(this.ModifiedTime))
            {
                element = document.CreateElement("modifiedTime");
                element.InnerText = this.ModifiedTime;
                fileNode.AppendChild(element);
                valid = true;
            }

            // Written after the file members; FromXml has no branch for this name, so reading the
            // text back drops the message.
            if (!string.IsNullOrEmpty(exceptionMessage))
            {
                element = document.CreateElement("exceptionMessage");
                element.InnerText = exceptionMessage;
                fileNode.AppendChild(element);
                valid = true;
            }

            if (valid)
            {
                return document.InnerXml;
            }

            // Reached when every string member is null or empty, IsLocal is false and no message
            // was given.
            return string.Empty;
        }

        /// <summary>
        /// The FromMultipleString
        /// </summary>
        /// <param name="xmlstring">The xmlstring<see cref="string"/></param>
        /// <returns>The <see cref="List{RepositoryFile}"/></returns>
        public static List<RepositoryFile> FromMultipleString(string xmlstring)
        {
            List<RepositoryFile> fileList = new List<RepositoryFile>();

            // Null or empty input yields an empty list, while a document with any other root
            // yields null, so callers have to handle both results.
            if (string.IsNullOrEmpty(xmlstring))
            {
                return fileList;
            }

            XmlDocument document = new XmlDocument();
            // With no resolver, references in the text to external DTDs or entities are not
            // fetched; LoadXml throws XmlException on malformed text.
            document.XmlResolver = null;
            document.LoadXml(xmlstring);

            XmlNode root = document.DocumentElement;
            if ((root == null) || (root.Name != "fileInfoList"))
            {
                return null;
            }

            // Walks direct children only. Text, comment and non-fileInfo nodes make FromXml return
            // null and are skipped, so the list holds only parsed entries, in document order.
            for (XmlNode node = root.FirstChild; node != null; node = node.NextSibling)
            {
                RepositoryFile file = FromXml(node);
                if (file != null)
                {
                    fileList.Add(file);
                }
            }

            return fileList;
        }

        /// <summary>
        /// The FromString
        /// </summary>
        /// <param name="xmlstring">The xmlstring<see cref="string"/></param>
        /// <returns>The <see cref="RepositoryFile"/></returns>
        public static RepositoryFile FromString(string xmlstring)
        {
            if (string.IsNullOrEmpty(xmlstring))
            {
                return null;
            }

            XmlDocument document = new XmlDocument();
            document.XmlResolver = null;
            document.LoadXml(xmlstring);

            // If the root is not named fileInfo, FromXml returns null; malformed text makes
            // LoadXml throw before that.
            return FromXml(document.DocumentElement);
        }

        /// <summary>
        /// The FromXml
        /// </summary>
        /// <param name="fileRoot">The fileRoot<see cref="XmlNode"/></param>
        /// <returns>The <see cref="RepositoryFile"/></returns>
        public static RepositoryFile FromXml(XmlNode fileRoot)
        {
            // Null, or any node not named fileInfo, yields null rather than an empty object.
            if ((fileRoot == null) || (fileRoot.Name != "fileInfo"))
            {
                return null;
            }

            RepositoryFile file = new RepositoryFile();
            // Children are matched by name, and unknown names are ignored. If a name repeats, the
            // later element overwrites the earlier value; empty texts leave the property null.
            for (XmlNode node = fileRoot.FirstChild; node != null; node = node.NextSibling)
            {
                string key = node.Name;
                if (key == "serverAddress")
                {
                    string temp = node.InnerText;
                    if (!string.IsNullOrEmpty(temp))
                    {
                        if (!temp.StartsWith("http://") && !temp.StartsWith("https://"))
                        {
                            file.Server = "http://" + temp;
                        }
                        else
                        {
                            file.Server = temp;
                        }
                    }
                }
                else if (key == "workspace")
                {
                    if (!string.IsNullOrEmpty(node.InnerText))
                    {
                        file.Workspace = node.InnerText;
                    }
                }
                else if (key == "localMode")
                {
                    // Any casing of true counts as true, and any other text gives false. A true
                    // value also forces Workspace to Default, so element order matters: a
                    // workspace element after localMode overrides it, and one before is
                    // overwritten. ToXmlString writes workspace first, so a local entry that is
                    // read back always has Workspace Default.
                    file.IsLocal = node.InnerText.ToUpper() == "TRUE" ? true : false;
                    if (file.IsLocal)
                    {
                        file.Workspace = "Default";
                    }
                }
                else if (key == "repositoryPath")
                {
                    string temp = node.InnerText;
                    if (!string.IsNullOrEmpty(temp))
                    {
                        // Backslashes become forward slashes, so a\b\c.txt becomes a/b/c.txt;
                        // paths without backslashes are stored unchanged.
                        if (temp.Contains("\\"))
                        {
                            temp = temp.Replace("\\", "/");
                        }

                        file.RepositoryPath = temp;
                    }
                }
                else if (key == "destinationPath")
                {
                    if (!string.IsNullOrEmpty(node.InnerText))
                    {
                        file.DestinationPath = node.InnerText;
                    }
                }
                else if (key == "modifiedTime")
                {
                    if (!string.IsNullOrEmpty(node.InnerText))
                    {
                        file.ModifiedTime = node.InnerText;
                    }
                }
            }

            // Returned even when no child matched, so a bare fileInfo element yields an object
            // whose strings are all null and whose IsLocal is false.
            return file;
        }
    }
}
