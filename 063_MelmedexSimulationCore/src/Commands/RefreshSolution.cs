using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.ProjectSchematic;
using static Melmedex.Simulation.Core.Addin;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Melmedex.Simulation.Core.Commands
{
    /// <summary>
    /// Refreshes the solution.
    /// </summary>
    [Command(Name = "RefreshSolution", Namespace = "Mechanical", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Internal)]
    [DataContainerMethodForJournaling("Melmedex.Simulation.Core.Addin:SimulationSolution", "Refresh")]
    public class RefreshSolution : CommandHelper
    {
        /// <summary>
        /// This is the argument parameter.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// This is the argument parameter.
        /// </summary>
        [Parameter(IsOptional = true, Default = null)]
        public ReadOnlyCollection<DataContainerReference> RemainingContainers = null;

        /// <summary>
        /// Executes the command using the provided context.
        /// </summary>
        /// <param name="context">The context to use.</param>
        public override void ExecuteCommand(IFullContext context)
        {
            try
            {
                Addin.ThrowBusyExceptionIfMechanicalEditorBusy(context, Container);
                StateSignaling.SignalRefreshed(context, Container);
                if (Addin.CanShutdownBatchModeMechanicalEditor(context, Container, RemainingContainers))
                {
                    DataSourceHelper dataSourceHelper = new DataSourceHelper(context);
                    var modelContainer = dataSourceHelper.GetSourceContainer(Container, "Melmedex.Simulation.Core.Addin:SimulationModel", false);
                    ExternalProcessHandlers.SaveDSDBAndCloseSimulationEditor(context, modelContainer);
                }
            }
            catch (Exception)
            {
                if (Addin.IsMechanicalEditorInTerminableBatchMode(context, Container, MechanicalTerminableBatchModeOptions.Default))
                {
                    DataSourceHelper dataSourceHelper = new DataSourceHelper(context);
                    var modelContainer = dataSourceHelper.GetSourceContainer(Container, "Melmedex.Simulation.Core.Addin:SimulationModel", false);
                    ExternalProcessHandlers.SaveDSDBAndCloseSimulationEditor(context, modelContainer);
                }
                throw;
            }
        }

        /// <summary>
        /// Validates argument values for this command.
        /// </summary>
        /// <param name="context">The context to use.</param>
        /// <exception cref="InvalidOperationException">The exception that is thrown when any argument validation fails.</exception>
        public override void ValidateArguments(IFullContext context)
        {
            string container_containerType = context.Project.GetContainerType(this.Container);
            if (!container_containerType.Equals("Melmedex.Simulation.Core.Addin:SimulationSolution"))
            {
                throw new InvalidOperationException(Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
            }
        }

        /// <summary>
        /// Executes the Mechanical command.
        /// </summary>
        /// <param name="context">The context to use.</param>
		/// <param name="Container">Parameter.</param>
        public static void Call(IFullContext context, DataContainerReference Container)
        {
            RefreshSolution cmd = new RefreshSolution() { Container = Container };
            cmd.ExecuteCommand(context);
        }

        // ########## **** THE FOLLOWING CODE IS AUTO-GENERATED **** ########## //

        #region Infrastructure

        /// <summary>
        /// Gets or sets the names of arguments that are specified.
        /// </summary>

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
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

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        /// <summary>
        /// The storage list for argument names.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        /// <summary>
        /// The accessor of argument name list.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_
        {
            get
            {
                if (this._argumentsList_ == null)
                {
                    this._argumentsList_ = new List<string>();
                }

                return this._argumentsList_;
            }
        }

        #endregion

        #region Extensions

        /// <summary>
        /// Gets the optional documentation using the provided parameter name for this command.
        /// </summary>
        /// <param name="paramName">The parameter name to use.</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            return null;
        }

        #endregion

        #region Invocations

        #region

        /// <summary>
        /// Invokes this command asynchronously. Note that a wait may be required at the end of the command execution
        /// and this method does not wait.
        /// </summary>
        /// <returns>The Task instance that the async code is grafted on.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container, ReadOnlyCollection<DataContainerReference> RemainingContainers)
        {
            RefreshSolution command = new RefreshSolution();
            command.SetContainer(Container);
            command.SetRemainingContainers(RemainingContainers);
            return context.InvokeAsync(command);
        }

        /// <summary>
        /// Invokes this command and waits for the entire execution to finish before returning.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, ReadOnlyCollection<DataContainerReference> RemainingContainers)
        {
            RefreshSolution command = new RefreshSolution();
            command.SetContainer(Container);
            command.SetRemainingContainers(RemainingContainers);
            InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }
        #endregion

        #region

        /// <summary>
        /// Invokes this command asynchronously using a progress monitor. Note that a wait may be required at the end of the command execution
        /// and this method does not wait.
        /// </summary>
        /// <returns>The Task instance that the async code is grafted on.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container, ReadOnlyCollection<DataContainerReference> RemainingContainers)
        {
            RefreshSolution command = new RefreshSolution();
            command.SetContainer(Container);
            command.SetRemainingContainers(RemainingContainers);
            return context.InvokeAsync(progressMonitor, command);
        }

        /// <summary>
        /// Invokes this command and waits for the entire execution to finish before returning.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container, ReadOnlyCollection<DataContainerReference> RemainingContainers)
        {
            RefreshSolution command = new RefreshSolution();
            command.SetContainer(Container);
            command.SetRemainingContainers(RemainingContainers);
            InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            invokeConfiguration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }
        #endregion

        #region

        /// <summary>
        /// Invokes this command asynchronously with the provided <see cref="InvokeConfiguration"/>.
        /// Note that the provided <see cref="InvokeConfiguration"/> will be used as is
        /// without regard to its current <see cref="Melmedex.Core.Commands.InvokeConfiguration.WillBeWaitedFor"/> value.
        /// You will need to perform a wait on <see cref="CommandAsyncResult"/> later before or during blocking operations and uses,
        /// e.g. application exit, document save, etc.
        /// <para>
        /// **** NOTE WELL: The specified <see cref="InvokeConfiguration"/> will be updated to reflect full nesting context ****
        /// </para> 
        /// </summary>
        /// <returns>The Task instance that the async code is grafted on.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, ReadOnlyCollection<DataContainerReference> RemainingContainers)
        {
            RefreshSolution command = new RefreshSolution();
            command.SetContainer(Container);
            command.SetRemainingContainers(RemainingContainers);
            return context.InvokeAsync(invokeConfiguration, command);
        }

        /// <summary>
        /// Invokes this command synchronously with the provided <see cref="InvokeConfiguration"/>.
        /// The <see cref="InvokeConfiguration.WillBeWaitedFor"/> value will be set to true
        /// thus this method will wait for this command to execute before returning.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, ReadOnlyCollection<DataContainerReference> RemainingContainers)
        {
            RefreshSolution command = new RefreshSolution();
            command.SetContainer(Container);
            command.SetRemainingContainers(RemainingContainers);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }
        #endregion

        #region

        /// <summary>
        /// Invokes this command synchronously with the default <see cref="InvokingContext"/> and <see cref="InvokeConfiguration"/>.
        /// Note that a wait may be required at the end of the command execution
        /// and this method does not wait.
        /// </summary>
        /// <returns>The Task instance that the async code is grafted on.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataContainerReference Container, ReadOnlyCollection<DataContainerReference> RemainingContainers)
        {
            RefreshSolution command = new RefreshSolution();
            command.SetContainer(Container);
            command.SetRemainingContainers(RemainingContainers);
            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        /// <summary>
        /// Invokes this command and waits for the execution to finish before returning.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataContainerReference Container, ReadOnlyCollection<DataContainerReference> RemainingContainers)
        {
            RefreshSolution command = new RefreshSolution();
            command.SetContainer(Container);
            command.SetRemainingContainers(RemainingContainers);
            InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }
        #endregion

        #region

        /// <summary>
        /// Invokes this command synchronously with the default <see cref="InvokingContext"/> and <see cref="InvokeConfiguration"/> with setting.
        /// Note that a wait may be required at the end of the command execution
        /// and this method does not wait.
        /// <para>
        /// **** NOTE WELL: The specified <see cref="InvokeConfiguration"/> will be updated to reflect full nesting context ****
        /// </para> 
        /// </summary>
        /// <returns>The Task instance that the async code is grafted on.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container, ReadOnlyCollection<DataContainerReference> RemainingContainers)
        {
            RefreshSolution command = new RefreshSolution();
            command.SetContainer(Container);
            command.SetRemainingContainers(RemainingContainers);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        /// <summary>
        /// Invokes this command and waits for the execution to finish before returning.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container, ReadOnlyCollection<DataContainerReference> RemainingContainers)
        {
            RefreshSolution command = new RefreshSolution();
            command.SetContainer(Container);
            command.SetRemainingContainers(RemainingContainers);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }
        #endregion

        #region

        /// <summary>
        /// Invokes this command instance and waits for the execution to finish before returning.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }

        /// <summary>
        /// Invokes this command instance asynchronously. Note that a wait may be required at the end of the command execution
        /// and this method does not wait.
        /// </summary>
        /// <returns>The Task instance that the async code is grafted on.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }

        /// <summary>
        /// Invokes this command instance using a progress monitor and waits for the execution to finish before returning.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        /// <summary>
        /// Invokes this command instance asynchronously using a progress monitor. Note that a wait may be required at the end of the command execution
        /// and this method does not wait.
        /// </summary>
        /// <returns>The Task instance that the async code is grafted on.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }
        #endregion

        #endregion

        #region Creations

        /// <summary>
        /// Creates an instance of this command with setting.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static RefreshSolution Create()
        {
            return new RefreshSolution();
        }

        /// <summary>
        /// Creates an instance of this command with setting.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static RefreshSolution Create(DataContainerReference Container)
        {
            RefreshSolution command = new RefreshSolution();
            command.SetContainer(Container);
            return command;
        }

        /// <summary>
        /// Creates an instance of this command with setting.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static RefreshSolution Create(DataContainerReference Container, ReadOnlyCollection<DataContainerReference> RemainingContainers)
        {
            RefreshSolution command = new RefreshSolution();
            command.SetContainer(Container);
            command.SetRemainingContainers(RemainingContainers);
            return command;
        }

        #endregion

        #region Setter Methods

        /// <summary>
        /// Sets the value for argument 'Container' and this value will be used when running this command.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public RefreshSolution SetContainer(DataContainerReference new_Container)
        {
            this.Container = new_Container;
            this._arguments_.Add("Container");
            return this;
        }

        /// <summary>
        /// Sets the value for argument 'RemainingContainers' and this value will be used when running this command.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public RefreshSolution SetRemainingContainers(ReadOnlyCollection<DataContainerReference> new_RemainingContainers)
        {
            this.RemainingContainers = new_RemainingContainers;
            this._arguments_.Add("RemainingContainers");
            return this;
        }

        #endregion
    }
}
