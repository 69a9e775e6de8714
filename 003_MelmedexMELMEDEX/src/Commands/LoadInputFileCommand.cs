using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.Globalization;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.MELMEDEX.Core;
using Melmedex.MELMEDEX.DataModel;
using Melmedex.ProjectSchematic;

namespace Melmedex.MELMEDEX.Commands
{
    [Command("AddInputFile", Namespace = "MAPDL", Exposure = ExposureLevel.Alpha)]
    [DataContainerMethodForJournaling("Melmedex.MELMEDEX.Core.Addin:MELMEDEXSetup", "AddInputFile")]
    public class LoadInputFileCommand : ICommand
    {
        private DataContainerReference setupContainer;
        
        private String filePath;
        
        private Output<DataReference> fileReference;
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Boolean _IsArgListProcessed_;
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<String> _argumentsList_;
        
        [Parameter]
        public DataContainerReference SetupContainer
        {
            get
            {
                return this.setupContainer;
            }
            
            set
            {
                this.setupContainer = value;
            }
        }
        
        [Parameter(SpecType = typeof(FilePathSpec))]
        public String FilePath
        {
            get
            {
                return this.filePath;
            }
            
            set
            {
                this.filePath = value;
            }
        }
        
        [Parameter(IsReturnValue = true, ContainerType = "Melmedex.MELMEDEX.Core.Addin:MELMEDEXSetup",EntityType="MapdlInputFile")]
        public Output<DataReference> FileReference
        {
            get
            {
                return this.fileReference;
            }
            
            set
            {
                this.fileReference = value;
            }
        }
        
        public void Execute(IFullContext context)
    {
        if (!System.IO.File.Exists(this.FilePath))
            throw new CommandArgumentException(string.Format
                (CultureInfo.InvariantCulture,
                "Input file name '{0}' argument is not valid.", this.FilePath));
        DataReference sref = Addin.GetMelmedexDataReferenceFromContainerByType("MapdlSetup", this.SetupContainer);

        var setupDir = ProjectSchematic.Queries.GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, sref.Container);
        var setupDirPath = context.Project.FileManager.GetActiveAddinDirectoryPath(setupDir, "MELMEDEX");
        if (!System.IO.Directory.Exists(setupDirPath))
            System.IO.Directory.CreateDirectory(setupDirPath);

        var newinputfilePath = System.IO.Path.Combine(setupDirPath, new System.IO.FileInfo(this.FilePath).Name);
        if (setupDirPath != System.IO.Path.GetDirectoryName(this.FilePath))
            System.IO.File.Copy(this.FilePath, newinputfilePath, true);

        InputFileDataObject data = null;
        using (context.ContainerWriteLock(this.SetupContainer))
        {
            data = new InputFileDataObject("InputFile", 
                (DataObjectContainer)context.Project.GetContainerObject(
                this.SetupContainer, Addin.MelmedexMagicKey),
                System.IO.Path.GetFileName(newinputfilePath));

            // Add the new input file
            context.Project.Bind<SetupDataObject>(sref).InputFiles.Add(data.GetDataReference());
        }

        //add to recent file list
        Melmedex.Core.FileManagement.RecentlyUsedFilesManager.AddFile(this.FilePath, "MELMEDEXInputFile");
        this.FileReference.Set(data.GetDataReference());
        ParseParametersFromFile.Execute(context , data.GetDataReference());

