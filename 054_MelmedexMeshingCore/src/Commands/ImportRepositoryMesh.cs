using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.ProjectSchematic.Commands;

namespace Melmedex.Meshing.Core.Commands
{
    /// <summary>Import a mesh data file from a repository location.  This action will delete the geometry container from the Mesh system and convert the
    /// Mesh cell into a file container.  It is not possible to view meshes that are imported through this command in
    /// the Meshing editor; however, the files imported can be transferred to downstream mesh consumers (such as CFX, FLUENT, etc.) by way
    /// of normal component to component data transfer.</summary>
    [DataContainerMethodForJournaling("Melmedex.Meshing.Core.Addin:SimulationModel", "ImportRepositoryMesh")]
    [Command("ImportRepositoryMesh", Namespace="Meshing", Exposure=default(ExposureLevel))]
    public class ImportRepositoryMesh: CommandHelper
    {
        #region Arguments for the command

        /// <summary>The system's container object that will import the mesh data file.</summary>
        [Parameter]
        public DataContainerReference Model;

        /// <summary>The data file to be imported from the repository.</summary>
		[Parameter]
        public DataReference File;

        /// <summary>The type of mesh data file.</summary>
		[Parameter]
        public MeshFileType MeshType;
        #endregion

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        /// <summary>Contains the logic for executing this command.</summary>
        public override void ExecuteCommand(IFullContext context)
        {
            var cellsToKeep = new List<string> { "Geometry" };

            CreateModelContainer.CreateDataObjects(context, Model);

            ImportMesh.CleanTheImportedMesh(Model, context);
            ImportMesh.SetTheImportedMeshFile(Model, context, null, File, MeshType);
            
            ImportMesh.ChangeThePhysicsType(Model, context, "ImportedFluids");

            SetInternallyProvidedDataCommand.InvokeAndWait(context, Model, cellsToKeep, true);

            ImportMesh.RenameCellForContainer(Model, context, "Imported Mesh");
            
            StateSignaling.SignalRefreshed(context, Model);
            StateSignaling.SignalFilesRefreshed(context, Model);
            StateSignaling.SignalOutputsGenerated(context, Model);
        }

        /// <summary>Checks whether the type of the Model container is in the form we expect it to be.</summary>
        public override void ValidateArguments(IFullContext context)
        {
            string namespaceQualifiedType = context.Project.GetContainerType(this.Model);

            if (!namespaceQualifiedType.Equals("Melmedex.Meshing.Core.Addin:SimulationModel"))
            {
                throw new InvalidOperationException(Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
            }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Model, DataReference File, MeshFileType MeshType)
        {
            var command = Create(Model, File, MeshType);
            return context.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Model, DataReference File, MeshFileType MeshType)
        {
            var command = Create(Model, File, MeshType);
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Model, DataReference File, MeshFileType MeshType)
        {
            var command = Create(Model, File, MeshType);
            return context.InvokeAsync(progressMonitor, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Model, DataReference File, MeshFileType MeshType)
        {
            var command = Create(Model, File, MeshType);
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Model, DataReference File, MeshFileType MeshType)
        {
            var command = Create(Model, File, MeshType);
            return context.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Model, DataReference File, MeshFileType MeshType)
        {
            var command = Create(Model, File, MeshType);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataContainerReference Model, DataReference File, MeshFileType MeshType)
        {
            var command = Create(Model, File, MeshType);
            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataContainerReference Model, DataReference File, MeshFileType MeshType)
        {
            var command = Create(Model, File, MeshType);
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Model, DataReference File, MeshFileType MeshType)
        {
            var command = Create(Model, File, MeshType);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Model, DataReference File, MeshFileType MeshType)
        {
            var command = Create(Model, File, MeshType);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ImportRepositoryMesh Create()
        {
            return new ImportRepositoryMesh();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ImportRepositoryMesh Create(DataContainerReference Model, DataReference File, MeshFileType MeshType)
        {
            var command = new ImportRepositoryMesh();
            command.SetModel(Model);
            command.SetFile(File);
            command.SetMeshType(MeshType);
            return command;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ImportRepositoryMesh SetModel(DataContainerReference new_Model)
        {
            Model = new_Model;
            _arguments_.Add("Model");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ImportRepositoryMesh SetFile(DataReference new_File)
        {
            File = new_File;
            _arguments_.Add("File");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ImportRepositoryMesh SetMeshType(MeshFileType new_MeshType)
        {
            MeshType = new_MeshType;
            _arguments_.Add("MeshType");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            get { return _argumentsList_; }
            set { _argumentsList_ = new List<string>(value); }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
                return "<summary>\r\n  <para>Import a mesh data file from a repository location.  This action will delete the geometry container from the Mesh system and convert the\r\n Mesh cell into a file container.  It is not possible to view meshes that are imported through this command in\r\n the Meshing editor; however, the files imported can be transferred to downstream mesh consumers (such as CFX, FLUENT, etc.) by way\r\n of normal component to component data transfer.</para>\r\n </summary>";
            }
            if (paramName == "Model")
            {
                return "The system's container object that will import the mesh data file.";
            }
            if (paramName == "File")
            {
                return "The data file to be imported from the repository.";
            }
            if (paramName == "MeshType")
            {
                return "The type of mesh data file.";
            }
            return null;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_
        {
            get
            {
                if (_argumentsList_ == null)
                {
                    _argumentsList_ = new List<string>();
                }
                return _argumentsList_;
            }
        }
    }
}
