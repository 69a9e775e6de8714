/*
 * Imports a reduced order model file into a project container as a journaled command. Execute
 * checks the path, copies the file into the container's system directory and clears the copy's
 * read-only flag. Then, under Addin.Locker, it imports the copy through the session manager,
 * registers it and associates it with the container. Holding the container write lock, it builds a
 * ROM data object and one variable object per enabled parameter. The ROM object's data reference
 * is returned through the ReducedOrderModel output.
 */
using System;

namespace Melmedex.DesignXplorer.Commands
{
    [Melmedex.Core.Commands.Command("ImportFile", Namespace = "Parameters", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Protected)]
    [Melmedex.Core.DataModel.ProjectSystem.DataContainerMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:ReducedOrderModel", "ImportFile")]
    public partial class ImportROMCommand : Melmedex.Core.Commands.ICommand
    {
        [Melmedex.Core.Commands.Parameter]
        public Core.DataModel.ProjectSystem.DataContainerReference Container;

        [Melmedex.Core.Commands.Parameter(SpecType = typeof(Melmedex.Core.DataSpecs.FilePathSpec))]
        public string FilePath;

        /// <summary>
        /// Set only at the end of Execute; journals see it as the variable romodel.
        /// </summary>
        [Melmedex.Core.Commands.Parameter(IsReturnValue = true, ReturnValueVariableName = "romodel")]
        public Melmedex.Core.Commands.Output<Core.DataModel.DataReference> ReducedOrderModel;

        public void Execute(Melmedex.Core.Commands.IFullContext context)
        {
            // Null and empty both raise ArgumentNullException, before any file system check.
            if (string.IsNullOrEmpty(FilePath))
            {
                throw new ArgumentNullException("FilePath");
            }

            if (!Melmedex.Utilities.FileSystem.DoesFileExist(FilePath))
            {
                throw new ArgumentException(Melmedex.Core.Locale.Message.Format("File {0} does not exist.", FilePath), "FilePath");
            }

            // The full path is what goes into the recently used files list, while the copy keeps
            // only the source file name.
            string fullPath = System.IO.Path.GetFullPath(FilePath);
            System.IO.FileInfo sourceFile = new System.IO.FileInfo(fullPath);

            // Get container working folder
            string systemDirName = ProjectSchematic.Queries.GetUniqueSystemDirectoryNameForContainerQuery.
                                   InvokeAndWait(context, Container);
            string systemFolderPath = context.Project.FileManager.GetSystemDirectoryPath
                                                (Core.FileManagement.FileManager.GetGlobalDesignPointDirectoryName(), systemDirName, true);

            // Copy the source file to the container working folder
            string filePath = System.IO.Path.Combine(systemFolderPath, sourceFile.Name);
            // Overwrite is true, so importing a file with the same name replaces the earlier copy.
            // Every later step works on this copy, not on the source.
            var newFileInfo = sourceFile.CopyTo(filePath, true);

            // Set the read-only flag to false.
            newFileInfo.IsReadOnly = false;

            var container = context.Project.GetContainerObject
                (Container, "DesignXplorer_MagicKey") as Core.DataModel.DataObjects.DataObjectContainer;

            Core.DataModel.DataReference result;

            lock (Addin.Locker)
            {
                //This avoids a deadlock in the native code caused by multiple threads using a parameter set
                // that has not been fully initialized. It is a kludge, but it gets the parameters system
                // in a fully initialized state before further multi-thread access.
                var temp = Melviren.ParameterManager.Unmanaged.UnmanagedParameterHelper.ManagedParameterSet;

                // The session returned here supplies the ID and active meta model that the data
                // objects below are built from.
                var current = Addin.SessionManager.Import(filePath);
                var activeMetaModel = current.ActiveMetaModel;

                var dxrsFileRef = Addin.GetDxrsFileRef(context);

                // The returned file reference is both associated with the container and stored on
                // the ROM object.
                var fileRef = Core.FileManagement.Commands.RegisterFileCommand.
                              InvokeAndWait(context, filePath, null, dxrsFileRef);

                Core.FileManagement.Commands.AssociateFileWithContainerCommand.InvokeAndWait(context, fileRef, Container);

                // Saved last used folder
                Core.FileManagement.RecentlyUsedFilesManager.AddFile(fullPath, "DesignXplorerROMFileType");

                // The write lock is taken inside Addin.Locker and covers only the creation of data
                // objects.
                using (((Melmedex.Core.Commands.IWriteLockContainer)context).ContainerWriteLock(Container))
                {
                    var romObject = new DataModel.ReducedOrderModelDataObject(activeMetaModel, container, "ROM", current.ID);

                    romObject.FileReference = fileRef;

                    int length = activeMetaModel.ParameterSet.Count;
                    for (int i = 0; i < length; i++)
                    {
                        var parameter = activeMetaModel.ParameterSet[i];

                        if (!parameter.Disabled)
                        {
                            // Names follow the parameter's position, not a count of enabled
                            // parameters. With three parameters where the second is disabled, the
                            // names are V1 and V3.
                            string varName = $"V{i + 1}";

                            //create and add it to the container
                            new DataModel.ROMVariableDataObject(parameter, varName, activeMetaModel.ParameterSet.ID, current.ID, container);
                        }
                    }

                    // If any earlier step throws, result is never assigned and the output stays
                    // unset.
                    result = romObject.GetDataReference();
                }
            }

            // Runs after both locks are released.
            Melmedex.Core.Commands.Output.SetIfNotNull(ReducedOrderModel, result);
        }
    }
}
