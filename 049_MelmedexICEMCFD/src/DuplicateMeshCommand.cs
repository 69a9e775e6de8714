using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.FileManagement.Queries;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;

using Melmedex.ParameterManager.Commands;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.ProjectSchematic;

namespace Melmedex.ICEMCFD
{
    /// <summary>
    /// Duplicates container and project file in the specified project.
    /// </summary>
    [Command("DuplicateMesh")]
    public class DuplicateMeshCommand : ICommand
    {
        /// <summary>
        /// New display name of the duplicated container.  If no name is specified, a default name will be chosen.
        /// </summary>
        [Parameter]
        public string Name;

        /// <summary>
        /// The input container containing geometry to be replicated.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// Mapping of upstream containers that should be imported into this one.
        /// </summary>
        [Parameter]
        public Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap;

        /// <summary>
        /// Will be set to the newly created container.
        /// </summary>
        [Parameter(IsReturnValue = true)]
        public Output<DataContainerReference> CreatedContainer;

        /// <summary>
        /// All properties of the system that should be populated into the geometry preferences
        /// </summary>
        [Parameter]
        public SystemPropertyDictionary AllSystemProperties;

        /// <summary>
        /// Executes this command.
        /// </summary>
        public void Execute(IFullContext context)
        {
            //record container
            DataObjectContainer container = new DataObjectContainer("Melmedex.ICEMCFD.Addin:MeshingContainer");
            DataContainerReference newContainer = context.Project.AddContainer(container, Name, Addin.ContainerKey);

            DataObjectContainer OpenfoamContainer = (DataObjectContainer)context.Project.GetContainerObject(Container, Addin.ContainerKey);

            StandardDataObjectReplicator replicator = new StandardDataObjectReplicator(OpenfoamContainer, container, context.Project);
            // Replication runs before any files are copied, so the new container already holds the
            // source's data objects when files are associated with it.
            replicator.LockAndReplicateAll(context, UpstreamContainerMap);

            IC IcObj = new IC();
            int flag = 0;

            // The source container stays read-locked while its project directory is enumerated and
            // copied.
            using (context.ContainerReadLock(Container))
            {
                string project_directory_path = IcObj.ProjectDirectory(context, Container);
                string project_name = IcObj.ProjectName(context, Container);
                string fluent_filetype = Constants.ICEMCFDProjectFileType;

                using(context.ContainerReadLock(newContainer))
                {
                    // Copy Design files
                    const string token = "UniqueSystemDirectoryName";
                    // Without this system property no files are copied or registered, and the flag
                    // stays 0.
                    if (AllSystemProperties.ContainsKey(token))
                    {
                        // Only the first value stored under the token is used as the project's
                        // unique name.
                        string old_uniq_project_name = AllSystemProperties[token][0];
                        string src_path = IcObj.Regularize(context.Project.FileManager.GetActiveAddinDirectoryPath(old_uniq_project_name, "ICEMCFD"));
                        string dst_unique_project_name = src_path + "/" + old_uniq_project_name;

                        // Copy the files of the project directory
                        foreach (string file in Directory.GetFiles(project_directory_path))
                        {
                            // A file named after the project is renamed to the unique system
                            // directory name and keeps its extension. Every other file is copied
                            // into src_path under its own name. File.Copy throws if the target
                            // already exists.
                            if (Path.GetFileNameWithoutExtension(file) == project_name)
                                File.Copy(file, dst_unique_project_name + Path.GetExtension(file));
                            else
                                File.Copy(file, src_path + "/" + System.IO.Path.GetFileName(file));
                        }

                        // The .prj file is looked up under the renamed project name, because that
                        // is where the loop above copied it.
                        string modelsys = dst_unique_project_name + ".prj";
                        if (!string.IsNullOrEmpty(modelsys) && File.Exists(modelsys))
                        {
                            DataReference projfileType = GetFileTypeQuery.InvokeAndWait(context, fluent_filetype);
                            DataReference FluentProject = RegisterFileCommand.InvokeAndWait(context, modelsys, null, projfileType);
                            AssociateFileWithContainerCommand.InvokeAndWait(context, FluentProject, newContainer);
                            flag = 1;
                        }

                        // Each transferred extension is registered under its own file type, and
                        // only when the renamed file exists.
                        foreach (KeyValuePair<String, String> ext_ft in IcObj.TransferFiles())
                        {
                            string modelsys1 = dst_unique_project_name + "." + ext_ft.Key;

                            // Create DataReferences for the transferred files and associate them with the container
                            if (!string.IsNullOrEmpty(modelsys1) && File.Exists(modelsys1))
                            {
                                DataReference mshType = GetFileTypeQuery.InvokeAndWait(context, ext_ft.Value);
                                DataReference mesh = RegisterFileCommand.InvokeAndWait(context, modelsys1, null, mshType);
                                AssociateFileWithContainerCommand.InvokeAndWait(context, mesh, newContainer);
                            }
                        }

                        // Clean directory
                        flag = System.Math.Min(flag, IcObj.CleanUp(src_path, old_uniq_project_name));
                    }
                }
            }

            // Duplicate input parameters
            DuplicateParametersForContainerCommand.InvokeAndWait(context, Container, newContainer);

            // The flag is 1 only when the copied .prj exists and was registered, and the cleanup
            // result did not bring it to 0. Otherwise the new container is not signalled.
            if (flag != 0)
            {
                // Check if mesh component is refreshed
                ReadOnlyCollection<DataReference> dRef = GetComponentsForContainerQuery.InvokeAndWait(context, Container, false);
                // Only the first component of the source container is checked. This assumes the
                // query returns at least one component, or the indexer throws.
                State state = GetSystemComponentStateQuery.InvokeAndWait(context, dRef[0]).State;

                //register and save data state for refresh and update for newly created container
                if (state == State.RefreshRequired) //Update project even if mesh is refresh since properties are associated with meshing
                    IcObj.Signal(context, newContainer, UpdateState.UpdateProject);                
            }

            // The result is set at the end, after parameters are duplicated and any update is
            // signalled.
            CreatedContainer.SetIfNotNull(newContainer);
        }
    }
}
