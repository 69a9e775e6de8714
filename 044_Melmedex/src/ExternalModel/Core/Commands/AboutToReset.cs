using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using System;
using System.Collections.Generic;

namespace Melmedex.ExternalModel.Core.Commands
{
    /// <summary>
    /// The command is used to reset the ExternalModelSetup.
    /// </summary>
    [Command("AboutToReset", Namespace = "ExternalModel", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Internal)]
    public class AboutToReset : CommandHelper
    {
        /// <summary>
        /// Container reference
        /// </summary>
        [Parameter]
        public DataContainerReference Container;
        /// <summary>
        /// Public field with no reader in this class; its name follows the same underscore pattern
        /// as _SpecifiedArguments_.
        /// </summary>
        public bool _IsArgListProcessed_;
        /// <summary>
        /// Execution code
        /// </summary>
        /// <param name="context">Context in which the command is executed</param>
        public override void ExecuteCommand(IFullContext context)
        {
            // This command does no work beyond this console line. Its purpose here is to run
            // ValidateArguments on the container before a reset.
            Console.WriteLine("In ExternalLoad add-in {0} command.", GetType().Name);
        }

        /// <summary>
        /// Validate input arguments
        /// </summary>
        public override void ValidateArguments(IFullContext context)
        {
            // Checked first because the container is passed to GetContainerType below.
            if (Container == null)
            {
                throw new ArgumentException("Container cannot be null.");
            }

            // The type name is compared with string.Equals, which is ordinal and case-sensitive.
            // Any other spelling or casing of the setup type is rejected.
            string containerType = context.Project.GetContainerType(Container);
            //Validate input Container
            if (!containerType.Equals("Melmedex.ExternalLoad.Core.Addin:ExternalModelSetup"))
            {
                // A container of the wrong type stops the command here, so ExecuteCommand only
                // ever sees ExternalModelSetup containers.
                throw new InvalidOperationException(Melmedex.Core.Locale.Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
            }
        }
        #region Auto Generated Static Invocation methods

        /// <summary>
        /// Static method to invoke </summary>
        /// <param name="context">The context in which the command will be run</param>
        /// <param name="Container">Container reference</param>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
        {
            // Every static entry point builds a fresh command and sets Container through
            // SetContainer, so "Container" is always recorded as a specified argument.
            var command = new AboutToReset();
            command.SetContainer(Container);
            return context.InvokeAsync(command);
        }

        /// <summary>
        /// Static method to invoke and wait</summary>
        /// <param name="context">The context in which the command will be run</param>
        /// <param name="Container">Container reference</param>
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            var command = new AboutToReset();
            command.SetContainer(Container);
            var invokeConfig = new InvokeConfiguration();
            invokeConfig.WillBeWaitedFor = true;
            // Wait blocks the calling thread until the command finishes. WillBeWaitedFor is set
            // first so the invocation knows a caller is waiting on it.
            context.InvokeAsync(invokeConfig, command).Wait();
        }

        /// <summary>
        /// Static method to invoke </summary>
        /// <param name="context">The context in which the command will be run</param>
        /// <param name="progressMonitor">Progress monitor to show and track progress</param>
        /// <param name="Container">Container reference</param>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            var command = new AboutToReset();
            command.SetContainer(Container);
            return context.InvokeAsync(progressMonitor, command);
        }

