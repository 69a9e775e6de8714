/*
 * Saves the project by reading the setup and project data objects under a container read lock,
 * building a target path in the system working directory and sending a SAVE message with that
 * path. It then looks for the latest matching "*.ice.xml" file near that path. If one is found, it
 * registers the file, stores the file reference on the setup object under a write lock, and
 * associates the file with the container. The command returns without doing anything when either
 * data object is absent.
 */
using Melmedex.Core.Commands;
using OCommands = Melmedex.IcePak.Commands;
using Melmedex.Utilities;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.IcePak.DataModel;
using Melmedex.IceUtils;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.IcePak.Core;
using Melmedex.Core.DataModel;
using System;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.Core.FileManagement.Commands;
using Addin = Melmedex.IcePak.Core.Addin;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using System.Text;
using System.IO;
using Core = Melmedex.IcePak.Core;

namespace Melmedex.IcePak.Commands
{
    /// <summary>
    /// Command to save the project.
    /// </summary>
    [Command("Save", Exposure = ExposureLevel.Session)]
    public partial class Save
    {
        /// <summary>
        /// Reference to the container.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// Execute the command's logic using the given <see cref="IFullContext"/>.
        /// </summary>
        /// <param name="context">Command context used to perform this command.</param>
        public void Execute(IFullContext context)
        {
            // get the data object container from the given container.
            var dataObjectContainer = (DataObjectContainer)context.Project.GetContainerObject(Container, Core.Addin.IcepakContainerKey);
            // Both data objects are needed below: the setup object provides the message target and
            // the project object provides the file name.
            if (!dataObjectContainer.HasDataObject<SetupDataObject>("SetupDataObject") || !dataObjectContainer.HasDataObject<IcePakProjectDataObject>("IcePakProject"))
            {
                return;
            }

            var sysWorkDir = Melmedex.IceUtils.Utilities.GetSystemWorkingDirectory(context, Container, Core.Addin.ContainerInfo.SystemName);

            SetupDataObject setupDataObject = null;
            IcePakProjectDataObject icepakProjectDataObject = null;
            string project = string.Empty;

            // The project name is copied out inside the lock, so the lock is released before the
            // slower path and messaging work.
            using (context.ContainerReadLock(Container))
            {
                setupDataObject = dataObjectContainer.GetDataObject<SetupDataObject>("SetupDataObject");
                icepakProjectDataObject = dataObjectContainer.GetDataObject<IcePakProjectDataObject>("IcePakProject");

                project = icepakProjectDataObject.Project;
            }

            // Build xf file path
            var xmlFilePath = new StringBuilder();
            // Joins the working directory and the project name with the native separator, e.g.
            // "dir" and "proj" give "dir\proj" on Windows.
            xmlFilePath.AppendFormat("{0}{1}{2}", sysWorkDir, Path.DirectorySeparatorChar, project);

            // Create directories path if not exists
            Melmedex.Utilities.FileSystem.EnsureDirectoriesExistInFilePath(xmlFilePath.ToString());

            // Directories were created with the native path first; only the string sent in the
            // message and used for the lookup uses forward slashes.
            xmlFilePath.Replace(@"\", "/");

            //Save Icepak XML file
            try
            {
                IceLauncher.SendMessage(context, setupDataObject.GetDataReference(), "SAVE", xmlFilePath.ToString());
            }
            catch (Exception)
            {
                // The original exception is not passed on, so the caller sees only the localized
                // "Save failed" message.
                throw new UserReadableFailureException(Message.Format("Save failed"));
            }
            
            // Associate XML file with container
            #region Associate XML file with container

            String latestXml = null; String[] allForXml = null;
            // latestXml stays null when no matching file exists, which skips the association step.
            Core.Utilities.getLatestFileSet(xmlFilePath.ToString(), "*.ice.xml", null, out latestXml, out allForXml);

            if (!string.IsNullOrEmpty(latestXml))
            {
                DataReference reference = null;
                using (context.ContainerReadLock(Container))
                {
                    // Check if already have an assoiated XML file
                    reference = (DataReference)context.Project.GetProperty(setupDataObject.GetDataReference(), "XmlFile");
                }

                // The file type and the existing reference, possibly null when no file was
                // associated yet, are passed to SetFile with the new path.
                DataReference typeRef = GetFileTypeQuery.InvokeAndWait(context, "IcePakXmlType");

                // Set file
                DataReference fileRef = null;
                fileRef = Melmedex.IceUtils.Utilities.SetFile(context, latestXml, typeRef, reference);
                using (context.ContainerWriteLock(Container))
                {
                    // Only the field assignment needs the write lock; registering the file and
                    // associating it run outside the lock.
                    setupDataObject.XmlFile = fileRef;
                }

                // Associate file with container
                AssociateFileWithContainerCommand.InvokeAndWait(context, fileRef, Container);
            }
            #endregion
        }
    }
}
