using System;
using System.IO;
using System.Collections.Generic;
using System.CodeDom.Compiler;

using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Commands;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Utilities;

using Melmedex.AUTODYN.DataModel;

namespace Melmedex.AUTODYN.Commands
{
    [Command("Import",
             Namespace = "Autodyn",
             Exposure = ExposureLevel.Invisible,
             DeprecatedAlias = "OpenSetupFile")]
    [DataContainerMethodForJournaling("Melmedex.AUTODYN.DataModel.Addin:AUTODYN_Solution", "Import")]
    public class OpenSetupFile : ICommand
    {
        [Parameter(Exposure = ExposureLevel.Invisible)]
        public DataContainerReference MeshDataContainer;

        [Parameter("FilePath", DeprecatedAlias ="FileName",Exposure = ExposureLevel.Invisible, SpecType = typeof(Melmedex.Core.DataSpecs.FilePathSpec))]
        public string FilePath;

        [Parameter(Exposure = ExposureLevel.Advanced, IsOptional = true)]
        //Address to afterwards pour this parameter -> point to created output file
        public Melmedex.Core.DataModel.DataReference CreatedFileRef;

        public void Execute(IFullContext context)
        {
            try
            {
                DataObjectContainer input = context.Project.GetContainerObject(MeshDataContainer, "AUTODYN internal string constant") as DataObjectContainer;
                AUTODYNSolutionDataObject solutionDO = Utilities.GetSolutionDataObjectFromContainerRef(context.Project, MeshDataContainer);

                if (solutionDO.bIsRunning == true)
                {
                    throw new ApplicationBusyException();
                }

                DataReference dataReference = null;
                string ext = Path.GetExtension(FilePath);

                // get the filetype associatet with the file registration command accordingly to the file ending
                if (FilePath != string.Empty && FilePath.EndsWith(".ad"))
                {
                    string extension = ".ad";
                    dataReference = Addin.GetAUTODYNFileTypeRef(context, extension);
                }

                else if (FilePath != string.Empty && FilePath.EndsWith(".fedb"))
                {
                    string extension = ".fedb";
                    dataReference = Addin.GetAUTODYNFileTypeRef(context, extension);
                }
                else if (FilePath != string.Empty)
                {
                    string extension_n = ext.Length > 1 ? ext.Remove(0, 1) : string.Empty;
                    int a;
                    if (!int.TryParse(extension_n, out a) || a < 0 || a > 999)
                    {
                        throw new CommandArgumentException("Invalid file type.");
                    }
                    if (a >= 0 && a <= 999)
                    {
                        string extension = "." + extension_n;
                        dataReference = Addin.GetAUTODYNFileTypeRef(context, extension);
                    }
                }
                else
                {
                    throw new CommandArgumentException("Invalid file type.");
                }

                string FileNameTest = solutionDO.FileName;

                if(FilePath== string.Empty && FileNameTest == string.Empty)
                {
                    throw new CommandArgumentException("File name argument is not valid.");
                }
                else
                {
                    if (FileNameTest == string.Empty)
                    {
                        CreatedFileRef = null;
                        string containerDirectoryName = 
                            GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, MeshDataContainer);
                        string directory = context.Project.FileManager.GetActiveAddinDirectoryPath(containerDirectoryName, "ATD");
                        string destFileName = directory;
                        string FileNameEnd = Path.GetFileName(FilePath);
                        destFileName = destFileName + "\\"+ FileNameEnd;
                        if(File.Exists(FilePath) && !string.Equals(Path.GetFullPath(FilePath), Path.GetFullPath(destFileName), StringComparison.OrdinalIgnoreCase))
                        {
                            File.Copy(FilePath, destFileName, true);
                        }
                        CreatedFileRef = RegisterFileCommand.InvokeAndWait(context, destFileName, null, dataReference);

                        //File di saved in solutiondataobject
                        solutionDO.FileReference = CreatedFileRef;
                        solutionDO.FileName = destFileName;
                        solutionDO.Directory = directory;
                    }
                    else if (FileNameTest != FilePath)
                    {
                        DataReference oldFileReference = solutionDO.FileReference;
                        if (oldFileReference != null)
                        {
                            UnregisterFileCommand.InvokeAndWait(
                                context,
                                reference : oldFileReference,
                                deleteFile : true,
                                forceDelete : true);
                        }
                        string containerDirectoryName = 
                            GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, MeshDataContainer);
                        string directory = context.Project.FileManager.GetActiveAddinDirectoryPath(containerDirectoryName, "ATD");
                        string destFileName = directory;
                        string FileNameEnd = Path.GetFileName(FilePath);
                        destFileName = destFileName + "\\" + FileNameEnd;
                        if (File.Exists(FilePath) && !string.Equals(Path.GetFullPath(FilePath), Path.GetFullPath(destFileName), StringComparison.OrdinalIgnoreCase))
                        {
                            File.Copy(FilePath, destFileName, true);
                        }
                        CreatedFileRef = null;
                        CreatedFileRef = RegisterFileCommand.InvokeAndWait(context, destFileName, null, dataReference);

                        //File di saved in solutiondataobject
                        solutionDO.FileReference = CreatedFileRef;
                        solutionDO.FileName = destFileName;
                        solutionDO.bFileChanged = true;
                    }
                    else
                    {
                        //File di saved in solutiondataobject
                        CreatedFileRef = null;
                        string containerDirectoryName = 
                            GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, MeshDataContainer);
                        string directory = context.Project.FileManager.GetActiveAddinDirectoryPath(containerDirectoryName, "ATD");
                        string destFileName = directory;
                        string FileNameEnd = Path.GetFileName(FilePath);
                        destFileName = destFileName + "\\" + FileNameEnd;
                        if (File.Exists(FilePath) && !string.Equals(Path.GetFullPath(FilePath), Path.GetFullPath(destFileName), StringComparison.OrdinalIgnoreCase))
                        {
                            File.Copy(FilePath, destFileName, true);
                        }
                        CreatedFileRef = RegisterFileCommand.InvokeAndWait(context, destFileName, null, dataReference);

                        //File di saved in solutiondataobject
                        solutionDO.FileReference = CreatedFileRef;
                        solutionDO.FileName = destFileName;
                        solutionDO.Directory = directory;
                    }

