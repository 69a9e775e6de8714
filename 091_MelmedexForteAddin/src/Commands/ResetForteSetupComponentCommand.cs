namespace Melmedex.ForteAddin.Commands
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.Commands.Standard;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.ProgressMonitoring;
    using Melmedex.ForteAddin.Queries;
    using Melmedex.ForteAddin.RPC;
    using Melmedex.UI;
    using Melmedex.UI.Toolkit;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.IO;

    /// <summary>
    /// Defines the "Reset" command.
    /// </summary>
    [Command("ResetForteSetupComponentCommand")]
    [DataContainerMethodForJournaling("Melmedex.ForteAddin.Addin:ForteSetupContainer", "Reset")]
    public class ResetForteSetupComponentCommand : ICommand
    {
        /// <summary>
        /// Gets or sets the value for the "Container" parameter.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// Indicates if arguments list has been processed.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

#pragma warning disable 414

        /// <summary>
        /// Backing field for <see cref="ResetForteSetupComponentCommand._arguments_" />.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

#pragma warning restore 414

        /// <summary>
        /// Provides the implementation of the command.
        /// </summary>
        /// <param name="context">the context in which the command is executed.</param>
        public void Execute(IFullContext context)
        {
            int solutionStatus = - 1;
            int portid = -1;
            solutionStatus = GetSolutionStatus.InvokeAndWait(Container);

            if (solutionStatus == 1)
            {
                var messageText = "Solution is running. Are you sure you want to reset component ?";
                DialogResult userResponse = MessageBox.Show(((FrameWindow)UIManager.Instance.ActiveWindow).Window, messageText, "Warning", MessageBoxType.Question, MessageBoxButtons.YesNo, MessageBoxDefaultButton.Button2);

                if (userResponse != DialogResult.Yes)
                    return;
            }

            DataReference data = null;
            using (context.ContainerReadLock(Container))
            {
                data = context.Project.GetDataReferencesByType(Container, "ForteSetupData")[0];
            }

            portid = (int)GetEntityPropertyQuery.InvokeAndWait(context, data, "Portid");
            using (context.ContainerWriteLock(Container))
            {
                context.Project.SetProperty(data, "IsSavedProject", false);
                context.Project.SetProperty(data, "Portid", 0);
            }

            string forteSetupDirPath = "";
            forteSetupDirPath = Addin.GetForteSetupDirPath("ForteProject.ftsim", context, Container);

            if (Addin.IsPortActive(portid, forteSetupDirPath))
            {
                RemoteConnection remoteConnection = new RemoteConnection();
                remoteConnection._portid = portid;
                remoteConnection.invokeMethod("exit path=\"/project\"");
            }

            StopRunningSolution.InvokeAndWait(context, Container);

            string dir = Path.GetDirectoryName(forteSetupDirPath);

            if (Directory.Exists(dir))
            {
                DirectoryInfo d = new DirectoryInfo(dir);
                FileInfo[] Files = d.GetFiles(); //Getting file
                foreach (FileInfo file in Files)
                {
                    if (file.Name == "ice-sector.smg" || file.Name == "smg--out.fmsh")
                        continue;

                    try
                    {
                        file.Delete();
                    }
                    catch
                    {
                        throw;
                    }
                }

                DirectoryInfo[] Folders = d.GetDirectories();
                foreach (DirectoryInfo folder in Folders)
                {
                    try
                    {
                        folder.Delete(true);
                    }
                    catch
                    {
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Invokes the command asynchronously.
        /// </summary>
        /// <param name="Container">A reference to a "ForteSetupContainer".</param>
        /// <returns>The command result.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
        {
            var command = new ResetForteSetupComponentCommand();
            command.SetContainer(Container);
            return context.InvokeAsync(command);
        }

        /// <summary>
        /// Invokes the command synchronously.
        /// </summary>
        /// <param name="Container">A reference to a "ForteSetupContainer".</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            var command = new ResetForteSetupComponentCommand();
            command.SetContainer(Container);
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, command).Wait();
        }

        /// <summary>
        /// Invokes the command asynchronously
        /// with custom invoking configuration.
        /// </summary>
        /// <param name="Container">A reference to a "ForteSetupContainer".</param>
        /// <returns>The command result.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            var command = new ResetForteSetupComponentCommand();
            command.SetContainer(Container);
            return context.InvokeAsync(progressMonitor, command);
        }

        /// <summary>
        /// Invokes the command synchronously
        /// with custom invoking configuration.
        /// </summary>
        /// <param name="Container">A reference to a "ForteSetupContainer".</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            var command = new ResetForteSetupComponentCommand();
            command.SetContainer(Container);
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, command).Wait();
        }

        /// <summary>
        /// Invokes the command asynchronously
        /// with custom invoking configuration.
        /// </summary>
        /// <param name="Container">A reference to a "ForteSetupContainer".</param>
        /// <returns>The command result.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var command = new ResetForteSetupComponentCommand();
            command.SetContainer(Container);
            return context.InvokeAsync(invokeConfiguration, command);
        }

        /// <summary>
        /// Invokes the command synchronously
        /// with custom invoking configuration.
        /// </summary>
        /// <param name="Container">A reference to a "ForteSetupContainer".</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var command = new ResetForteSetupComponentCommand();
            command.SetContainer(Container);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>
        /// Invokes the command asynchronously using current <see cref="CommandContext"/>.
        /// </summary>
        /// <param name="Container">A reference to a "ForteSetupContainer".</param>
        /// <returns>The command result.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataContainerReference Container)
        {
            var command = new ResetForteSetupComponentCommand();
            command.SetContainer(Container);
            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        /// <summary>
        /// Invokes the command synchronously using current <see cref="CommandContext"/>.
        /// </summary>
        /// <param name="Container">A reference to a "ForteSetupContainer".</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataContainerReference Container)
        {
            var command = new ResetForteSetupComponentCommand();
            command.SetContainer(Container);
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
        }

        /// <summary>
        /// Invokes the command asynchronously  using current <see cref="CommandContext"/>
        /// with custom invoking configuration.
        /// </summary>
        /// <param name="Container">A reference to a "ForteSetupContainer".</param>
        /// <returns>The command result.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var command = new ResetForteSetupComponentCommand();
            command.SetContainer(Container);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        /// <summary>
        /// Invokes the command synchronously using current <see cref="CommandContext"/>
        /// with custom invoking configuration.
        /// </summary>
        /// <param name="Container">A reference to a "ForteSetupContainer".</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var command = new ResetForteSetupComponentCommand();
            command.SetContainer(Container);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>
        /// Creates an instance of the <internallink cref="ResetForteSetupComponentCommand" /> class without setting parameter values.
        /// </summary>
        /// <returns>A new instance of the <internallink cref="ResetForteSetupComponentCommand" /> class.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ResetForteSetupComponentCommand Create()
        {
            return new ResetForteSetupComponentCommand();
        }

        /// <summary>
        /// Creates an instance of the <internallink cref="ResetForteSetupComponentCommand" /> class and sets parameter values.
        /// </summary>
        /// <returns>The command result.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ResetForteSetupComponentCommand Create(DataContainerReference Container)
        {
            var command = new ResetForteSetupComponentCommand();
            command.SetContainer(Container);
            return command;
        }

        /// <summary>
        /// Sets the value for the "Container" parameter.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ResetForteSetupComponentCommand SetContainer(DataContainerReference new_Container)
        {
            this.Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }
        /// <summary>
        /// Invokes the command synchronously
        /// using this command's instance.
        /// </summary>
        /// <param name="context">the context in which the command is executed.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }

        /// <summary>
        /// Invokes the command asynchronously
        /// using this command's instance.
        /// </summary>
        /// <param name="context">the context in which the command is executed.</param>
        /// <returns>The command result.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }

        /// <summary>
        /// Invokes the command synchronously
        /// using this command's instance.
        /// </summary>
        /// <param name="context">the context in which the command is executed.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        /// <summary>
        /// Invokes the command asynchronously
        /// using this command's instance.
        /// </summary>
        /// <param name="context">the context in which the command is executed.</param>
        /// <returns>The command result.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }

        /// <summary>
        /// Gets the list of the specified arguments.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_
        {
            get { return this._argumentsList_; }
            set { this._argumentsList_ = new System.Collections.Generic.List<string>(value); }
        }

        /// <summary>
        /// Gets the documentation of the member according to the given parameter name.
        /// </summary>
        /// <param name="paramName">The parameter name of the member, defined by <see cref="ParameterAttribute" />.</param>
        /// <returns>HTML formatted <see cref="string"/>.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            return null;
        }

        /// <summary>
        /// Gets the arguments list.
        /// </summary>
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
