using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core;
using Melmedex.Core.Locale;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Core.DataModel;
using Melmedex.Simulation.Core.DataModel;

namespace Melmedex.Simulation.Core.Commands
{
    /// <description>
    /// This commmand can be used to interrupt a request for Mechanical calculation progress - i.e.,
    /// it interrupts the Mechanical "InterruptProcessing" API via the API.  Without interlnig
    /// Mechanical.Solve command, we need this to halt Mechanical progress, cause the Mechanical.Solve
    /// command will still be blocked and won't be able to respond to a cancellation request
    /// </description>
    [Command ( "InterruptProcessing", Namespace="Mechanical",
			Exposure= (Melmedex.Core.DataSpecs.ExposureLevel)3)]
    public class InterruptProcessing :  CommandHelper
    {
       /// <description>
       /// The current Simulation Container
       /// </description>
       [Parameter]
       public DataContainerReference Container;


       [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "18.2.3.std.73731e7")]
       public System.Boolean _IsArgListProcessed_;

       [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "18.2.3.std.73731e7")]
       private System.Collections.Generic.List< System.String > _argumentsList_;

		public override void ExecuteCommand(IFullContext context)
		{
            DataSourceHelper helper = new DataSourceHelper(context);
            // The mechanical model entity is looked up inside the given Container. Its own
            // container is then used in the next step.
            DataReference mechRef = helper.GetEntity(Container, "MechanicalModel");
            // The connection entity is found in the mechanical model's container, not in the
            // Container parameter. Both entities must share that container for the lookup to
            // succeed.
            DataReference connRef = helper.GetEntity(mechRef.Container,
                "SimulationConnection");
            // This resolves the live connection object for the connection entity. The interrupt is
            // sent through this object to the running solver application.
            SimulationConnection conn = Addin.GetSimulationConnectionObject(context, connRef);

            // The interrupt is only sent while the solver connection reports that it is running.
            // Otherwise the command does nothing and raises no error, so calling it twice, or
            // after a solve has ended, is harmless.
            if (conn.IsRunning())
            {
                // The call goes straight to the solver application's own interrupt API. It does
                // not go through a cancellation request to the blocked solve command.
                conn.MechanicalApplicationApi.InterruptProcessing();
            }
		}

		/// <summary>
		/// No arguments are checked. A container without a mechanical model or a connection entity
		/// is only detected when ExecuteCommand runs.
		/// </summary>
		public override void ValidateArguments(IFullContext context)
		{
		}
    
        /// <summary>
        /// Asynchronously runs InterruptProcessing
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "18.2.3.std.73731e7")]
        public static global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.IProtectedContext context, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            // The overloads below mirror those of the import command. Each creates a fresh
            // instance, records Container as a specified argument, and queues the command on a
            // context.
            global::Melmedex.Simulation.Core.Commands.InterruptProcessing _command_ = new global::Melmedex.Simulation.Core.Commands.InterruptProcessing();
            _command_.SetContainer(Container);
            return context.InvokeAsync(_command_);
        }

        /// <summary>
        /// Asynchronously runs InterruptProcessing and waits for it to finish
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "18.2.3.std.73731e7")]
        public static void InvokeAndWait(global::Melmedex.Core.Commands.IProtectedContext context, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            global::Melmedex.Simulation.Core.Commands.InterruptProcessing _command_ = new global::Melmedex.Simulation.Core.Commands.InterruptProcessing();
            _command_.SetContainer(Container);
            global::Melmedex.Core.Commands.InvokeConfiguration _invokeConfiguration_ = new global::Melmedex.Core.Commands.InvokeConfiguration();
            // The flag is set before queuing so the framework knows this caller will block on the
            // result.
            _invokeConfiguration_.WillBeWaitedFor = true;
            // Wait returns once the interrupt has been sent, or once the command has found nothing
            // running. It does not wait for the solver to actually stop.
            context.InvokeAsync(_invokeConfiguration_, _command_).Wait();
        }

        /// <summary>
        /// Asynchronously runs InterruptProcessing
        /// </summary>
        /// <param name="progressMonitor">A progress monitor to report progress and status messages during execution</param>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "18.2.3.std.73731e7")]
        public static global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.IProtectedContext context, global::Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            global::Melmedex.Simulation.Core.Commands.InterruptProcessing _command_ = new global::Melmedex.Simulation.Core.Commands.InterruptProcessing();
            _command_.SetContainer(Container);
            return context.InvokeAsync(progressMonitor, _command_);
        }

        /// <summary>
        /// Asynchronously runs InterruptProcessing and waits for it to finish
        /// </summary>
        /// <param name="progressMonitor">A progress monitor to report progress and status messages during execution</param>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "18.2.3.std.73731e7")]
        public static void InvokeAndWait(global::Melmedex.Core.Commands.IProtectedContext context, global::Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            global::Melmedex.Simulation.Core.Commands.InterruptProcessing _command_ = new global::Melmedex.Simulation.Core.Commands.InterruptProcessing();
            _command_.SetContainer(Container);
            global::Melmedex.Core.Commands.InvokeConfiguration _invokeConfiguration_ = new global::Melmedex.Core.Commands.InvokeConfiguration();
            _invokeConfiguration_.WillBeWaitedFor = true;
            // The progress monitor is attached to the same configuration that carries the wait
            // flag, so both apply to this single invocation.
            _invokeConfiguration_.ProgressMonitor = progressMonitor;
            context.InvokeAsync(_invokeConfiguration_, _command_).Wait();
        }

        /// <summary>
        /// Asynchronously runs InterruptProcessing
        /// </summary>
        /// <param name="invokeConfiguration">Encapsulates command invocation options</param>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "18.2.3.std.73731e7")]
        public static global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.IProtectedContext context, global::Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            global::Melmedex.Simulation.Core.Commands.InterruptProcessing _command_ = new global::Melmedex.Simulation.Core.Commands.InterruptProcessing();
            _command_.SetContainer(Container);
            return context.InvokeAsync(invokeConfiguration, _command_);
        }

        /// <summary>
        /// Asynchronously runs InterruptProcessing and waits for it to finish
        /// </summary>
        /// <param name="invokeConfiguration">Encapsulates command invocation options</param>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "18.2.3.std.73731e7")]
        public static void InvokeAndWait(global::Melmedex.Core.Commands.IProtectedContext context, global::Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            global::Melmedex.Simulation.Core.Commands.InterruptProcessing _command_ = new global::Melmedex.Simulation.Core.Commands.InterruptProcessing();
            _command_.SetContainer(Container);
            // The configuration is cloned so that setting the wait flag does not change the object
            // the caller passed in.
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, _command_).Wait();
        }

        /// <summary>
        /// Asynchronously run InterruptProcessing in the current command context.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "18.2.3.std.73731e7")]
        public static global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            global::Melmedex.Simulation.Core.Commands.InterruptProcessing _command_ = new global::Melmedex.Simulation.Core.Commands.InterruptProcessing();
            _command_.SetContainer(Container);
            // These overloads use the ambient command context. They can only be called where a
            // current context exists.
            return global::Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(_command_);
        }

        /// <summary>
        /// Asynchronously run InterruptProcessing in the current command context and wait for it to finish.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "18.2.3.std.73731e7")]
        public static void InvokeAndWait(global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            global::Melmedex.Simulation.Core.Commands.InterruptProcessing _command_ = new global::Melmedex.Simulation.Core.Commands.InterruptProcessing();
            _command_.SetContainer(Container);
            global::Melmedex.Core.Commands.InvokeConfiguration _invokeConfiguration_ = new global::Melmedex.Core.Commands.InvokeConfiguration();
            _invokeConfiguration_.WillBeWaitedFor = true;
            global::Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(_invokeConfiguration_, _command_).Wait();
        }

        /// <summary>
        /// Asynchronously run InterruptProcessing in the current command context.
        /// </summary>
        /// <param name="invokeConfiguration">Encapsulates command invocation options</param>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "18.2.3.std.73731e7")]
        public static global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            global::Melmedex.Simulation.Core.Commands.InterruptProcessing _command_ = new global::Melmedex.Simulation.Core.Commands.InterruptProcessing();
            _command_.SetContainer(Container);
            return global::Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, _command_);
        }

        /// <summary>
        /// Asynchronously run InterruptProcessing in the current command context and wait for it to finish.
        /// </summary>
        /// <param name="invokeConfiguration">Encapsulates command invocation options</param>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "18.2.3.std.73731e7")]
        public static void InvokeAndWait(global::Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            global::Melmedex.Simulation.Core.Commands.InterruptProcessing _command_ = new global::Melmedex.Simulation.Core.Commands.InterruptProcessing();
            _command_.SetContainer(Container);
            // As above, the caller's configuration is copied before it is changed.
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            global::Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, _command_).Wait();
        }

        /// <summary>
        /// Create new instance of InterruptProcessing
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "18.2.3.std.73731e7")]
        public static global::Melmedex.Simulation.Core.Commands.InterruptProcessing Create()
        {
            // Container stays null until SetContainer is called. Running the command in that state
            // fails inside ExecuteCommand, because ValidateArguments checks nothing.
            return new global::Melmedex.Simulation.Core.Commands.InterruptProcessing();
        }

        /// <summary>
        /// Create new instance of InterruptProcessing
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "18.2.3.std.73731e7")]
        public static global::Melmedex.Simulation.Core.Commands.InterruptProcessing Create(global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            global::Melmedex.Simulation.Core.Commands.InterruptProcessing _command_ = new global::Melmedex.Simulation.Core.Commands.InterruptProcessing();
            _command_.SetContainer(Container);
            return _command_;
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "18.2.3.std.73731e7")]
        public global::Melmedex.Simulation.Core.Commands.InterruptProcessing SetContainer(global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference new_Container)
        {
            this.Container = new_Container;
            // The setter records the parameter name for _SpecifiedArguments_ and returns this, so
            // calls can be chained. A repeated call records the name twice.
            _arguments_.Add("Container");
            return this;
        }

        /// <summary>
        /// Asynchronously run InterruptProcessing in the current command context and wait for it to finish.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "18.2.3.std.73731e7")]
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            // This runs the instance with its current Container value. No new command is created
            // here.
            context.InvokeAsync(this).Wait();
        }

        /// <summary>
        /// Asynchronously run InterruptProcessing in the current command context.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "18.2.3.std.73731e7")]
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }

        /// <summary>
        /// Asynchronously run InterruptProcessing in the current command context and wait for it to finish.
        /// </summary>
        /// <param name="progressMonitor">A progress monitor to report progress and status messages during execution</param>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "18.2.3.std.73731e7")]
        public void InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        /// <summary>
        /// Asynchronously run InterruptProcessing in the current command context.
        /// </summary>
        /// <param name="progressMonitor">A progress monitor to report progress and status messages during execution</param>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "18.2.3.std.73731e7")]
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "18.2.3.std.73731e7")]
        public System.Collections.Generic.IEnumerable<System.String> _SpecifiedArguments_
        {
            get
            {
                // The getter returns null if no argument has been recorded yet.
                return _argumentsList_;
            }
            set
            {
                // The value is copied into a new list, so the command keeps its own copy. A null
                // value throws ArgumentNullException.
                _argumentsList_ = new global::System.Collections.Generic.List<System.String>(value);
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "18.2.3.std.73731e7")]
        public static System.String _GetDocumentation_(System.String paramName)
        {
            switch(paramName)
            {
                // Container is the only named parameter, and its documentation is an empty string
                // rather than null. Any other name returns null.
                case "Container":
                    return @"";
                default: return null;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "18.2.3.std.73731e7")]
        private System.Collections.Generic.List< System.String > _arguments_
        {
            get
            {
                // The list is created on first access, so the setter never adds to a null list.
                if (_argumentsList_ == null)
                {
                    _argumentsList_ = new global::System.Collections.Generic.List<System.String>();
                }
                return _argumentsList_;
            }
        }
    }

}