                    // Set the state to SolutionInComplete
                    Addin.SetSolutionState(context, SolutionStateType.eSolutionState, State.NotYetSolved, MeshDataContainer);
                    solutionDO._solutionState.State = State.NotYetSolved;
                    Utilities.SetStatesUpdated(context, MeshDataContainer);
                    // Signal modification
                    using (context.ContainerWriteLock(input.ContainerReference))
                    {
                        input.SignalModified(SpecUsage.Input);
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                throw;
            }
        }
        #region Generated code
        #pragma warning disable 108,114,1591
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference MeshDataContainer, string FilePath, Melmedex.Core.DataModel.DataReference CreatedFileRef) {
            var c = new Melmedex.AUTODYN.Commands.OpenSetupFile();
            c.SetMeshDataContainer(MeshDataContainer);
            c.SetFilePath(FilePath);
            c.SetCreatedFileRef(CreatedFileRef);
            return context.InvokeAsync(c);
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference MeshDataContainer, string FilePath, Melmedex.Core.DataModel.DataReference CreatedFileRef) {
            var c = new Melmedex.AUTODYN.Commands.OpenSetupFile();
            c.SetMeshDataContainer(MeshDataContainer);
            c.SetFilePath(FilePath);
            c.SetCreatedFileRef(CreatedFileRef);
            context.InvokeAsync(new Melmedex.Core.Commands.InvokeConfiguration() {
                WillBeWaitedFor = true
            }, c).Wait();
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference MeshDataContainer, string FilePath, Melmedex.Core.DataModel.DataReference CreatedFileRef) {
            var c = new Melmedex.AUTODYN.Commands.OpenSetupFile();
            c.SetMeshDataContainer(MeshDataContainer);
            c.SetFilePath(FilePath);
            c.SetCreatedFileRef(CreatedFileRef);
            return context.InvokeAsync(progressMonitor, c);
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference MeshDataContainer, string FilePath, Melmedex.Core.DataModel.DataReference CreatedFileRef) {
            var c = new Melmedex.AUTODYN.Commands.OpenSetupFile();
            c.SetMeshDataContainer(MeshDataContainer);
            c.SetFilePath(FilePath);
            c.SetCreatedFileRef(CreatedFileRef);
            context.InvokeAsync(new Melmedex.Core.Commands.InvokeConfiguration() {
                WillBeWaitedFor = true,
                ProgressMonitor = progressMonitor
            }, c).Wait();
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference MeshDataContainer, string FilePath, Melmedex.Core.DataModel.DataReference CreatedFileRef) {
            var c = new Melmedex.AUTODYN.Commands.OpenSetupFile();
            c.SetMeshDataContainer(MeshDataContainer);
            c.SetFilePath(FilePath);
            c.SetCreatedFileRef(CreatedFileRef);
            return context.InvokeAsync(invokeConfiguration, c);
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference MeshDataContainer, string FilePath, Melmedex.Core.DataModel.DataReference CreatedFileRef) {
            var c = new Melmedex.AUTODYN.Commands.OpenSetupFile();
            c.SetMeshDataContainer(MeshDataContainer);
            c.SetFilePath(FilePath);
            c.SetCreatedFileRef(CreatedFileRef);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, c).Wait();
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference MeshDataContainer, string FilePath, Melmedex.Core.DataModel.DataReference CreatedFileRef) {
            var c = new Melmedex.AUTODYN.Commands.OpenSetupFile();
            c.SetMeshDataContainer(MeshDataContainer);
            c.SetFilePath(FilePath);
            c.SetCreatedFileRef(CreatedFileRef);
            return CurrentContext.AsCommandContext.InvokeAsync(c);
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference MeshDataContainer, string FilePath, Melmedex.Core.DataModel.DataReference CreatedFileRef) {
            var c = new Melmedex.AUTODYN.Commands.OpenSetupFile();
            c.SetMeshDataContainer(MeshDataContainer);
            c.SetFilePath(FilePath);
            c.SetCreatedFileRef(CreatedFileRef);
            CurrentContext.AsCommandContext.InvokeAsync(new Melmedex.Core.Commands.InvokeConfiguration() {
                WillBeWaitedFor = true
            }, c).Wait();
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference MeshDataContainer, string FilePath, Melmedex.Core.DataModel.DataReference CreatedFileRef) {
            var c = new Melmedex.AUTODYN.Commands.OpenSetupFile();
            c.SetMeshDataContainer(MeshDataContainer);
            c.SetFilePath(FilePath);
            c.SetCreatedFileRef(CreatedFileRef);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, c);
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference MeshDataContainer, string FilePath, Melmedex.Core.DataModel.DataReference CreatedFileRef) {
            var c = new Melmedex.AUTODYN.Commands.OpenSetupFile();
            c.SetMeshDataContainer(MeshDataContainer);
            c.SetFilePath(FilePath);
            c.SetCreatedFileRef(CreatedFileRef);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, c).Wait();
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static OpenSetupFile Create() {
            return new Melmedex.AUTODYN.Commands.OpenSetupFile();
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static OpenSetupFile Create(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference MeshDataContainer, string FilePath) {
            var c = new Melmedex.AUTODYN.Commands.OpenSetupFile();
            c.SetMeshDataContainer(MeshDataContainer);
            c.SetFilePath(FilePath);
            return c;
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static OpenSetupFile Create(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference MeshDataContainer, string FilePath, Melmedex.Core.DataModel.DataReference CreatedFileRef) {
            var c = new Melmedex.AUTODYN.Commands.OpenSetupFile();
            c.SetMeshDataContainer(MeshDataContainer);
            c.SetFilePath(FilePath);
            c.SetCreatedFileRef(CreatedFileRef);
            return c;
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public OpenSetupFile SetMeshDataContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference new_MeshDataContainer) {
            this.MeshDataContainer = new_MeshDataContainer;
            _arguments_.Add("MeshDataContainer");
            return this;
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public OpenSetupFile SetFilePath(string new_FilePath) {
            this.FilePath = new_FilePath;
            _arguments_.Add("FilePath");
            return this;
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public OpenSetupFile SetCreatedFileRef(Melmedex.Core.DataModel.DataReference new_CreatedFileRef) {
            this.CreatedFileRef = new_CreatedFileRef;
            _arguments_.Add("CreatedFileRef");
            return this;
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProtectedContext context) {
            context.InvokeAsync(this).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProtectedContext context) {
            return context.InvokeAsync(this);
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context) {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context) {
            return context.InvokeAsync(progressMonitor, this);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_ {
            get {
                return _argumentsList_;
            }
            set {
                _argumentsList_ = new List<string>(value);
            }
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName) {
            if (paramName == "") return "<summary>\r\n Specifies the AUTODYN input file (*.ad), to be associated with the system.\r\n The specified file is copied to the systems working directory and registered\r\n with workbench.\r\n </summary>";
            if (paramName == "MeshDataContainer") return "The reference to the setup component to link the file to.";
            if (paramName == "FilePath") return "The location of the AUTODYN input file (*.ad).\r\n \r\n If the name is blank any currently associated input file\r\n will be removed.";
            if (paramName == "CreatedFileRef") return "<para>The optional reference for the file selected.</para>\r\n <para>This is a return value.</para>";
            return null;
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _arguments_ {
            get {
                if (this._argumentsList_ == null) this._argumentsList_ = new System.Collections.Generic.List<string>();
                return this._argumentsList_;
            }
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _argumentsList_;
        #pragma warning restore 108,114,1591
        #endregion
    }
}
