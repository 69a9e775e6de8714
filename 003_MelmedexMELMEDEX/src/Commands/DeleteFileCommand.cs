using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.MELMEDEX.DataModel;
using Melmedex.MELMEDEX.Core;
using Melmedex.Core.DataModel.DataObjects;
using System.IO;

namespace Melmedex.MELMEDEX.Commands
{
    /// <summary>
    /// Deletes an input or reference file from the Mechanical APDL editor.
    /// </summary>
    [DataEntityMethodForJournaling("Melmedex.MELMEDEX.Core.Addin:MELMEDEXSetup", "MapdlInputFile", "Delete")] // Do not modify this line.
    [DataEntityMethodForJournaling("Melmedex.MELMEDEX.Core.Addin:MELMEDEXSetup", "MapdlReferenceFile", "Delete")] // Do not modify this line.
    [Command("DeleteFile", Namespace = "MAPDL", Exposure = ExposureLevel.Public)]
    public class DeleteFileCommand : ICommand, ICommandBase
    {
        private DataReference file;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        /// <summary>
        /// A reference to the entity to be deleted.
        /// </summary>
        [Parameter]
        public DataReference File
        {
            get { return file; }
            set { file = value; }
        }

        /// <summary>{ExecutionDocumentation}</summary>
        public void Execute(IFullContext context)
        {               
            // Get the MELMEDEX setup.
            DataReference setupRef = Addin.GetMelmedexDataReferenceFromContainerByType("MapdlSetup", File.Container);
            string systemDirectoryName = GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, File.Container);
            string workingDirPath = context.Project.FileManager.GetActiveAddinDirectoryPath(systemDirectoryName, "MELMEDEX");

            using (context.ContainerWriteLock(setupRef.Container))
            {
                SetupDataObject setup = context.Project.Bind<SetupDataObject>(setupRef);

                if (!setup.InputFiles.Remove(File))
                {
                    if (!setup.ReferenceFiles.Remove(File))
                    {
                        throw new CommandArgumentException(Message.Format("Could not find file reference."));
                    }
                    // Delete the reference file backup to save space.
                    DataObjectContainer melmedexContainer = (DataObjectContainer)context.Project.GetContainerObject(File.Container, Addin.MelmedexMagicKey);
                    ReferenceFileDataObject dataObj = context.Project.TryBind<ReferenceFileDataObject>(File);
                    string fullFilePath = Path.Combine(workingDirPath, dataObj.FileName);
                    ContainerHelpers.Backup(context, fullFilePath, true);
                    // Delete the actual file on the disk.
                    if (System.IO.File.Exists(fullFilePath))
                    {
                        System.IO.File.Delete(fullFilePath);
                    }

                    // Now delete the data object itself.
                    melmedexContainer.DeleteDataObject(dataObj);
                }
                else
                {
                    // Input files have parameterized properties so clean them off.
                    using (context.SuspendContainerLock(setupRef.Container))
                    {
                        ContainerHelpers.DeleteParameters(context, File);
                    }

                    // Delete the input file backup to save space.
                    DataObjectContainer melmedexContainer = (DataObjectContainer)context.Project.GetContainerObject(File.Container, Addin.MelmedexMagicKey);
                    InputFileDataObject dataObj = context.Project.TryBind<InputFileDataObject>(File);
                    string fullFilePath = Path.Combine(workingDirPath, dataObj.FileName);
                    ContainerHelpers.Backup(context, fullFilePath, true);
                    // Delete the actual file on the disk.
                    if (System.IO.File.Exists(fullFilePath))
                    {
                        System.IO.File.Delete(fullFilePath);
                    }

                    melmedexContainer.DeleteDataObject(context.Project.Bind<InputFileDataObject>(File));
                }

                // We need to notify the UI that we changed the list of input files.
                setup.SignalPropertyChanges("InputFiles");
            }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference File)
        {
            DeleteFileCommand command = Create(File);
            return context.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataReference File)
        {
            DeleteFileCommand command = Create(File);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataReference File)
        {
            DeleteFileCommand command = Create(File);
            return context.InvokeAsync(progressMonitor, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataReference File)
        {
            DeleteFileCommand command = Create(File);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference File)
        {
            DeleteFileCommand command = Create(File);
            return context.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference File)
        {
            DeleteFileCommand command = Create(File);
            InvokeConfiguration configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataReference File)
        {
            DeleteFileCommand command = Create(File);
            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataReference File)
        {
            DeleteFileCommand command = Create(File);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataReference File)
        {
            DeleteFileCommand command = Create(File);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataReference File)
        {
            DeleteFileCommand command = Create(File);
            InvokeConfiguration configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DeleteFileCommand Create()
        {
            return new DeleteFileCommand();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DeleteFileCommand Create(DataReference File)
        {
            return new DeleteFileCommand().SetFile(File);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DeleteFileCommand SetFile(DataReference new_File)
        {
            File = new_File;
            _arguments_.Add("File");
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
                return "<summary>\r\n Deletes an input or reference file from the Mechanical APDL editor.\r\n </summary>";
            }
            if (paramName == "File")
            {
                return "A reference to the entity to be deleted.";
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
