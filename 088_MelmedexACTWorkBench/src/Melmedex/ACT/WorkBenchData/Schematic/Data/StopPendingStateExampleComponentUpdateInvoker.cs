using System;
using System.CodeDom.Compiler;
using Melmedex.Core.Commands;

namespace Melmedex.ACT.WorkBenchData.Schematic.Data
{
	/// <summary>
	/// ACT generated command for StopPendingStateExampleComponentUpdate.
	/// </summary>
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class StopPendingStateExampleComponentUpdateInvoker
	{
		/// <summary>
		/// Calls the command on the specified context asynchronously.
		/// </summary>
		/// <param name="context">The context in which to execute the command.</param>
		/// <param name="Task">``Task``.</param>
		/// <param name="AddinTaskInfoKey">``AddinTaskInfoKey``.</param>
		/// <param name="InterruptType">``InterruptType``.</param>
		/// <returns>A CommandAsyncResult, which will provide the command result upon asynchronous completion.</returns>
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.DataReference Task, String AddinTaskInfoKey, object InterruptType)
		{
			var invoker = new StopPendingStateExampleComponentUpdateInvoker();
			invoker.SetTask(Task);
			invoker.SetAddinTaskInfoKey(AddinTaskInfoKey);
			invoker.SetInterruptType(InterruptType);
			return context.InvokeAsync(StopPendingStateExampleComponentUpdateInvoker.Name, invoker._args);
		}
		
		/// <summary>
		/// Calls the command on the specified context and wait for it to finish.
		/// </summary>
		/// <param name="context">The context in which to execute the command.</param>
		/// <param name="Task">``Task``.</param>
		/// <param name="AddinTaskInfoKey">``AddinTaskInfoKey``.</param>
		/// <param name="InterruptType">``InterruptType``.</param>
		public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.DataReference Task, String AddinTaskInfoKey, object InterruptType)
		{
			var invoker = new StopPendingStateExampleComponentUpdateInvoker();
			invoker.SetTask(Task);
			invoker.SetAddinTaskInfoKey(AddinTaskInfoKey);
			invoker.SetInterruptType(InterruptType);
			var result = context.InvokeAsync(StopPendingStateExampleComponentUpdateInvoker.Name, invoker._args);
			result.Wait();
		}

        /// <summary>
        /// Create a new invoker for this command.
        /// </summary>
        /// <returns>An invoker for setting arguments and invoking.</returns>
        public static StopPendingStateExampleComponentUpdateInvoker Create()
        {
            return new StopPendingStateExampleComponentUpdateInvoker();
        }
		
		/// <summary>
		/// Sets ``Task``.
		/// </summary>
		public StopPendingStateExampleComponentUpdateInvoker SetTask(Melmedex.Core.DataModel.DataReference Task)
		{
			_args["Task"] = Task;
			return this;
		}
		
		/// <summary>
		/// Sets ``AddinTaskInfoKey``.
		/// </summary>
		public StopPendingStateExampleComponentUpdateInvoker SetAddinTaskInfoKey(String AddinTaskInfoKey)
		{
			_args["AddinTaskInfoKey"] = AddinTaskInfoKey;
			return this;
		}
		
		/// <summary>
		/// Sets ``InterruptType``.
		/// </summary>
		public StopPendingStateExampleComponentUpdateInvoker SetInterruptType(object InterruptType)
		{
			_args["InterruptType"] = InterruptType;
			return this;
		}
		
		
		/// <summary>
		/// Invokes the command on the specified context and waits for it to finish.
		/// </summary>
		/// <param name="context">The context in which to execute the command.</param>
		public void InvokeAndWait(IProtectedContext context)
		{
			var result = context.InvokeAsync(StopPendingStateExampleComponentUpdateInvoker.Name, _args);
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
			return context.InvokeAsync(StopPendingStateExampleComponentUpdateInvoker.Name, _args);
		}

        private ArgumentDictionary _args = new ArgumentDictionary();
		public static String Name = "StopPendingStateExampleComponentUpdate";
	}
}
