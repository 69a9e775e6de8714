using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core;
using Melmedex.Core.Locale;
using Melmedex.Core.ProgressMonitoring;

namespace Melmedex.MELMEDEX.Commands
{
    /// <summary>
    /// Refuses to continue while the Mechanical APDL process of the setup is still alive.
    /// </summary>
    [Command("AboutToResetSetup", Namespace = "MAPDL", Exposure = ExposureLevel.Private)]
    public class AboutToResetSetupCommand : ICommand, ICommandBase
    {
        private DataContainerReference container;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        /// <summary>
        /// Returns or sets the value for the 'Container' argument.
        /// </summary>
        [Parameter( IsOptional = true )]
        public DataContainerReference Container
        {
            get { return container; }
            set { this.container = value; }
        }

        /// <summary>
        /// Executes the specified context.
        /// </summary>
		/// <param name="context">
		/// The execution context.
		/// </param>
		public void Execute(IFullContext context)
		{
            var dataRef = Core.Addin.GetMelmedexDataReferenceFromContainerByType("MapdlSetup", this.Container);
            using (context.ContainerReadLock(dataRef.Container))
            {
                var setup = context.Project.Bind<DataModel.SetupDataObject>(dataRef);
                var connection = Connection.GetConnection(setup.ConnectionGuid);
                if (connection != null && connection.IsAlive() )
                {
                    throw new ApplicationBusyException(Message.Format("Please close Mechanical APDL to continue."));
                }
            }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
        {
            var command = new AboutToResetSetupCommand();
            command.SetContainer(Container);
            return context.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            var command = new AboutToResetSetupCommand();
            command.SetContainer(Container);
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            var command = new AboutToResetSetupCommand();
            command.SetContainer(Container);
            return context.InvokeAsync(progressMonitor, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            var command = new AboutToResetSetupCommand();
            command.SetContainer(Container);
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var command = new AboutToResetSetupCommand();
            command.SetContainer(Container);
            return context.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var command = new AboutToResetSetupCommand();
            command.SetContainer(Container);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataContainerReference Container)
        {
            var command = new AboutToResetSetupCommand();
            command.SetContainer(Container);
            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataContainerReference Container)
        {
            var command = new AboutToResetSetupCommand();
            command.SetContainer(Container);
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var command = new AboutToResetSetupCommand();
            command.SetContainer(Container);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var command = new AboutToResetSetupCommand();
            command.SetContainer(Container);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static AboutToResetSetupCommand Create()
        {
            return new AboutToResetSetupCommand();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static AboutToResetSetupCommand Create(DataContainerReference Container)
        {
            var command = new AboutToResetSetupCommand();
            command.SetContainer(Container);
            return command;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public AboutToResetSetupCommand SetContainer(DataContainerReference new_Container)
        {
            this.Container = new_Container;
            this._arguments_.Add("Container");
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
                return "<summary>\r\n \r\n </summary>";
            }
            if (paramName == "Container")
            {
                return "";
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

        public AboutToResetSetupCommand()
        {
        }
	}
}
