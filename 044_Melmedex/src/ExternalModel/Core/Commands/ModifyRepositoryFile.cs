using System;

using System.Collections.Generic;
using System.CodeDom.Compiler;

using Melmedex.ExternalLoad.Common.DataModel;
using Melmedex.Core.Locale;
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel;
namespace Melmedex.ExternalModel.Core.Commands
{
    [DataContainerMethodForJournaling("Melmedex.ExternalLoad.Core.Addin:ExternalModelSetup", "ModifyRepositoryFile")]
    [Command("ModifyRepositoryFile", Namespace = "ExternalModel", Exposure = default(ExposureLevel))]
    public class ModifyRepositoryFile : CommandHelper
    {
        [Parameter]
        public DataContainerReference Container;
        [Parameter]
        public DataReference FileData;
        [Parameter]
        public DataReference RepositoryFile;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        public override void ExecuteCommand(Melmedex.Core.Commands.IFullContext context)
        {
            // Modify the repository file
            ExternalModelFileCommandHelper.ModifyFile(context, this.FileData, this.RepositoryFile, null, false);

            // Signal to the engine that the file has been modified

            DataObjectContainer container =
                context.Project.GetContainerObject(this.Container, ExternalLoadConstants.MagicKey) as DataObjectContainer;

            using (context.ContainerWriteLock(this.Container))
            {
                container.SignalFilesRefreshed();
            }
        }

        public override void ValidateArguments(Melmedex.Core.Commands.IFullContext context)
        {
            if (this.Container == null)
            {
                throw new ArgumentException("Container cannot be null.");
            }

            string containerType =
                context.Project.GetContainerType(this.Container);

            if (!containerType.Equals("Melmedex.ExternalLoad.Core.Addin:ExternalModelSetup"))
            {
                throw new InvalidOperationException(
                    Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
            }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container, DataReference FileData, DataReference RepositoryFile)
        {
            ModifyRepositoryFile command = Create(Container, FileData, RepositoryFile);
            return context.InvokeAsync((ICommandBase)command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, DataReference FileData, DataReference RepositoryFile)
        {
            ModifyRepositoryFile command = Create(Container, FileData, RepositoryFile);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, (ICommandBase)command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container, DataReference FileData, DataReference RepositoryFile)
        {
            ModifyRepositoryFile command = Create(Container, FileData, RepositoryFile);
            return context.InvokeAsync(progressMonitor, (ICommandBase)command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container, DataReference FileData, DataReference RepositoryFile)
        {
            ModifyRepositoryFile command = Create(Container, FileData, RepositoryFile);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, (ICommandBase)command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, DataReference FileData, DataReference RepositoryFile)
        {
            ModifyRepositoryFile command = Create(Container, FileData, RepositoryFile);
            return context.InvokeAsync(invokeConfiguration, (ICommandBase)command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, DataReference FileData, DataReference RepositoryFile)
        {
            ModifyRepositoryFile command = Create(Container, FileData, RepositoryFile);
            InvokeConfiguration configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, (ICommandBase)command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataContainerReference Container, DataReference FileData, DataReference RepositoryFile)
        {
            ModifyRepositoryFile command = Create(Container, FileData, RepositoryFile);
            return CurrentContext.AsCommandContext.InvokeAsync((ICommandBase)command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataContainerReference Container, DataReference FileData, DataReference RepositoryFile)
        {
            ModifyRepositoryFile command = Create(Container, FileData, RepositoryFile);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, (ICommandBase)command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container, DataReference FileData, DataReference RepositoryFile)
        {
            ModifyRepositoryFile command = Create(Container, FileData, RepositoryFile);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, (ICommandBase)command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container, DataReference FileData, DataReference RepositoryFile)
        {
            ModifyRepositoryFile command = Create(Container, FileData, RepositoryFile);
            InvokeConfiguration configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, (ICommandBase)command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ModifyRepositoryFile Create()
        {
            return new ModifyRepositoryFile();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ModifyRepositoryFile Create(DataContainerReference Container, DataReference FileData, DataReference RepositoryFile)
        {
            return new ModifyRepositoryFile()
                .SetContainer(Container)
                .SetFileData(FileData)
                .SetRepositoryFile(RepositoryFile);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ModifyRepositoryFile SetContainer(DataContainerReference new_Container)
        {
            this.Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ModifyRepositoryFile SetFileData(DataReference new_FileData)
        {
            this.FileData = new_FileData;
            _arguments_.Add("FileData");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ModifyRepositoryFile SetRepositoryFile(DataReference new_RepositoryFile)
        {
            this.RepositoryFile = new_RepositoryFile;
            _arguments_.Add("RepositoryFile");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync((ICommandBase)this).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync((ICommandBase)this);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, (ICommandBase)this).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, (ICommandBase)this);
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
                return "<summary>\r\n Changes the file path of the existing FileData\r\n </summary>";
            }
            if (paramName == "Container")
            {
                return "Reference to the Setup container";
            }
            if (paramName == "FileData")
            {
                return "Reference to the FileData to be modified";
            }
            if (paramName == "RepositoryFile")
            {
                return "File to be modified in the FileData";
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
