// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Security;
using System.Text;
using System.Xml;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Utilities;

namespace Melmedex.Core.FileManagement.Commands
{
    /// <summary>
    /// Downloads the repository's copy of each file imported from a repository over its local copy, through the
    /// repository handler an add-in registered (Factory&lt;IRepository&gt;), and keeps the modified time the
    /// repository reports. The files go to the handler as a fileInfoList of fileInfo elements.
    /// </summary>
    public static partial class SyncRepositoryFilesCommand
    {
        public static void InvokeAndWait(IProtectedContext context, List<DataReference> repositoryFiles)
        {
            IRepository repository = Factory<IRepository>.Create(RepositoryFileSourceEntity.RepositoryRegistrationName);
            if (repository == null) throw new InvalidOperationException("No repository handler is registered.");
            StringBuilder list = new StringBuilder("<fileInfoList>");
            foreach (DataReference file in repositoryFiles)
            {
                RepositoryFileSourceEntity entity = (RepositoryFileSourceEntity)context.Project.GetDataObject(file);
                list.Append("<fileInfo>")
                    .Append(Element("serverAddress", entity.Info.Server))
                    .Append(Element("workspace", entity.Info.Workspace))
                    .Append(Element("repositoryPath", entity.Info.RepositoryPath))
                    .Append(Element("destinationPath", Path.GetDirectoryName(entity.FilePath)))
                    .Append("</fileInfo>");
            }
            list.Append("</fileInfoList>");
            string returned;
            repository.DownloadRepositoryFiles(new CancellationWatcher(), list.ToString(), out returned);

            XmlDocument document = new XmlDocument();
            document.LoadXml(returned);
            List<string> failures = new List<string>();
            int index = 0;
            foreach (XmlNode node in document.DocumentElement.SelectNodes("fileInfo"))
            {
                RepositoryFileSourceEntity entity = (RepositoryFileSourceEntity)context.Project.GetDataObject(repositoryFiles[index++]);
                string message = node.SelectSingleNode("exceptionMessage")?.InnerText;
                string time = node.SelectSingleNode("modifiedTime")?.InnerText;
                if (!string.IsNullOrEmpty(message)) failures.Add(message);
                else if (!string.IsNullOrEmpty(time)) entity.LastModified = DateTime.Parse(time, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal);
            }
            if (failures.Count > 0) throw new InvalidOperationException(string.Join(Environment.NewLine, failures));
        }

        private static string Element(string name, string value) { return "<" + name + ">" + SecurityElement.Escape(value ?? "") + "</" + name + ">"; }
    }
}
