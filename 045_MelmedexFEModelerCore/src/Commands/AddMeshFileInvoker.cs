namespace Melmedex.FEModeler.Core.Commands
{
    using Melmedex.Core.Commands;
    using System;
    
    /// <summary>
    /// Invoker for the AddMeshFile command.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class AddMeshFileInvoker
    {
        private ArgumentDictionary _args = new ArgumentDictionary();

        /// <summary>
        /// The name of the command.
        /// </summary>
        public static string Name = "AddMeshFile";

        /// <summary>
        /// Invoke the command asynchronously.
        /// </summary>
        /// <param name="context">Context in which to execute the command.</param>
        /// <param name="Container">The data container that we are adding the mesh to.</param>
        /// <param name="FilePath">The absolute path to the .dat file to be uploaded into the FEM Data Container.</param>
        /// <param name="ModelType">The type of model we are importing.</param>
        /// <param name="AllowGhostFile">Indicates the file should not be a 'ghost file'.</param>
        /// <param name="DeleteFileWhenRemoving">Indicates the file should be deleted when 'RemoveInputMesh' is executed.</param>
        /// <returns>The output that receives the DataReference of the uploaded mesh.</returns>
        public static Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string FilePath, object ModelType, System.Boolean AllowGhostFile, System.Boolean DeleteFileWhenRemoving = false)
        {
            AddMeshFileInvoker invoker = new AddMeshFileInvoker();
            invoker.SetContainer(Container);
            invoker.SetFilePath(FilePath);
            invoker.SetModelType(ModelType);
            invoker.SetAllowGhostFile(AllowGhostFile);
            invoker.SetDeleteFileWhenRemoving(DeleteFileWhenRemoving);
            var InputMesh = new Output<Melmedex.Core.DataModel.DataReference>();
            invoker.SetInputMesh(InputMesh);
            context.InvokeAsync(Name, invoker._args);
            return InputMesh;
        }

        /// <summary>
        /// Invoke the command synchronously.
        /// </summary>
        /// <param name="context">Context in which to execute the command.</param>
        /// <param name="Container">The data container that we are adding the mesh to.</param>
        /// <param name="FilePath">The absolute path to the .dat file to be uploaded into the FEM Data Container.</param>
        /// <param name="ModelType">The type of model we are importing.</param>
        /// <param name="AllowGhostFile">Indicates the file should not be a 'ghost file'.</param>
        /// <param name="DeleteFileWhenRemoving">Indicates the file should be deleted when 'RemoveInputMesh' is executed.</param>
        /// <returns>The data that was output.</returns>
        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string FilePath, object ModelType, System.Boolean AllowGhostFile, System.Boolean DeleteFileWhenRemoving = false)
        {
            AddMeshFileInvoker invoker = new AddMeshFileInvoker();
            invoker.SetContainer(Container);
            invoker.SetFilePath(FilePath);
            invoker.SetModelType(ModelType);
            invoker.SetAllowGhostFile(AllowGhostFile);
            invoker.SetDeleteFileWhenRemoving(DeleteFileWhenRemoving);
            var InputMesh = new Output<Melmedex.Core.DataModel.DataReference>();
            invoker.SetInputMesh(InputMesh);
            context.InvokeAsync(Name, invoker._args).Wait();
            return InputMesh.Get();
        }

        /// <summary>
        /// Create an invoker.
        /// </summary>
        /// <returns>An invoker for any argument you want.</returns>
        public static AddMeshFileInvoker Create()
        {
            return new AddMeshFileInvoker();
        }

        /// <summary>
        /// Set the Container argument.
        /// </summary>
        /// <param name="Container">The data container that we are adding the mesh to.</param>
        /// <returns>This.</returns>
        public AddMeshFileInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        /// <summary>
        /// Set the FilePath argument.
        /// </summary>
        /// <param name="FilePath">The absolute path to the .dat file to be uploaded into the FEM Data Container.</param>
        /// <returns>This.</returns>
        public AddMeshFileInvoker SetFilePath(string FilePath)
        {
            _args["FilePath"] = FilePath;
            return this;
        }

        /// <summary>
        /// Set the ModelType argument.
        /// </summary>
        /// <param name="ModelType">The type of model we are importing.</param>
        /// <returns>This.</returns>
        public AddMeshFileInvoker SetModelType(object ModelType)
        {
            _args["ModelType"] = ModelType;
            return this;
        }

        /// <summary>
        /// Set the AllowGhostFile argument.
        /// </summary>
        /// <param name="AllowGhostFile">Indicates the file should not be a 'ghost file'.</param>
        /// <returns>This.</returns>
        public AddMeshFileInvoker SetAllowGhostFile(bool AllowGhostFile)
        {
            _args["AllowGhostFile"] = AllowGhostFile;
            return this;
        }

        /// <summary>
        /// Set the DeleteFileWhenRemoving argument.
        /// </summary>
        /// <param name="DeleteFileWhenRemoving">Indicates the file should be deleted when 'RemoveInputMesh' is executed.</param>
        /// <returns>This.</returns>
        public AddMeshFileInvoker SetDeleteFileWhenRemoving(bool DeleteFileWhenRemoving)
        {
            _args["DeleteFileWhenRemoving"] = DeleteFileWhenRemoving;
            return this;
        }

        /// <summary>
        /// Set the InputMesh argument.
        /// </summary>
        /// <param name="InputMesh">The DataReference of the uploaded mesh.</param>
        /// <returns>This.</returns>
        public AddMeshFileInvoker SetInputMesh(Output<Melmedex.Core.DataModel.DataReference> InputMesh)
        {
            _args["InputMesh"] = InputMesh;
            return this;
        }

        /// <summary>
        /// Invoke and wait.
        /// </summary>
        /// <param name="context">Context in which to execute the command.</param>
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        /// <summary>
        /// Invoke and get the awaitable.
        /// </summary>
        /// <param name="context">Context in which to execute the command.</param>
        /// <returns>An awaitable object that can be used to wait for the command to execute on the server.</returns>
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }
}
