using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.MELMEDEX.DataModel;
using Melmedex.MELMEDEX.Core;
using Melmedex.JobManager.Data;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;

namespace Melmedex.MELMEDEX.Commands
{
    /// <summary>
    /// Opens the Mechanical APDL editor to allow modification of Analysis data.
    /// </summary>
    [Command("Edit",
            Namespace = "MAPDL")]
    [DataContainerMethodForJournaling("Melmedex.MELMEDEX.Core.Addin:MELMEDEXSetup", "Edit")]
    public class MELMEDEXEditSetupCommand : ICommand
    {
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        /// <summary>
        /// Reference to the owning container.
        /// </summary>
        [Parameter]
        public DataContainerReference Container { get; set; } = null;

        /// <summary>
        /// Specify if Mechanical APDL will open in interactive mode.
        /// </summary>
        [Parameter]
        public bool Interactive { get; set; }

        /// <summary>
        /// Specifies whether to load input files into the editor.
        /// </summary>
        [Parameter]
        public bool LoadInputFiles { get; set; } = false;

        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="context">Basic high-level context.</param>
        public void Execute(IFullContext context)
        {
            ContainerHelpers.Backup(context, Container);
            try
            {
                // Get setup
                DataReference setupRef = Addin.GetMelmedexDataReferenceFromContainerByType("MapdlSetup", Container);
                SetupDataObject setup;

                // get the setup data object for a ref
                using (context.ContainerReadLock(setupRef.Container))
                {
                    setup = context.Project.Bind<SetupDataObject>(setupRef);
                }

                if (!Interactive)
                {
                    LoadInputFiles = true;
                }

                Connection connection = ConnectionHelper.RetrieveConnection(context, Interactive ? UIMode.GUI : UIMode.Batch, ConnectionMode.Server, LoadInputFiles, setup);

                // handle when application was closed
                connection.ConnectionTerminated += Connection_ConnectionTerminated;

                cachedCommandContext = context;
                connection.RunMELMEDEX(null, null);

                if (LoadInputFiles)
                {
                    // Save changed status on container
                    using (context.ContainerWriteLock(this.Container))
                    {
                        context.Project.SignalModified(this.Container);
                    }
                }
            }
            catch (Exception e)
            {
                List<Exception> exceptions = new List<Exception>();
                exceptions.Add(e);
                throw new CommandFailedException(exceptions);
            }
        }

        IFullContext cachedCommandContext;
        private void Connection_ConnectionTerminated(object sender, EventArgs e)
        {
            if (cachedCommandContext != null)
            {
                ExitCommand command = new ExitCommand();
                command.Container = Container;
                cachedCommandContext.ParentContext.PretendToInvoke(command).Wait();
            }
        }