        FileHelpers.WriteInputFiles(context,  this.SetupContainer, setupDirPath);
    }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IProtectedContext context, DataContainerReference SetupContainer, String FilePath)
        {
            LoadInputFileCommand __command__ = new LoadInputFileCommand();
            __command__.SetSetupContainer(SetupContainer);
            __command__.SetFilePath(FilePath);
            Output<DataReference> FileReference = new Output<DataReference>();
            __command__.SetFileReference(FileReference);
            context.InvokeAsync(__command__);
            return FileReference;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IProtectedContext context, DataContainerReference SetupContainer, String FilePath)
        {
            LoadInputFileCommand __command__ = new LoadInputFileCommand();
            __command__.SetSetupContainer(SetupContainer);
            __command__.SetFilePath(FilePath);
            Output<DataReference> FileReference = new Output<DataReference>();
            __command__.SetFileReference(FileReference);
            InvokeConfiguration __config__ = new InvokeConfiguration();
            __config__.WillBeWaitedFor = true;
            context.InvokeAsync(__config__, __command__).Wait();
            return FileReference.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference SetupContainer, String FilePath)
        {
            LoadInputFileCommand __command__ = new LoadInputFileCommand();
            __command__.SetSetupContainer(SetupContainer);
            __command__.SetFilePath(FilePath);
            Output<DataReference> FileReference = new Output<DataReference>();
            __command__.SetFileReference(FileReference);
            context.InvokeAsync(progressMonitor, __command__);
            return FileReference;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference SetupContainer, String FilePath)
        {
            LoadInputFileCommand __command__ = new LoadInputFileCommand();
            __command__.SetSetupContainer(SetupContainer);
            __command__.SetFilePath(FilePath);
            Output<DataReference> FileReference = new Output<DataReference>();
            __command__.SetFileReference(FileReference);
            InvokeConfiguration __config__ = new InvokeConfiguration();
            __config__.WillBeWaitedFor = true;
            __config__.ProgressMonitor = progressMonitor;
            context.InvokeAsync(__config__, __command__).Wait();
            return FileReference.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference SetupContainer, String FilePath)
        {
            LoadInputFileCommand __command__ = new LoadInputFileCommand();
            __command__.SetSetupContainer(SetupContainer);
            __command__.SetFilePath(FilePath);
            Output<DataReference> FileReference = new Output<DataReference>();
            __command__.SetFileReference(FileReference);
            context.InvokeAsync(invokeConfiguration, __command__);
            return FileReference;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference SetupContainer, String FilePath)
        {
            LoadInputFileCommand __command__ = new LoadInputFileCommand();
            __command__.SetSetupContainer(SetupContainer);
            __command__.SetFilePath(FilePath);
            Output<DataReference> FileReference = new Output<DataReference>();
            __command__.SetFileReference(FileReference);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, __command__).Wait();
            return FileReference.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(DataContainerReference SetupContainer, String FilePath)
        {
            LoadInputFileCommand __command__ = new LoadInputFileCommand();
            __command__.SetSetupContainer(SetupContainer);
            __command__.SetFilePath(FilePath);
            Output<DataReference> FileReference = new Output<DataReference>();
            __command__.SetFileReference(FileReference);
            CurrentContext.AsCommandContext.InvokeAsync(__command__);
            return FileReference;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(DataContainerReference SetupContainer, String FilePath)
        {
            LoadInputFileCommand __command__ = new LoadInputFileCommand();
            __command__.SetSetupContainer(SetupContainer);
            __command__.SetFilePath(FilePath);
            Output<DataReference> FileReference = new Output<DataReference>();
            __command__.SetFileReference(FileReference);
            InvokeConfiguration __config__ = new InvokeConfiguration();
            __config__.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(__config__, __command__).Wait();
            return FileReference.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference SetupContainer, String FilePath)
        {
            LoadInputFileCommand __command__ = new LoadInputFileCommand();
            __command__.SetSetupContainer(SetupContainer);
            __command__.SetFilePath(FilePath);
            Output<DataReference> FileReference = new Output<DataReference>();
            __command__.SetFileReference(FileReference);
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, __command__);
            return FileReference;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference SetupContainer, String FilePath)
        {
            LoadInputFileCommand __command__ = new LoadInputFileCommand();
            __command__.SetSetupContainer(SetupContainer);
            __command__.SetFilePath(FilePath);
            Output<DataReference> FileReference = new Output<DataReference>();
            __command__.SetFileReference(FileReference);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, __command__).Wait();
            return FileReference.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static LoadInputFileCommand Create()
        {
            return new LoadInputFileCommand();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static LoadInputFileCommand Create(DataContainerReference SetupContainer, String FilePath)
        {
            LoadInputFileCommand __command__ = new LoadInputFileCommand();
            __command__.SetSetupContainer(SetupContainer);
            __command__.SetFilePath(FilePath);
            Output<DataReference> FileReference = new Output<DataReference>();
            __command__.SetFileReference(FileReference);
            return __command__;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public LoadInputFileCommand SetSetupContainer(DataContainerReference new_SetupContainer)
        {
            SetupContainer = new_SetupContainer;
            _arguments_.Add("SetupContainer");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public LoadInputFileCommand SetFilePath(String new_FilePath)
        {
            FilePath = new_FilePath;
            _arguments_.Add("FilePath");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public LoadInputFileCommand SetFileReference(Output<DataReference> new_FileReference)
        {
            FileReference = new_FileReference;
            _arguments_.Add("FileReference");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DataReference InvokeAndWait(IProtectedContext context)
        {
            if (FileReference == null)
            {
                SetFileReference(new Output<DataReference>());
            }
            context.InvokeAsync(this).Wait();
            return FileReference.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<DataReference> InvokeAsync(IProtectedContext context)
        {
            if (FileReference == null)
            {
                SetFileReference(new Output<DataReference>());
            }
            context.InvokeAsync(this);
            return FileReference;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DataReference InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            if (FileReference == null)
            {
                SetFileReference(new Output<DataReference>());
            }
            context.InvokeAsync(progressMonitor, this).Wait();
            return FileReference.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<DataReference> InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            if (FileReference == null)
            {
                SetFileReference(new Output<DataReference>());
            }
            context.InvokeAsync(progressMonitor, this);
            return FileReference;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<String> _SpecifiedArguments_
        {
            get
            {
                return _argumentsList_;
            }
            set
            {
                _argumentsList_ = new List<String>(value);
            }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static String _GetDocumentation_(String paramName)
        {
            if (paramName.Length == 0)
            {
                return @"<summary>
 Specifies an input file containing APDL commands for the Mechanical APDL
 editor for execution when the editor opens. Copies the file to the
 application working directory and registers it with the Workbench project.
 </summary>";
            }
            if (paramName == "SetupContainer")
            {
                return @"Reference to the owning container.";
            }
            if (paramName == "FilePath")
            {
                return @"Specifies path to the input file to load.";
            }
            if (paramName == "FileReference")
            {
                return @"File reference for the input file.";
            }
            return null;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<String> _arguments_
        {
            get
            {
                if (_argumentsList_ == null)
                {
                    _argumentsList_ = new List<String>();
                }
                return _argumentsList_;
            }
        }
    }
}
