using Melmedex.CFX.Foundation.Utils;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.Locale;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Utilities;
using System.Collections.Generic;
using System.IO;

namespace Melmedex.VistaTF.DataModel.Commands
{
    /// <summary>
    /// 
    ///  <para>
    /// Imports throughflow data into the Vista TF Setup from an existing throughflow template file.
    /// </para>
    /// 
    /// </summary>
    [global::Melmedex.Core.DataModel.ProjectSystem.DataContainerMethodForJournaling("Melmedex.VistaTF.DataModel.DataModelAddin:VistaTF Setup", "ImportTemplate")]
    [global::Melmedex.Core.Commands.Command("ImportThroughflowTemplate", Namespace = "Turbo", Exposure = global::Melmedex.Core.DataSpecs.ExposureLevel.Informational)]
    public class ImportThroughflowTemplateCommand : global::Melmedex.Core.Commands.ICommand
    {
        [global::Melmedex.Core.Commands.Parameter]
        public global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container;

        [global::Melmedex.Core.Commands.Parameter(SpecType = typeof(Melmedex.Core.DataSpecs.FilePathSpec))]
        public string FilePath;

        [global::Melmedex.Core.Commands.Parameter]
        public string TemplateType;

        [global::Melmedex.Core.Commands.Parameter]
        public string TemplateExt;

        public void Execute(IFullContext context)
        {
            // Get the configuration data reference
            DataReference vtfConfigRef = null;
            using (context.ContainerReadLock(Container))
            {
                vtfConfigRef = ListOperations.First<DataReference>((IEnumerable<DataReference>)context.Project.GetDataReferencesByType(Container, "VistaTFSetup"));
            }

            // Check if a configuration data reference was found
            if (vtfConfigRef != null)
            {
                // Get the selected template file reference
                DataReference useFileRef = null;
                using (context.ContainerReadLock(Container))
                {
                    // TemplateType names the setup property that holds this template, so one
                    // command serves several template kinds.
                    useFileRef = (DataReference)context.Project.GetProperty(vtfConfigRef, TemplateType);
                }

                // If a template file reference exists, unregister it
                if (useFileRef != null)
                {
                    // Unlike the geometry import, the old file is deleted here, because it is a
                    // working copy the project created in its own folder.
                    UnregisterFileCommand.InvokeAndWait(context, useFileRef, deleteFile: true, keepFileUntilModified: true);
                }

                // Get the project directory path
                string parentDir = GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, vtfConfigRef.Container);
                // Working copies live under a per-container folder inside the add-in's "VTF"
                // directory, so two setups never share a template file.
                string vtfDir = context.Project.FileManager.GetActiveAddinDirectoryPath(parentDir, "VTF");

                // Build the working file path for the template
                string useFilePath = FileNameUtils.UserFileNameFromItem(vtfDir, parentDir, TemplateExt, true);

                // Copy user template file to working files dir
                File.Copy(FilePath, useFilePath, true);

                // Set file stream to writable
                FileInfo useFileInfo = new FileInfo(useFilePath);
                // The copy keeps the source's attributes, so a read-only template would otherwise
                // stay read-only and could not be edited in the project.
                useFileInfo.IsReadOnly = false;

                // Regsiter file with project and associate it with the VistaTF container
                useFileRef = RegisterFileCommand.InvokeAndWait(context, useFilePath, null, null);
                // Association is asynchronous and may finish after the property write below.
                AssociateFileWithContainerCommand.InvokeAsync(context, useFileRef, Container);

                using (context.ContainerWriteLock(Container)) // Write new data to the container
                {
                    // Unlike the geometry import, no dirty state is set and no refresh is
                    // signalled after storing the new reference.
                    context.Project.SetProperty(vtfConfigRef, TemplateType, useFileRef);
                }
            }
            else
            {
                // Thrown when the container has no setup, with the container reference attached
                // for reporting.
                UserReadableFailureException exc = new UserReadableFailureException(Message.Format("Could not find Setup object for Cell!"));
                exc.SetDataContainerReference(Container);
                throw exc;
            }
        }
    }
}
