using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.EKM.Models;
using com.melmedex.ingress.connector.model;

namespace Melmedex.EKM.Commands
{
    [Command("SetAlerts", Exposure = ExposureLevel.Internal)]
    public class SetAlertsCommand : ICommand, ICommandBase
    {
        // Disable "Missing XML comment for publicly visible type or member" warning
        // for command-line parameters of this class.
#pragma warning disable 1591
        [Parameter(SpecType = typeof(FilePathSpec))]
        public string RepositoryPath;
        [Parameter(IsOptional = true, Default = false)]
        public bool ModifyAlert;
        [Parameter(IsOptional = true, Default = false)]
        public bool DownloadAlert;
        [Parameter(IsOptional = true, Default = false)]
        public bool VersionControlAlert;
        [Parameter(IsOptional = true, Default = false)]
        public bool LifeCycleAlert;
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;
#pragma warning restore
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        public void Execute(IFullContext context)
        {
            RepositoryPath = CommandHelper.ReplaceBackslash(RepositoryPath);
            string repositoryActualPath = Repository.GetActualPath(RepositoryPath);
            ModelObject modelObject = ThrowIfInvalid(repositoryActualPath, true);
            RepositoryAlertSetting setting = RepositoryModel.Instance.Repository.GetAlerts(modelObject.GetViewPath());
            setting.SetReceiveModifiedAlerts(ModifyAlert);
            setting.SetReceiveDownloadAlerts(DownloadAlert);
            setting.SetReceiveLifecycleAlerts(LifeCycleAlert);
            setting.SetReceiveVersionControlAlerts(VersionControlAlert);
            RepositoryModel.Instance.Repository.SetAlerts(modelObject, setting);
        }

        /// <summary>
        /// Check if the path refers to a valid repository
        /// </summary>
        public static ModelObject ThrowIfInvalid(string path, bool refresh)
        {
            CommandHelper.ThrowIfNotConnected();
            ModelObject modelObject = CommandHelper.ThrowIfNotFound(path, refresh);
            CommandHelper.ThrowIfNoPermission(modelObject);
            CommandHelper.ThrowIfExtracting(path);
            return modelObject;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, string RepositoryPath, bool ModifyAlert, bool DownloadAlert, bool VersionControlAlert, bool LifeCycleAlert)
        {
            SetAlertsCommand command = Create(RepositoryPath, ModifyAlert, DownloadAlert, VersionControlAlert, LifeCycleAlert);
            return context.InvokeAsync((ICommandBase)command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, string RepositoryPath, bool ModifyAlert, bool DownloadAlert, bool VersionControlAlert, bool LifeCycleAlert)
        {
            SetAlertsCommand command = Create(RepositoryPath, ModifyAlert, DownloadAlert, VersionControlAlert, LifeCycleAlert);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, (ICommandBase)command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, string RepositoryPath, bool ModifyAlert, bool DownloadAlert, bool VersionControlAlert, bool LifeCycleAlert)
        {
            SetAlertsCommand command = Create(RepositoryPath, ModifyAlert, DownloadAlert, VersionControlAlert, LifeCycleAlert);
            return context.InvokeAsync(progressMonitor, (ICommandBase)command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, string RepositoryPath, bool ModifyAlert, bool DownloadAlert, bool VersionControlAlert, bool LifeCycleAlert)
        {
            SetAlertsCommand command = Create(RepositoryPath, ModifyAlert, DownloadAlert, VersionControlAlert, LifeCycleAlert);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, (ICommandBase)command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, string RepositoryPath, bool ModifyAlert, bool DownloadAlert, bool VersionControlAlert, bool LifeCycleAlert)
        {
            SetAlertsCommand command = Create(RepositoryPath, ModifyAlert, DownloadAlert, VersionControlAlert, LifeCycleAlert);
            return context.InvokeAsync(invokeConfiguration, (ICommandBase)command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, string RepositoryPath, bool ModifyAlert, bool DownloadAlert, bool VersionControlAlert, bool LifeCycleAlert)
        {
            SetAlertsCommand command = Create(RepositoryPath, ModifyAlert, DownloadAlert, VersionControlAlert, LifeCycleAlert);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, (ICommandBase)command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(string RepositoryPath, bool ModifyAlert, bool DownloadAlert, bool VersionControlAlert, bool LifeCycleAlert)
        {
            SetAlertsCommand command = Create(RepositoryPath, ModifyAlert, DownloadAlert, VersionControlAlert, LifeCycleAlert);
            return CurrentContext.AsCommandContext.InvokeAsync((ICommandBase)command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(string RepositoryPath, bool ModifyAlert, bool DownloadAlert, bool VersionControlAlert, bool LifeCycleAlert)
        {
            SetAlertsCommand command = Create(RepositoryPath, ModifyAlert, DownloadAlert, VersionControlAlert, LifeCycleAlert);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, (ICommandBase)command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, string RepositoryPath, bool ModifyAlert, bool DownloadAlert, bool VersionControlAlert, bool LifeCycleAlert)
        {
            SetAlertsCommand command = Create(RepositoryPath, ModifyAlert, DownloadAlert, VersionControlAlert, LifeCycleAlert);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, (ICommandBase)command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, string RepositoryPath, bool ModifyAlert, bool DownloadAlert, bool VersionControlAlert, bool LifeCycleAlert)
        {
            SetAlertsCommand command = Create(RepositoryPath, ModifyAlert, DownloadAlert, VersionControlAlert, LifeCycleAlert);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, (ICommandBase)command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static SetAlertsCommand Create()
        {
            return new SetAlertsCommand();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static SetAlertsCommand Create(string RepositoryPath)
        {
            SetAlertsCommand command = new SetAlertsCommand();
            command.SetRepositoryPath(RepositoryPath);
            return command;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static SetAlertsCommand Create(string RepositoryPath, bool ModifyAlert, bool DownloadAlert, bool VersionControlAlert, bool LifeCycleAlert)
        {
            SetAlertsCommand command = new SetAlertsCommand();
            command.SetRepositoryPath(RepositoryPath);
            command.SetModifyAlert(ModifyAlert);
            command.SetDownloadAlert(DownloadAlert);
            command.SetVersionControlAlert(VersionControlAlert);
            command.SetLifeCycleAlert(LifeCycleAlert);
            return command;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public SetAlertsCommand SetRepositoryPath(string new_RepositoryPath)
        {
            RepositoryPath = new_RepositoryPath;
            _arguments_.Add("RepositoryPath");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public SetAlertsCommand SetModifyAlert(bool new_ModifyAlert)
        {
            ModifyAlert = new_ModifyAlert;
            _arguments_.Add("ModifyAlert");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public SetAlertsCommand SetDownloadAlert(bool new_DownloadAlert)
        {
            DownloadAlert = new_DownloadAlert;
            _arguments_.Add("DownloadAlert");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public SetAlertsCommand SetVersionControlAlert(bool new_VersionControlAlert)
        {
            VersionControlAlert = new_VersionControlAlert;
            _arguments_.Add("VersionControlAlert");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public SetAlertsCommand SetLifeCycleAlert(bool new_LifeCycleAlert)
        {
            LifeCycleAlert = new_LifeCycleAlert;
            _arguments_.Add("LifeCycleAlert");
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
