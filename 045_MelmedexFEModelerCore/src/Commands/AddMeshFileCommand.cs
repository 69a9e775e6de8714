using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.FEModeler.Core.DataModel;
using System.IO;

namespace Melmedex.FEModeler.Core.Commands
{
    [Command("AddMeshFile", Namespace = "FEModeler", Exposure = default(ExposureLevel))]
    [DataContainerMethodForJournaling("Melmedex.FEModeler.Core.Addin:FEMSetup", "AddMeshFile")]
    /// <summary>
    /// This command adds a Mesh File to the input meshes collection of the specified Container.
    /// Note that we allow the User to import the same file multiple times.
    /// Finally, note that the default Unit System will be the one of the Assembly Mesh.
    /// </summary>
    public class AddMeshFileCommand : FEMCommand
    {
        #region Arguments

        [Parameter]
        /// <summary>
        /// The container of the model on which the input mesh will be added.
        /// </summary>
        public DataContainerReference Container;

        [Parameter(SpecType = typeof(FilePathSpec))]
        /// <summary>
        /// The input mesh file path.
        /// </summary>
        public string FilePath;

        [Parameter]
        /// <summary>
        /// The format of the input mesh file.
        /// </summary>
        public ModelType ModelType;

        [Parameter(IsOptional = true, Exposure = ExposureLevel.Advanced, Default = false)]
        /// <summary>
        /// If True, there is not verification that the file path actually points to a real file.
        /// </summary>
        public bool AllowGhostFile = false;

        [Parameter(IsOptional = true, Exposure = ExposureLevel.Advanced, Default = false)]
        /// <summary>
        /// If True, the associated file will be deleted if the input mesh is removed from the collection.
        /// </summary>
        public bool DeleteFileWhenRemoving = false;

        [Parameter(IsOptional = true, IsReturnValue = true, ReturnValueVariableName = "mesh")]
        /// <summary>
        /// The newly added Input Mesh.
        /// </summary>
        public Output<DataReference> InputMesh;

        #endregion

        public override void ExecuteCommand(IFullContext context)
        {
            //
            // Create the new input mesh in the container.
            //
            InputMeshObject mesh = null;
            // The container object is looked up outside the write lock, and only the mesh
            // construction below runs under it.
            DataObjectContainer root = context.Project.GetContainerObject(Container, Internal.szMagicKey) as DataObjectContainer;
            using (context.ContainerWriteLock(Container))
            {
                // Constructing the mesh with root as its parent is what places it in the
                // container, so this step needs the write lock.
                mesh = new UserInputMeshObject("UserInputMesh", root);
            }

            // 
            // Set the file of the new input mesh, then add it to the model's input meshes collection.
            //
            mesh.UpdateFile(context, ModelType, FilePath, DeleteFileWhenRemoving);

            // The file is set on the mesh before it is added to the model's InputMeshes, so the
            // collection never holds a mesh without a file.
            DataReference setup = Addin.GetFEMModel(context, Container);
            var setup2 = setup.TryBind<ModelObject>(context);
            // Nothing here checks for duplicates, so adding the same file twice creates two
            // separate input meshes.
            setup2.InputMeshes.Add(mesh.GetDataReference());

            //
            // Last, update the Unit System of the new input mesh to be the same as the one of the Mesh Data model.
            //
            mesh.UnitSystem = setup.GetProperty<string[]>(context, "UnitSystem");

            // 
            // Mark the user file as not yet imported in the internal model.
            //
            DataReference intern = Addin.GetFEMInternalModel(context, Container);
            // Any new mesh sets this status back to NotYetImported, even if an earlier import had
            // already finished.
            intern.SetProperty<ImportationStatus>(context, "UserFileImported", ImportationStatus.NotYetImported);

            // InputMesh is optional, so the reference is only written back when the caller asked
            // for it.
            InputMesh.SetIfNotNull(mesh.GetDataReference());
        }

        public override void ValidateArguments(IFullContext context)
        {
            // 
            // Check that the container is valid.
            //
            string szMagicKey = context.Project.GetContainerType(Container);
            // The comparison is ordinal and case-sensitive, so only this exact type name is
            // accepted.
            if (!szMagicKey.Equals("Melmedex.FEModeler.Core.Addin:FEMSetup"))
            {
                throw new System.InvalidOperationException(Message.Format("Invalid Parameter Argument: the container type does not match the expected type."));
            }

            // 
            // Check that a valid file path has been specified.
            //
            if (ModelType == ModelType.Unknown)
            {
                throw new System.InvalidOperationException(Message.Format("Invalid Parameter Argument: the mesh file format must be set."));
            }

            if (string.IsNullOrEmpty(FilePath))
            {
                throw new System.InvalidOperationException(Message.Format("Invalid Parameter Argument: the mesh file path must be set."));
            }

            // The existence check is skipped only when AllowGhostFile is true, so a path to a file
            // that does not exist yet can still be recorded on the mesh.
            if (!File.Exists(FilePath) && !AllowGhostFile)
            {
                throw new System.InvalidOperationException(Message.Format("Invalid Parameter Argument: the file does not exist at the specified location \"{0}\"", FilePath));
            }
        }
    }
}
