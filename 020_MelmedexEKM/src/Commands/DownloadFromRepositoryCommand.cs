using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.EKM.Models;
using Melmedex.Utilities;
using com.melmedex.ingress.client.api;
using com.melmedex.ingress.connector.model;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
namespace Melmedex.EKM.Commands
{
    [Command("DownloadFromRepository", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Developer)]
    public class DownloadFromRepositoryCommand : ICommand, ICommandBase
    {
        [Parameter(SpecType = typeof(FilePathSpec))]
        public string RepositoryPath;
        [Parameter(SpecType = typeof(DirectoryPathSpec))]
        public string LocalPath;
        [Parameter(IsOptional = true, Default = false)]
        public bool CheckOut;
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;
        public void Execute(IFullContext context)
        {
            RepositoryPath = CommandHelper.ReplaceBackslash(RepositoryPath);
            string remotePath = Repository.GetActualPath(RepositoryPath);
            ModelObject remote = this.ThrowIfInvalid(remotePath);
            if (remote.IsUnderVersionControl() && CheckOut)
            {
                CheckOutCommand.InvokeAndWait(context, remotePath);
            }
            string fileName = Path.GetFileName(RepositoryPath);
            FileTransferEventAdapter.Instance.Message = Message.Format("Downloading {0} from repository", fileName);
            FileTransferEventAdapter.Instance.RepositoryFilePath = RepositoryPath;
            FileTransferEventAdapter.Instance.Type = FileTransferEventType.DownloadFiles;
            FileTransferEventAdapter.Instance.Context = context;
            List<string> remoteFilePaths = new List<string>(new string[] {remotePath});
            RepositoryModel.Instance.Busy = true;
            try
            {
                RepositoryModel.Instance.Repository.DataManager.Download(remoteFilePaths, LocalPath, true, FileTransferEventAdapter.Instance);
            }
            finally
            {
                RepositoryModel.Instance.Busy = false;
            }
        }
        private ModelObject ThrowIfInvalid(string remotePath)
        {
            CommandHelper.ThrowIfNotConnected();
            CommandHelper.ThrowIfEmpty(LocalPath, "LocalPath");
            CommandHelper.ThrowIfEmpty(RepositoryPath, "RepositoryPath");
            ModelObject remote = CommandHelper.ThrowIfNotFound(remotePath, true);
            if (!Repository.HasEffectiveDownloadPermission(remote))
            {
                throw new System.InvalidOperationException(Message.Format("You are not allowed to open the project {0} from repository because you do not have download permission.", RepositoryPath));
            }
            if (!FileSystem.CreateDirectoryIfNeededAndCheckWritibility(LocalPath))
            {
                throw new DirectoryNotFoundException("Destination directory not found or created.");
            }
            return remote;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, string RepositoryPath, string LocalPath, bool CheckOut)
        {
            DownloadFromRepositoryCommand command = Create(RepositoryPath, LocalPath, CheckOut);
            return context.InvokeAsync((ICommandBase)command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, string RepositoryPath, string LocalPath, bool CheckOut)
        {
            DownloadFromRepositoryCommand command = Create(RepositoryPath, LocalPath, CheckOut);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, (ICommandBase)command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, string RepositoryPath, string LocalPath, bool CheckOut)
        {
            DownloadFromRepositoryCommand command = Create(RepositoryPath, LocalPath, CheckOut);
            return context.InvokeAsync(progressMonitor, (ICommandBase)command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, string RepositoryPath, string LocalPath, bool CheckOut)
        {
            DownloadFromRepositoryCommand command = Create(RepositoryPath, LocalPath, CheckOut);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, (ICommandBase)command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, string RepositoryPath, string LocalPath, bool CheckOut)
        {
            DownloadFromRepositoryCommand command = Create(RepositoryPath, LocalPath, CheckOut);
            return context.InvokeAsync(invokeConfiguration, (ICommandBase)command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, string RepositoryPath, string LocalPath, bool CheckOut)
        {
            DownloadFromRepositoryCommand command = Create(RepositoryPath, LocalPath, CheckOut);
            InvokeConfiguration waitedConfiguration = invokeConfiguration.Clone();
            waitedConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(waitedConfiguration, (ICommandBase)command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(string RepositoryPath, string LocalPath, bool CheckOut)
        {
            DownloadFromRepositoryCommand command = Create(RepositoryPath, LocalPath, CheckOut);
            return CurrentContext.AsCommandContext.InvokeAsync((ICommandBase)command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(string RepositoryPath, string LocalPath, bool CheckOut)
        {
            DownloadFromRepositoryCommand command = Create(RepositoryPath, LocalPath, CheckOut);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, (ICommandBase)command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, string RepositoryPath, string LocalPath, bool CheckOut)
        {
            DownloadFromRepositoryCommand command = Create(RepositoryPath, LocalPath, CheckOut);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, (ICommandBase)command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, string RepositoryPath, string LocalPath, bool CheckOut)
        {
            DownloadFromRepositoryCommand command = Create(RepositoryPath, LocalPath, CheckOut);
            InvokeConfiguration waitedConfiguration = invokeConfiguration.Clone();
            waitedConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(waitedConfiguration, (ICommandBase)command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DownloadFromRepositoryCommand Create()
        {
            return new DownloadFromRepositoryCommand();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DownloadFromRepositoryCommand Create(string RepositoryPath, string LocalPath)
        {
            return new DownloadFromRepositoryCommand()
                .SetRepositoryPath(RepositoryPath)
                .SetLocalPath(LocalPath);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DownloadFromRepositoryCommand Create(string RepositoryPath, string LocalPath, bool CheckOut)
        {
            return new DownloadFromRepositoryCommand()
                .SetRepositoryPath(RepositoryPath)
                .SetLocalPath(LocalPath)
                .SetCheckOut(CheckOut);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DownloadFromRepositoryCommand SetRepositoryPath(string new_RepositoryPath)
        {
            RepositoryPath = new_RepositoryPath;
            _arguments_.Add("RepositoryPath");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DownloadFromRepositoryCommand SetLocalPath(string new_LocalPath)
        {
            LocalPath = new_LocalPath;
            _arguments_.Add("LocalPath");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DownloadFromRepositoryCommand SetCheckOut(bool new_CheckOut)
        {
            CheckOut = new_CheckOut;
            _arguments_.Add("CheckOut");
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
            switch (paramName)
            {
                case "RepositoryPath":
                    return "Remote repository path to be downloaded from EKM repository";
                case "LocalPath":
                    return "Local project path for the repository project to be opened to";
                case "CheckOut":
                    return "Should the repository project should be checked out if applicable";
                default:
                    return null;
            }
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
