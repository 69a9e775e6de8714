using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.Locale;
using Melmedex.ProjectSchematic;
using Melmedex.Utilities;
using System.Collections.Generic;

namespace Melmedex.VistaTF.DataModel.Commands
{
    /// <summary>
    /// 
    ///  Imports throughflow geometry data into the Vista TF Setup from an existing throughflow geometry (.geo) file.
    /// 
    /// </summary>
    [global::Melmedex.Core.DataModel.ProjectSystem.DataContainerMethodForJournaling("Melmedex.VistaTF.DataModel.DataModelAddin:VistaTF Setup", "ImportGeometry")]
    [global::Melmedex.Core.Commands.Command("ImportThroughflowGeometry", Namespace = "Turbo", Exposure = global::Melmedex.Core.DataSpecs.ExposureLevel.Surfaced)]
    public class ImportThroughflowGeometryCommand : global::Melmedex.Core.Commands.ICommand
    {
        [global::Melmedex.Core.Commands.Parameter]
        public global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container;

        [global::Melmedex.Core.Commands.Parameter(SpecType = typeof(Melmedex.Core.DataSpecs.FilePathSpec))]
        public string FilePath;

        public void Execute(IFullContext context)
        {
            // Get the configuration data reference
            DataReference vtfConfigRef = null;
            using (context.ContainerReadLock(Container))
            {
                // Only the first setup reference in the container is used; if there is none, the
                // command throws further down instead of continuing.
                vtfConfigRef = ListOperations.First<DataReference>((IEnumerable<DataReference>)context.Project.GetDataReferencesByType(Container, "VistaTFSetup"));
            }

            // Check if a configuration data reference was found
            if (vtfConfigRef != null)
            {
                // Get the geometry file reference
                DataReference useFileRef = null;
                using (context.ContainerReadLock(Container))
                {
                    useFileRef = (DataReference)context.Project.GetProperty(vtfConfigRef, "ImportFilename");
                }

                // If a geometry file reference exists, unregister it
                if (useFileRef != null)
                {
                    // The old file is detached but kept on disk, because for a geometry import it
                    // is the user's own file outside the project.
                    UnregisterFileCommand.InvokeAndWait(context, useFileRef, deleteFile: false, keepFileUntilModified: true);
                }

                // Create a new geometry file reference from Import File Path and associate it with the current container
                useFileRef = RegisterFileCommand.InvokeAndWait(context, FilePath, null, null);
                // Association runs asynchronously, so it may still be pending when the property is
                // written below.
                AssociateFileWithContainerCommand.InvokeAsync(context, useFileRef, Container);

                using (context.ContainerWriteLock(Container)) // Write new data to the container
                {
                    // The setup now points at the user's file in place; no copy is made, so later
                    // edits to that file are seen by the setup.
                    context.Project.SetProperty(vtfConfigRef, "ImportFilename", useFileRef);
                    // Marking the setup dirty is what flags it as needing an update after a new
                    // geometry arrives.
                    context.Project.SetProperty(vtfConfigRef, "State", State.DIRTY);
                }

                // Refresh the container to reflect the change
                DataObjectContainer container = (DataObjectContainer)context.Project.GetContainerObject(Container, DataModelAddin.ContainerKey);
                // Refresh is only signalled when the container object exists; the property changes
                // above stand either way.
                if (container != null)
                {
                    using (context.ContainerWriteLock(Container))
                    {
                        container.SignalRefreshed();
                    }
                }
            }
            else
            {
                 // The exception carries the container reference so the failure can be tied to the
                 // cell in the schematic.
                 UserReadableFailureException exc = new UserReadableFailureException(Message.Format("Could not find Setup object for Cell!"));
                exc.SetDataContainerReference(Container);
                throw exc;
            }
        }
    }
}
