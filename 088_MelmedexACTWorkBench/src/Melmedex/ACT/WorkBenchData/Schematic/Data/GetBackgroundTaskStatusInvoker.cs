using System;
using System.CodeDom.Compiler;
using Melmedex.Core.Commands;

namespace Melmedex.ACT.WorkBenchData.Schematic.Data
{
	/// <summary>
	/// ACT generated query for GetBackgroundTaskStatus.
	/// </summary>
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class GetBackgroundTaskStatusInvoker
	{
		/// <summary>
		/// Calls the query on the specified context asynchronously.
		/// </summary>
		/// <param name="context">The context in which to execute the query.</param>
		/// <param name="AddinTaskInfoKey">``AddinTaskInfoKey``.</param>
		/// <param name="Task">``Task``.</param>
		/// <param name="IsComplete">``IsComplete``.</param>
		/// <returns>A CommandAsyncResult, which will provide the query result upon asynchronous completion.</returns>
		public static CommandAsyncResult InvokeAsync(IQueryContext context, String AddinTaskInfoKey, Melmedex.Core.DataModel.DataReference Task, Output<bool> IsComplete)
		{
			var invoker = new GetBackgroundTaskStatusInvoker();
			invoker.SetAddinTaskInfoKey(AddinTaskInfoKey);
			invoker.SetTask(Task);
			invoker.SetIsComplete(IsComplete);
			return context.InvokeAsync(GetBackgroundTaskStatusInvoker.Name, invoker._args);
		}
		
		/// <summary>
		/// Calls the query on the specified context and wait for it to finish.
		/// </summary>
		/// <param name="context">The context in which to execute the query.</param>
		/// <param name="AddinTaskInfoKey">``AddinTaskInfoKey``.</param>
		/// <param name="Task">``Task``.</param>
		/// <param name="IsComplete">``IsComplete``.</param>
		public static void InvokeAndWait(IQueryContext context, String AddinTaskInfoKey, Melmedex.Core.DataModel.DataReference Task, Output<bool> IsComplete)
		{
			var invoker = new GetBackgroundTaskStatusInvoker();
			invoker.SetAddinTaskInfoKey(AddinTaskInfoKey);
			invoker.SetTask(Task);
			invoker.SetIsComplete(IsComplete);
			var result = context.InvokeAsync(GetBackgroundTaskStatusInvoker.Name, invoker._args);
			result.Wait();
		}

        /// <summary>
        /// Create a new invoker for this query.
        /// </summary>
        /// <returns>An invoker for setting arguments and invoking.</returns>
        public static GetBackgroundTaskStatusInvoker Create()
        {
            return new GetBackgroundTaskStatusInvoker();
        }
		
		/// <summary>
		/// Sets ``AddinTaskInfoKey``.
		/// </summary>
		public GetBackgroundTaskStatusInvoker SetAddinTaskInfoKey(String AddinTaskInfoKey)
		{
			_args["AddinTaskInfoKey"] = AddinTaskInfoKey;
			return this;
		}
		
		/// <summary>
		/// Sets ``Task``.
		/// </summary>
		public GetBackgroundTaskStatusInvoker SetTask(Melmedex.Core.DataModel.DataReference Task)
		{
			_args["Task"] = Task;
			return this;
		}
		
		/// <summary>
		/// Sets ``IsComplete``.
		/// </summary>
		public GetBackgroundTaskStatusInvoker SetIsComplete(Output<bool> IsComplete)
		{
			_args["IsComplete"] = IsComplete;
			return this;
		}
		
		/// <summary>
		/// Invokes the query on the specified context and waits for it to finish.
		/// </summary>
		/// <param name="context">The context in which to execute the query.</param>
		public void InvokeAndWait(IQueryContext context)
		{
			var result = context.InvokeAsync(GetBackgroundTaskStatusInvoker.Name, _args);
			result.Wait();
		}
		
		/// <summary>
		/// Invokes the query on the specified context asynchronously.
		/// </summary>
		/// <param name="context">The context in which to execute the query.</param>
		/// <returns>A CommandAsyncResult, which will provide the query result upon asynchronous completion.</returns>
		public CommandAsyncResult InvokeAsync(IQueryContext context)
		{
			return context.InvokeAsync(GetBackgroundTaskStatusInvoker.Name, _args);
		}

        private ArgumentDictionary _args = new ArgumentDictionary();
		public static String Name = "GetBackgroundTaskStatus";
	}
}
