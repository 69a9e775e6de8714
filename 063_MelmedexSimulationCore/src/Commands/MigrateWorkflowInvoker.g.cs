using System;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel;

namespace Melmedex.Simulation.Core.Commands
{
	/// <summary>
	/// Migrate dynamic system.
	/// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class MigrateWorkflowInvoker
	{
		/// <summary>
		/// The name of the command that will be invoked.
		/// </summary>
		public static string Name = "MigrateWorkflow";

		/// <summary>
		/// Migrate dynamic system.
		/// </summary>
        /// <param name="context">The command context on which the command will be invoked.</param>
        /// <param name="Container">A 'DataContainerReference' named 'Container' which is not specified in the Script Command Editor.</param>
        /// <returns>The result of the asynchronous operation. See also <see cref="IAsyncResult" />.</returns>
		public static CommandAsyncResult InvokeAsync( IProtectedContext context, DataContainerReference Container )
		{
			MigrateWorkflowInvoker invoker = new MigrateWorkflowInvoker();
			invoker.SetContainer( Container );
			return context.InvokeAsync( Name, invoker._args );
		}

		/// <summary>
		/// Migrate dynamic system.
		/// </summary>
        /// <param name="context">The command context on which the command will be invoked.</param>
        /// <param name="Container">A 'DataContainerReference' named 'Container' which is not specified in the Script Command Editor.</param>
		public static void InvokeAndWait( IProtectedContext context, DataContainerReference Container )
		{
			MigrateWorkflowInvoker invoker = new MigrateWorkflowInvoker();
			invoker.SetContainer( Container );
			context.InvokeAsync( Name, invoker._args ).Wait();
		}

		/// <summary>
		/// Create an invoker for command MigrateWorkflow.
		/// </summary>
		public static MigrateWorkflowInvoker Create()
		{
			MigrateWorkflowInvoker invoker = new MigrateWorkflowInvoker();
			return invoker;
		}

		/// <summary>
		/// Sets the 'Container' argument.
		/// </summary>
		/// <param name="Container">A 'DataContainerReference' named 'Container' which is not specified in the Script Command Editor.</param>
		/// <returns>The current invoker.</returns>
		public MigrateWorkflowInvoker SetContainer(DataContainerReference Container)
		{
			_args["Container"] = Container;
			return this;
		}

		/// <summary>
		/// Invokes the 'MigrateWorkflow' command with the arguments provided at class creation.
		/// </summary>
        /// <param name="context">The command context on which this command will be invoked.</param>
		public void InvokeAndWait(IProtectedContext context)
		{
			context.InvokeAsync( Name, _args ).Wait();
		}

		/// <summary>
		/// Invokes the 'MigrateWorkflow' command asynchronously with the arguments provided at class creation.
		/// </summary>
        /// <param name="context">The command context on which this command will be invoked.</param>
        /// <returns>The result of the asynchronous operation. See also <see cref="IAsyncResult" />.</returns>
		public CommandAsyncResult InvokeAsync(IProtectedContext context)
		{
			return context.InvokeAsync( Name, _args );
		}

		private ArgumentDictionary _args = new ArgumentDictionary();
	}
}
