using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using Melmedex.Core.Commands;

namespace Melmedex.ACT.WorkBench.Schematic.Queries
{
	/// <summary>
	/// ACT generated query for CanDuplicateComponent.
	/// </summary>
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class CanDuplicateComponentInvoker 
	{		
		/// <summary>
		/// Executes the query on the specified context asynchronously.
		/// </summary>
		/// <param name="context">The context in which to execute the query.</param>
		/// <param name="DuplicatingSystemProperties">``DuplicatingSystemProperties``.</param>
		/// <param name="NewSystemProperties">``NewSystemProperties``.</param>
		/// <returns>A query Output<bool> object, which will be populated with the query result when it completes.</returns>
		public static Output<bool> InvokeAsync(IQueryContext context, Dictionary<String, List<string>> DuplicatingSystemProperties, Dictionary<String, List<string>> NewSystemProperties)
		{
			var invoker = new CanDuplicateComponentInvoker();
			invoker.SetDuplicatingSystemProperties(DuplicatingSystemProperties);
			invoker.SetNewSystemProperties(NewSystemProperties);
			var canDuplicate = new Output<bool>();
			invoker.SetCanDuplicate(canDuplicate);
			context.InvokeAsync(CanDuplicateComponentInvoker.Name, invoker._args);
			return canDuplicate;
		}
		
		/// <summary>
		/// Executes the query on the specified context and waits for it finish.
		/// </summary>
		/// <param name="context">The context in which to execute the query.</param>
		/// <param name="DuplicatingSystemProperties">``DuplicatingSystemProperties``.</param>
		/// <param name="NewSystemProperties">``NewSystemProperties``.</param>
		/// <returns>The query result.</returns>
		public static bool InvokeAndWait(IQueryContext context, Dictionary<String, List<string>> DuplicatingSystemProperties, Dictionary<String, List<string>> NewSystemProperties)
		{
			var invoker = new CanDuplicateComponentInvoker();
			invoker.SetDuplicatingSystemProperties(DuplicatingSystemProperties);
			invoker.SetNewSystemProperties(NewSystemProperties);
			var canDuplicate = new Output<bool>();
			invoker.SetCanDuplicate(canDuplicate);
			var result = context.InvokeAsync(CanDuplicateComponentInvoker.Name, invoker._args);
			result.Wait();
			return canDuplicate.Get();
		}
		
        /// <summary>
        /// Create a new invoker for this query.
        /// </summary>
        /// <returns>An invoker for setting arguments and invoking.</returns>
        public static CanDuplicateComponentInvoker Create()
        {
			return new CanDuplicateComponentInvoker();
        }
		
		/// <summary>
		/// Sets ``DuplicatingSystemProperties``.
		/// </summary>
		public CanDuplicateComponentInvoker SetDuplicatingSystemProperties(Dictionary<String, List<string>> DuplicatingSystemProperties)
		{
			_args["DuplicatingSystemProperties"] = DuplicatingSystemProperties;
			return this;
		}
		
		/// <summary>
		/// Sets ``NewSystemProperties``.
		/// </summary>
		public CanDuplicateComponentInvoker SetNewSystemProperties(Dictionary<String, List<string>> NewSystemProperties)
		{
			_args["NewSystemProperties"] = NewSystemProperties;
			return this;
		}
		
		/// <summary>
		/// Sets ``CanDuplicate``.
		/// </summary>
		public CanDuplicateComponentInvoker SetCanDuplicate(Output<bool> CanDuplicate)
		{
			_args["CanDuplicate"] = CanDuplicate;
			return this;
		}
		
		/// <summary>
		/// Executes the query on the specified context and waits for it to finish.
		/// </summary>
		/// <param name="context">The context in which to execute the query.</param>
		public void InvokeAndWait(IQueryContext context)
		{
			var result = context.InvokeAsync(CanDuplicateComponentInvoker.Name, _args);
			result.Wait();
		}
		
		/// <summary>
		/// Executes the query on the specified context asynchronously.
		/// </summary>
		/// <param name="context">The context in which to execute the query.</param>
		/// <returns>A CommandAsyncResult, which completes when the query has finished.</returns>
		public CommandAsyncResult InvokeAsync(IQueryContext context)
		{
			return context.InvokeAsync(CanDuplicateComponentInvoker.Name, _args);
		}
		
        private ArgumentDictionary _args = new ArgumentDictionary();
		public static String Name = "CanDuplicateComponent";
	}
}
