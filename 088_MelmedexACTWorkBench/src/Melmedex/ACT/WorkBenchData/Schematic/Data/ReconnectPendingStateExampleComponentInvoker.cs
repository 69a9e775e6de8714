using System;
using System.CodeDom.Compiler;
using Melmedex.Core.Commands;

namespace Melmedex.ACT.WorkBenchData.Schematic.Data
{
	/// <summary>
	/// ACT generated command for ReconnectPendingStateExampleComponent.
	/// </summary>
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class ReconnectPendingStateExampleComponentInvoker
	{
		/// <summary>
		/// Calls the command on the specified context asynchronously.
		/// </summary>
		/// <param name="context">The context in which to execute the command.</param>
		/// <param name="Entity">``Entity``.</param>
		/// <returns>A CommandAsyncResult, which will provide the command result upon asynchronous completion.</returns>
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.DataReference Entity)
		{
			var invoker = new ReconnectPendingStateExampleComponentInvoker();
			invoker.SetEntity(Entity);
			return context.InvokeAsync(ReconnectPendingStateExampleComponentInvoker.Name, invoker._args);
		}
		
		/// <summary>
		/// Calls the command on the specified context and wait for it to finish.
		/// </summary>
		/// <param name="context">The context in which to execute the command.</param>
		/// <param name="Entity">``Entity``.</param>
		public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.DataReference Entity)
		{
			var invoker = new ReconnectPendingStateExampleComponentInvoker();
			invoker.SetEntity(Entity);
			var result = context.InvokeAsync(ReconnectPendingStateExampleComponentInvoker.Name, invoker._args);
			result.Wait();
		}

        /// <summary>
        /// Create a new invoker for this command.
        /// </summary>
        /// <returns>An invoker for setting arguments and invoking.</returns>
        public static ReconnectPendingStateExampleComponentInvoker Create()
        {
            return new ReconnectPendingStateExampleComponentInvoker();
        }
		
		/// <summary>
		/// Sets ``Entity``.
		/// </summary>
		public ReconnectPendingStateExampleComponentInvoker SetEntity(Melmedex.Core.DataModel.DataReference Entity)
		{
			_args["Entity"] = Entity;
			return this;
		}
		
		
		/// <summary>
		/// Invokes the command on the specified context and waits for it to finish.
		/// </summary>
		/// <param name="context">The context in which to execute the command.</param>
		public void InvokeAndWait(IProtectedContext context)
		{
			var result = context.InvokeAsync(ReconnectPendingStateExampleComponentInvoker.Name, _args);
			result.Wait();
		}
		
		/// <summary>
		/// Invokes the command on the specified context asynchronously.
		/// </summary>
		/// <param name="context">The context in which to execute the command.</param>
		/// <returns>A CommandAsyncResult, which will provide the command result upon asynchronous completion.
		/// Use the results Output<> object to access the query output when it completes.</returns>
		public CommandAsyncResult InvokeAsync(IProtectedContext context)
		{
			return context.InvokeAsync(ReconnectPendingStateExampleComponentInvoker.Name, _args);
		}

        private ArgumentDictionary _args = new ArgumentDictionary();
		public static String Name = "ReconnectPendingStateExampleComponent";
	}
}