        private static InvokeConfiguration CreateWaitedConfiguration()
        {
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            return configuration;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container, bool Interactive, bool LoadInputFiles)
        {
            ICommandBase command = Create(Container, Interactive, LoadInputFiles);
            return context.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, bool Interactive, bool LoadInputFiles)
        {
            ICommandBase command = Create(Container, Interactive, LoadInputFiles);
            context.InvokeAsync(CreateWaitedConfiguration(), command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container, bool Interactive, bool LoadInputFiles)
        {
            ICommandBase command = Create(Container, Interactive, LoadInputFiles);
            return context.InvokeAsync(progressMonitor, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container, bool Interactive, bool LoadInputFiles)
        {
            ICommandBase command = Create(Container, Interactive, LoadInputFiles);
            InvokeConfiguration configuration = CreateWaitedConfiguration();
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, bool Interactive, bool LoadInputFiles)
        {
            ICommandBase command = Create(Container, Interactive, LoadInputFiles);
            return context.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, bool Interactive, bool LoadInputFiles)
        {
            ICommandBase command = Create(Container, Interactive, LoadInputFiles);
            InvokeConfiguration configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataContainerReference Container, bool Interactive, bool LoadInputFiles)
        {
            ICommandBase command = Create(Container, Interactive, LoadInputFiles);
            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataContainerReference Container, bool Interactive, bool LoadInputFiles)
        {
            ICommandBase command = Create(Container, Interactive, LoadInputFiles);
            CurrentContext.AsCommandContext.InvokeAsync(CreateWaitedConfiguration(), command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container, bool Interactive, bool LoadInputFiles)
        {
            ICommandBase command = Create(Container, Interactive, LoadInputFiles);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container, bool Interactive, bool LoadInputFiles)
        {
            ICommandBase command = Create(Container, Interactive, LoadInputFiles);
            InvokeConfiguration configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static MELMEDEXEditSetupCommand Create()
        {
            return new MELMEDEXEditSetupCommand();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static MELMEDEXEditSetupCommand Create(DataContainerReference Container, bool Interactive, bool LoadInputFiles)
        {
            return new MELMEDEXEditSetupCommand()
                .SetContainer(Container)
                .SetInteractive(Interactive)
                .SetLoadInputFiles(LoadInputFiles);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public MELMEDEXEditSetupCommand SetContainer(DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public MELMEDEXEditSetupCommand SetInteractive(bool new_Interactive)
        {
            Interactive = new_Interactive;
            _arguments_.Add("Interactive");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public MELMEDEXEditSetupCommand SetLoadInputFiles(bool new_LoadInputFiles)
        {
            LoadInputFiles = new_LoadInputFiles;
            _arguments_.Add("LoadInputFiles");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProtectedContext context)
        {
            ICommandBase command = this;
            context.InvokeAsync(command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            ICommandBase command = this;
            return context.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            ICommandBase command = this;
            context.InvokeAsync(progressMonitor, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            ICommandBase command = this;
            return context.InvokeAsync(progressMonitor, command);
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
                return "<summary>\r\n Opens the Mechanical APDL editor to allow modification of Analysis data.\r\n </summary>";
            }
            switch (paramName)
            {
                case "Container":
                    return "Reference to the owning container.";
                case "Interactive":
                    return "Specify if Mechanical APDL will open in interactive mode.";
                case "LoadInputFiles":
                    return "Specifies whether to load input files into the editor.";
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

    /// <summary>
    /// Exits the Mechanical APDL editor.
    /// </summary>
    [Command("Exit",
            Namespace = "MAPDL")]
    [DataContainerMethodForJournaling("Melmedex.MELMEDEX.Core.Addin:MELMEDEXSetup", "Exit")]
    public class ExitCommand : ICommand
    {
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        /// <summary>
        /// Reference to the owning container.
        /// </summary>
        [Parameter]
        public DataContainerReference Container { get; set; } = null;

        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="context">Basic high-level context.</param>
        public void Execute(IFullContext context)
        {
            // Get setup
            DataReference setupRef = Addin.GetMelmedexDataReferenceFromContainerByType("MapdlSetup", Container);
            Guid guid = Guid.Empty;
            SetupDataObject setup;

            using (context.ContainerReadLock(Container))
            {
                setup = context.Project.Bind<SetupDataObject>(setupRef);
                guid = setup.ConnectionGuid;
            }
            Connection connection = Connection.GetConnection(guid);

            // exit the editor
            if (connection != null)
            {
                connection.CloseConnection();
            }
        }

        private static InvokeConfiguration CreateWaitedConfiguration()
        {
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            return configuration;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
        {
            ICommandBase command = Create(Container);
            return context.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            ICommandBase command = Create(Container);
            context.InvokeAsync(CreateWaitedConfiguration(), command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            ICommandBase command = Create(Container);
            return context.InvokeAsync(progressMonitor, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            ICommandBase command = Create(Container);
            InvokeConfiguration configuration = CreateWaitedConfiguration();
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            ICommandBase command = Create(Container);
            return context.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            ICommandBase command = Create(Container);
            InvokeConfiguration configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataContainerReference Container)
        {
            ICommandBase command = Create(Container);
            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataContainerReference Container)
        {
            ICommandBase command = Create(Container);
            CurrentContext.AsCommandContext.InvokeAsync(CreateWaitedConfiguration(), command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            ICommandBase command = Create(Container);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            ICommandBase command = Create(Container);
            InvokeConfiguration configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ExitCommand Create()
        {
            return new ExitCommand();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ExitCommand Create(DataContainerReference Container)
        {
            return new ExitCommand().SetContainer(Container);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ExitCommand SetContainer(DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProtectedContext context)
        {
            ICommandBase command = this;
            context.InvokeAsync(command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            ICommandBase command = this;
            return context.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            ICommandBase command = this;
            context.InvokeAsync(progressMonitor, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            ICommandBase command = this;
            return context.InvokeAsync(progressMonitor, command);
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
                return "<summary>\r\n Exits the Mechanical APDL editor.\r\n </summary>";
            }
            if (paramName == "Container")
            {
                return "Reference to the owning container.";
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