        /// <summary>
        /// Static method to invoke and wait</summary>
        /// <param name="context">The context in which the command will be run</param>
        /// <param name="progressMonitor">Progress monitor to show and track progress</param>
        /// <param name="Container">Container reference</param>
        public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            var command = new AboutToReset();
            command.SetContainer(Container);
            var invokeConfig = new InvokeConfiguration();
            invokeConfig.WillBeWaitedFor = true;
            // The progress monitor is carried in the configuration here, rather than passed to the
            // monitor overload of InvokeAsync.
            invokeConfig.ProgressMonitor = progressMonitor;
            context.InvokeAsync(invokeConfig, command).Wait();
        }

        /// <summary>
        /// (Advanced) Static method to invoke </summary>
        /// <param name="context">The context in which the command will be run</param>
        /// <param name="invokeConfiguration">Options to specify how the command should be run</param>
        /// <param name="Container">Container reference</param>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var command = new AboutToReset();
            command.SetContainer(Container);
            // The caller's configuration is passed through unchanged; nothing is forced here.
            return context.InvokeAsync(invokeConfiguration, command);
        }

        /// <summary>
        /// (Advanced) Static method to invoke and wait</summary>
        /// <param name="context">The context in which the command will be run</param>
        /// <param name="invokeConfiguration">Options to specify how the command should be run</param>
        /// <param name="Container">Container reference</param>
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var command = new AboutToReset();
            command.SetContainer(Container);
            // The caller's configuration is cloned so that setting WillBeWaitedFor does not change
            // an object the caller may reuse.
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>
        /// Static method to invoke on the current context</summary>
        /// <param name="Container">Container reference</param>
        public static CommandAsyncResult InvokeAsync(DataContainerReference Container)
        {
            var command = new AboutToReset();
            command.SetContainer(Container);
            // Runs against the ambient current context instead of a caller-supplied one.
            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        /// <summary>
        /// Static method to invoke on the current context and wait</summary>
        /// <param name="Container">Container reference</param>
        public static void InvokeAndWait(DataContainerReference Container)
        {
            var command = new AboutToReset();
            command.SetContainer(Container);
            var invokeConfig = new InvokeConfiguration();
            invokeConfig.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfig, command).Wait();
        }

        /// <summary>
        /// (Advanced) Static method to invoke on the current context </summary>
        /// <param name="invokeConfiguration">Options to specify how the command should be run</param>
        /// <param name="Container">Container reference</param>
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var command = new AboutToReset();
            command.SetContainer(Container);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        /// <summary>
        /// (Advanced) Static method to invoke on the current context and wait</summary>
        /// <param name="invokeConfiguration">Options to specify how the command should be run</param>
        /// <param name="Container">Container reference</param>
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var command = new AboutToReset();
            command.SetContainer(Container);
            // The configuration is cloned for the same reason as in the context overload: the
            // caller's instance is left untouched.
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>
        /// Static method to create a customized command</summary>
        public static AboutToReset Create()
        {
            // Returns a command with no container set; ValidateArguments will throw unless
            // SetContainer is called before invoking.
            return new AboutToReset();
        }

        /// <summary>
        /// Static method to create </summary>
        /// <param name="Container">Container reference</param>
        public static AboutToReset Create(DataContainerReference Container)
        {
            var command = new AboutToReset();
            command.SetContainer(Container);
            return command;
        }
        #endregion
        #region ArgumentSetters
        /// <summary>
        /// A set method to specify what is the Container in the context of this run</summary>
        /// <param name="value">Container reference</param>
        public AboutToReset SetContainer(DataContainerReference new_Container)
        {
            // Returns this so calls can be chained. Each call appends "Container" again, so
            // repeated calls leave duplicate names in the list.
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }
        #endregion
        #region MethodToInvokeThisCommand

        /// <summary>
        /// Method to invoke </summary>
        /// <param name="context">The context in which the command will be run</param>
        public void InvokeAndWait(IProtectedContext context)
        {
            // Invokes with default options and blocks until completion.
            context.InvokeAsync(this).Wait();
        }

        /// <summary>
        /// Method to invoke </summary>
        /// <param name="context">The context in which the command will be run</param>
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }
        /// <summary>
        /// Method to invoke </summary>
        /// <param name="progressMonitor">Progress monitor to show and track progress</param>
        /// <param name="context">The context in which the command will be run</param>
        public void InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        /// <summary>
        /// Method to invoke </summary>
        /// <param name="progressMonitor">Progress monitor to show and track progress</param>
        /// <param name="context">The context in which the command will be run</param>
        public CommandAsyncResult InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }
        #endregion
        #region Helper methods and fields
        /// <summary>
        /// Stays null until an argument is set or the list is assigned, so the getter below can
        /// return null.
        /// </summary>
        private List<string> _argumentsList_;

        /// <summary>
        /// Gets or sets the arguments which have explicitly specified. Internal use only. Handled in partial class.
        /// </summary>
        public IEnumerable<string> _SpecifiedArguments_
        {
            // Returns the live list, not a copy.
            get => _argumentsList_;
            // Stores a copy of the given sequence; a null value makes the List constructor throw
            // ArgumentNullException.
            set => _argumentsList_ = new List<string>(value);
        }
        
        /// <summary>
        /// Gets the documentation for a parameter. Internal use only.
        /// </summary>
        /// <param name="paramName">Is the parameter of the command.</param>
        /// <returns>Returns the documentation for the parameter</returns>
        public static string _GetDocumentation_(string paramName)
        {
            // The match is exact and case-sensitive; "container" gets no documentation.
            if (paramName == "Container")
            {
                return "The container the command will operate on";

            }

            // Any parameter name other than Container yields null.
            return null;
        }

        /// <summary>
        /// Creates the backing list on first use, so SetContainer never adds to null.
        /// </summary>
        private List<string> _arguments_ => _argumentsList_ ?? (_argumentsList_ = new List<string>());

        #endregion
    }
}
