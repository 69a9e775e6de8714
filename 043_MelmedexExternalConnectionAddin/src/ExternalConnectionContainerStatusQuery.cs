namespace Melmedex.ExternalConnectionAddin
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.ProjectSchematic.Queries;
    using Melmedex.Utilities;
    using System.Collections.Generic;
    using System.Xml.Schema;


    /// <summary>
    /// Component State query.
    /// </summary>
    [Query("ExternalConnectionContainerStatus", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Internal)]
    public class ExternalConnectionContainerStatusQuery : IQuery
    {

        /// <summary>
        /// The container whose status is being reported.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// Overall system state.
        /// </summary>
        [Melmedex.Core.Commands.Parameter(IsReturnValue = true, IsOptional = true)]
        public Output<ComponentState> State;
      
        /// <summary>
        /// Executes this command..
        /// </summary>
        /// <remarks>Do not call this method directly. Instead, use the context object's
        /// InvokeAsync or InvokeAndWait extension method.</remarks>
        /// <param name="context">The execution context of this method.</param>
        /// <exception cref="System.ArgumentException">If a required argument is not specified.</exception>
        /// <exception cref="System.Exception">If another error occurs when running the command.</exception>
        public void Execute(IQueryContext context)
        {
            bool invalidSetup = true;
            string[] solutionStatus;
            using (context.ContainerReadLock(Container))
            {
                DataReference dataReference = context.Project.GetDataReferencesByType(Container, Constants.ExternalConnectionRefType).First();
                string pathStr = context.Project.GetProperty(dataReference, "ConfigFile") as string;
                solutionStatus = context.Project.GetProperty(dataReference, "SolutionStatus") as string[];
                if (!string.IsNullOrEmpty(pathStr)) invalidSetup = false;
            }
            string subStateName = (solutionStatus != null) ? solutionStatus[0] : "Not Started";
            if (invalidSetup)
                State.Set(new ComponentState(Melmedex.ProjectSchematic.State.Stale, "Edit Required"));
            else if (subStateName == "Interrupted")
                State.Set(new ComponentState(Melmedex.ProjectSchematic.State.StaleDueToUpdate, "Solution Interrupted"));
            else if (subStateName == "Not Started")
                State.Set(new ComponentState(Melmedex.ProjectSchematic.State.Stale, "Update Required"));
            else
                State.Set(new ComponentState(Melmedex.ProjectSchematic.State.UpToDate, "Result up to date"));
        }



        #region CommandBoilerplateCode
        /// <summary>
        /// Invokes the ExternalConnectionContainerStatus query on the provided execution context.
        /// Do not await the return value to invoke the query asynchronously.
        /// </summary>
        /// <param name="context">The execution context on which to execute this query.</param>
        /// <param name="Container">The container whose status is being reported.</param>
        /// <returns>Return value for this command.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<ComponentState> InvokeAsync(IQueryContext context, DataContainerReference Container)
        {
            var command = new Melmedex.ExternalConnectionAddin.ExternalConnectionContainerStatusQuery();
            command.SetContainer(Container);
            var State = new Melmedex.Core.Commands.Output<Melmedex.ProjectSchematic.Queries.ComponentState>();
            command.SetState(State);

            context.InvokeAsync(command);
            return State;
        }
        
        /// <summary>
        /// Invokes the ExternalConnectionContainerStatus query on the provided execution context
        /// and waits for it to complete.
        /// </summary>
        /// <param name="context">The execution context on which to execute this query.</param>
        /// <param name="Container">The container whose status is being reported.</param>
        /// <returns>Return value for this command.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.ProjectSchematic.Queries.ComponentState InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            var command = new Melmedex.ExternalConnectionAddin.ExternalConnectionContainerStatusQuery();
            command.SetContainer(Container);
            var State = new Melmedex.Core.Commands.Output<Melmedex.ProjectSchematic.Queries.ComponentState>();
            command.SetState(State);

            var invokeConfiguration = new Core.Commands.InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
            return (Melmedex.ProjectSchematic.Queries.ComponentState)State.Get();
        }
        
        /// <summary>
        /// Invokes the ExternalConnectionContainerStatus query on the provided execution context.
        /// Do not await the return value to invoke the query asynchronously.
        /// </summary>
        /// <param name="context">The execution context on which to execute this query.</param>
        /// <param name="progressMonitor">The progress monitor on which to report the progress of this command.</param>
        /// <param name="Container">The container whose status is being reported.</param>
        /// <returns>Return value for this command.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<ComponentState> InvokeAsync(IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            var command = new Melmedex.ExternalConnectionAddin.ExternalConnectionContainerStatusQuery();
            command.SetContainer(Container);
            var State = new Melmedex.Core.Commands.Output<Melmedex.ProjectSchematic.Queries.ComponentState>();
            command.SetState(State);

            context.InvokeAsync(progressMonitor, command);
            return State;
        }
        
        /// <summary>
        /// Invokes the ExternalConnectionContainerStatus query on the provided execution context
        /// and waits for it to complete.
        /// </summary>
        /// <param name="context">The execution context on which to execute this query.</param>
        /// <param name="progressMonitor">The progress monitor on which to report the progress of this command.</param>
        /// <param name="Container">The container whose status is being reported.</param>
        /// <returns>Return value for this command.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.ProjectSchematic.Queries.ComponentState InvokeAndWait(IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            var command = new Melmedex.ExternalConnectionAddin.ExternalConnectionContainerStatusQuery();
            command.SetContainer(Container);
            var State = new Melmedex.Core.Commands.Output<Melmedex.ProjectSchematic.Queries.ComponentState>();
            command.SetState(State);

            var invokeConfiguration = new Core.Commands.InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            invokeConfiguration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(invokeConfiguration, command).Wait();
            return (Melmedex.ProjectSchematic.Queries.ComponentState)State.Get();
        }
        
        /// <summary>
        /// Invokes the ExternalConnectionContainerStatus query on the provided execution context.
        /// Do not await the return value to invoke the query asynchronously.
        /// </summary>
        /// <param name="context">The execution context on which to execute this query.</param>
        /// <param name="invokeConfiguration">The invocation configuration (how this command will be invoked).</param>
        /// <param name="Container">The container whose status is being reported.</param>
        /// <returns>Return value for this command.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<ComponentState> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var command = new Melmedex.ExternalConnectionAddin.ExternalConnectionContainerStatusQuery();
            command.SetContainer(Container);
            var State = new Melmedex.Core.Commands.Output<Melmedex.ProjectSchematic.Queries.ComponentState>();
            command.SetState(State);

            context.InvokeAsync(invokeConfiguration, command);
            return State;
        }
        
        /// <summary>
        /// Invokes the ExternalConnectionContainerStatus query on the provided execution context
        /// and waits for it to complete.
        /// </summary>
        /// <param name="context">The execution context on which to execute this query.</param>
        /// <param name="invokeConfiguration">The invocation configuration (how this command will be invoked).</param>
        /// <param name="Container">The container whose status is being reported.</param>
        /// <returns>Return value for this command.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.ProjectSchematic.Queries.ComponentState InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var command = new Melmedex.ExternalConnectionAddin.ExternalConnectionContainerStatusQuery();
            command.SetContainer(Container);
            var State = new Melmedex.Core.Commands.Output<Melmedex.ProjectSchematic.Queries.ComponentState>();
            command.SetState(State);

            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
            return (Melmedex.ProjectSchematic.Queries.ComponentState)State.Get();
        }
        
        /// <summary>
        /// Invokes the ExternalConnectionContainerStatus query in the context of the last invoked command.
        /// Do not await the return value unless the command completely completes asynchronously.
        /// Typically used from within <see cref="InvokeAndWait(DataContainerReference)"/>.
        /// </summary>
        /// <param name="Container">The container whose status is being reported.</param>
        /// <returns>Return value for this command.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<ComponentState> InvokeAsync(DataContainerReference Container)
        {
            var command = new Melmedex.ExternalConnectionAddin.ExternalConnectionContainerStatusQuery();
            command.SetContainer(Container);
            var State = new Melmedex.Core.Commands.Output<Melmedex.ProjectSchematic.Queries.ComponentState>();
            command.SetState(State);

            CurrentContext.AsQueryContext.InvokeAsync(command);
            return State;
        }
        
        /// <summary>
        /// Invokes the ExternalConnectionContainerStatus query in the context of the last invoked command
        /// and waits for it to complete.
        /// Typically used from within <see cref="InvokeAndWait(DataContainerReference)"/>.
        /// </summary>
        /// <param name="Container">The container whose status is being reported.</param>
        /// <returns>Return value for this command.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.ProjectSchematic.Queries.ComponentState InvokeAndWait(DataContainerReference Container)
        {
            var command = new Melmedex.ExternalConnectionAddin.ExternalConnectionContainerStatusQuery();
            command.SetContainer(Container);
            var State = new Melmedex.Core.Commands.Output<Melmedex.ProjectSchematic.Queries.ComponentState>();
            command.SetState(State);

            var invokeConfiguration = new Core.Commands.InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, command).Wait();
            return (Melmedex.ProjectSchematic.Queries.ComponentState)State.Get();
        }
        
        /// <summary>
        /// Invokes the ExternalConnectionContainerStatus query in the context of the last invoked command.
        /// Do not await the return value unless the command completely completes asynchronously.
        /// Typically used from within <see cref="InvokeAndWait(InvokeConfiguration, DataContainerReference)"/>
        /// so that the (potentially modified) configuration instance is effective.
        /// </summary>
        /// <param name="invokeConfiguration">The configuration to use when invoking this command (changes how this command will be invoked).</param>
        /// <param name="Container">The container whose status is being reported.</param>
        /// <returns>Return value for this command.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<ComponentState> InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var command = new Melmedex.ExternalConnectionAddin.ExternalConnectionContainerStatusQuery();
            command.SetContainer(Container);
            var State = new Melmedex.Core.Commands.Output<Melmedex.ProjectSchematic.Queries.ComponentState>();
            command.SetState(State);

            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, command);
            return State;
        }
        
        /// <summary>
        /// Invokes the ExternalConnectionContainerStatus query in the context of the last invoked command
        /// and waits for it to complete.
        /// Typically used from within <see cref="InvokeAndWait(InvokeConfiguration, DataContainerReference)"/>
        /// so that the (potentially modified) configuration instance is effective.
        /// </summary>
        /// <param name="invokeConfiguration">The configuration to use when invoking this command (changes how this command will be invoked).</param>
        /// <param name="Container">The container whose status is being reported.</param>
        /// <returns>Return value for this command.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.ProjectSchematic.Queries.ComponentState InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var command = new Melmedex.ExternalConnectionAddin.ExternalConnectionContainerStatusQuery();
            command.SetContainer(Container);
            var State = new Melmedex.Core.Commands.Output<Melmedex.ProjectSchematic.Queries.ComponentState>();
            command.SetState(State);

            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, command).Wait();
            return (Melmedex.ProjectSchematic.Queries.ComponentState)State.Get();
        }
        
        /// <summary>
        /// Creates an invokable command without any arguments set.
        /// </summary>
        /// <returns></returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.ExternalConnectionAddin.ExternalConnectionContainerStatusQuery Create()
        {
            return new Melmedex.ExternalConnectionAddin.ExternalConnectionContainerStatusQuery();
        }
        
        /// <summary>
        /// Creates an invokable command with the specified arguments.
        /// Not all arguments may be required; required arguments have corresponding arguments in this method.
        /// </summary>
        /// <param name="Container">The container whose status is being reported.</param>
        /// <returns></returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.ExternalConnectionAddin.ExternalConnectionContainerStatusQuery Create(DataContainerReference Container)
        {
            var command = new Melmedex.ExternalConnectionAddin.ExternalConnectionContainerStatusQuery();
            command.SetContainer(Container);
            return command;
        }
        
        /// <summary>
        /// Sets the value of <see cref="Container"/> parameter.
        /// </summary>
        /// <param name="new_Container">The container whose status is being reported.</param>
        /// <returns>This instance set as invokeable object</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.ExternalConnectionAddin.ExternalConnectionContainerStatusQuery SetContainer(DataContainerReference new_Container)
        {
            this.Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }
        
        /// <summary>
        /// Sets the value of <see cref="State"/> output parameter.
        /// </summary>
        /// <param name="new_State">Overall system state.</param>
        /// <returns>This query instance set for invoking</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.ExternalConnectionAddin.ExternalConnectionContainerStatusQuery SetState(Melmedex.Core.Commands.Output<Melmedex.ProjectSchematic.Queries.ComponentState> new_State)
        {
            this.State = new_State;
            _arguments_.Add("State");
            return this;
        }
        
        /// <summary>
        /// Executes this command and waits for it to complete inside a given context.
        /// </summary>
		/// <param name="context">The context in which to execute this command</param>
        /// <returns>Return value for this command.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.ProjectSchematic.Queries.ComponentState InvokeAndWait(Core.Commands.IQueryContext context)
        {
            if (this.State == null) SetState(new Core.Commands.Output<Melmedex.ProjectSchematic.Queries.ComponentState>());
            context.InvokeAsync(this).Wait();
            return this.State.Get();
        }
        
        /// <summary>
        /// Executes this command asynchronously inside a given context.
        /// Do not await the return value; use the <see cref="CommandAsyncResult.Wait"/> method instead.
        /// </summary>
		/// <param name="context">The context in which to execute this command</param>
        /// <returns>Return value for this command.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Core.Commands.Output<Melmedex.ProjectSchematic.Queries.ComponentState> InvokeAsync(Core.Commands.IQueryContext context)
        {
            if (this.State == null) SetState(new Core.Commands.Output<Melmedex.ProjectSchematic.Queries.ComponentState>());
            context.InvokeAsync(this);
            return this.State;
        }
        
        /// <summary>
        /// Executes this command and waits for it to complete inside a given context.
        /// </summary>
        /// <param name="progressMonitor">The progress monitor on which to report the progress of this command.</param>
		/// <param name="context">The context in which to execute this command</param>
        /// <returns>Return value for this command.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.ProjectSchematic.Queries.ComponentState InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Core.Commands.IQueryContext context)
        {
            if (this.State == null) SetState(new Core.Commands.Output<Melmedex.ProjectSchematic.Queries.ComponentState>());
            context.InvokeAsync(progressMonitor, this).Wait();
            return this.State.Get();
        }
        
        /// <summary>
        /// Executes this command asynchronously inside a given context.
        /// Do not await the return value; use the <see cref="CommandAsyncResult.Wait"/> method instead.
        /// </summary>
        /// <param name="progressMonitor">The progress monitor on which to report the progress of this command.</param>
		/// <param name="context">The context in which to execute this command</param>
        /// <returns>Return value for this command.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Core.Commands.Output<Melmedex.ProjectSchematic.Queries.ComponentState> InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Core.Commands.IQueryContext context)
        {
            if (this.State == null) SetState(new Core.Commands.Output<Melmedex.ProjectSchematic.Queries.ComponentState>());
            context.InvokeAsync(progressMonitor, this);
            return this.State;
        }
        
        /// <summary>
        /// Arguments that were explictly specified in the script. Should include "Container" for this command to succeed.
        /// </summary>
        /// <remarks>This property should be set by a scripting interpreter that is capable of dynamically processing a script.</remarks>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            get { return this._argumentsList_; }
            set { this._argumentsList_ = new List<string>(value); }
        }
        
        /// <summary>
        /// Gets the documentation text for a specific parameter
        /// </summary>
        /// <param name="paramName">The name of the parameter to get documentation for</param>
        /// <returns>The documentation string</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            switch (paramName)
            {
                case "Container": return null;
                case "State": return null;
                default: return null;
            }
        }
        
        /// <summary>
        /// Backing list holding parameter names of the specified arguments discovered at script processing time.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;
        
        /// <summary>
        /// Backing list holding parameter names of the specified arguments discovered at script processing time.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_ 
        { 
            get 
            {
                if (_argumentsList_ == null) _argumentsList_ = new List<string>();
                return _argumentsList_;
            } 
        }
        
        /// <summary>
        /// Internal field indicating whether the ArgList processing has been completed
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;
        #endregion

    }
}
