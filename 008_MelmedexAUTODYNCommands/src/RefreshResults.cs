using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.ProjectSchematic;
using System.CodeDom.Compiler;



namespace Melmedex.AUTODYN.Commands
{
    [DataContainerMethodForJournaling("Melmedex.AUTODYN.DataModel.Addin:AUTODYN_Results", "Refresh")]
    [Command("RefreshAnalysis", Namespace = "Autodyn", DeprecatedAlias = "RefreshResults")]
    public class RefreshResults : ICommand
    {
        /// <summary>
        /// The Workbench reference to the component to refresh.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;


        /// <summary>
        /// Distinguishes the implicit constructor.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;


        /// <summary>
        /// Tracks user specified arguments.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        System.Collections.Generic.List<string> _argumentsList_;


        /// <summary>
        /// The action for this command.
        /// </summary>
        /// <param name="context"></param>
        public void Execute(IFullContext context)
        {
            using (context.ContainerWriteLock(Container))
            {
                context.Project.SignalRefreshed(Container);
            }
        }

        /// <summary>
        /// Invoke the command asynchronously.
        /// </summary>
        /// <param name="Container">The Workbench reference to the component to refresh.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
        {
            var command = new RefreshResults();

            command.SetContainer(Container);

            return context.InvokeAsync(command);
        }

        /// <summary>
        /// Invoke the command and wait for it to complete before returning the output.
        /// </summary>
        /// <param name="Container">The Workbench reference to the component to refresh.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            var command = new RefreshResults();

            command.SetContainer(Container);

            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>
        /// Invoke the command asynchronously.
        /// </summary>
        /// <param name="Container">The Workbench reference to the component to refresh.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            var command = new RefreshResults();

            command.SetContainer(Container);

            return context.InvokeAsync(progressMonitor, command);
        }

        /// <summary>
        /// Invoke the command and wait for it to complete before returning the output.
        /// </summary>
        /// <param name="Container">The Workbench reference to the component to refresh.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            var command = new RefreshResults();

            command.SetContainer(Container);

            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            invokeConfiguration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>
        /// Invoke the command asynchronously.
        /// </summary>
        /// <param name="invokeConfiguration">Determines how this command
        /// should be invoked.</param>
        /// <param name="Container">The Workbench reference to the component to refresh.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var command = new RefreshResults();

            command.SetContainer(Container);

            return context.InvokeAsync(invokeConfiguration, command);
        }

        /// <summary>
        /// Invoke the command and wait for it to complete before returning the output.
        /// </summary>
        /// <param name="invokeConfiguration">Determines how this command
        /// should be invoked.</param>
        /// <param name="Container">The Workbench reference to the component to refresh.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var command = new RefreshResults();

            command.SetContainer(Container);

            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }
        /// <summary>
        /// Invoke the command asynchronously.
        /// </summary>
        /// <param name="Container">The Workbench reference to the component to refresh.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataContainerReference Container)
        {
            var command = new RefreshResults();

            command.SetContainer(Container);

            return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        /// <summary>
        /// Invoke the command and wait for it to complete before returning the output.
        /// </summary>
        /// <param name="Container">The Workbench reference to the component to refresh.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataContainerReference Container)
        {
            var command = new RefreshResults();

            command.SetContainer(Container);

            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;

            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>
        /// Invoke the command asynchronously.
        /// </summary>
        /// <param name="invokeConfiguration">Determines how this command
        /// should be invoked.</param>
        /// <param name="Container">The Workbench reference to the component to refresh.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var command = new RefreshResults();

            command.SetContainer(Container);

            return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        /// <summary>
        /// Invoke the command and wait for it to complete before returning the output.
        /// </summary>
        /// <param name="invokeConfiguration">Determines how this command
        /// should be invoked.</param>
        /// <param name="Container">The Workbench reference to the component to refresh.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var command = new RefreshResults();

            command.SetContainer(Container);

            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static RefreshResults Create()
        {
            return new RefreshResults();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static RefreshResults Create(DataContainerReference Container)
        {
            var command = new RefreshResults();
            command.SetContainer(Container);

            return command;
        }

        /// <summary>
        /// Sets the value for this argument.
        /// </summary>
        /// <param name="Container">The Workbench reference to the component to refresh.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public RefreshResults SetContainer(DataContainerReference new_Container)
        {
            this.Container = new_Container;

            _arguments_.Add("Container");
            return this;
        }

        /// <summary>
        /// Invokes the command and waits for completion.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }

        /// <summary>
        /// Invokes the command and returns a result that can be waited on for completion.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }

        /// <summary>
        /// Invokes the command and waits for completion.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        /// <summary>
        /// Invokes the command and returns a result that can be waited on for completion.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }

        /// <summary>
        /// Gets and sets the list of the user specified arguments
        /// that were explicitly set.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_
        {
            get
            {
                return this._argumentsList_;
            }
            set
            {
                this._argumentsList_ = new System.Collections.Generic.List<string>(value);
            }
        }

        /// <summary>
        /// Provides a way to get the documentation for an
        /// argument.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == (0))
                return "<summary>\r\n Refreshes the analysis components data with\r\n any changes made to connected systems or\r\n the systems setup component.\r\n </summary>";
            if (paramName == "Container")
                return @"The Workbench reference to the component to refresh.";
            
            return null;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        System.Collections.Generic.List<string> _arguments_
        {
            get
            {
                if (this._argumentsList_ == null)
                {
                    this._argumentsList_ = new System.Collections.Generic.List<string>();
                }
                return this._argumentsList_;
            }
        }
    }
}
