using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using Melmedex.Core.Commands;

namespace Melmedex.ACT.WorkBench.Schematic.Queries
{
	/// <summary>
	/// ACT generated query for CanTransferDataQuery.
	/// </summary>
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class CanTransferDataQueryInvoker 
	{		
		/// <summary>
		/// Executes the query on the specified context asynchronously.
		/// </summary>
		/// <param name="context">The context in which to execute the query.</param>
		/// <param name="SourceComponentTemplate">``SourceComponentTemplate``.</param>
		/// <param name="TargetComponentTemplate">``TargetComponentTemplate``.</param>
		/// <param name="TransferName">``TransferName``.</param>
		/// <param name="SourceSystemProperties">``SourceSystemProperties``.</param>
		/// <param name="TargetSystemProperties">``TargetSystemProperties``.</param>
		/// <returns>A query Output<List<string>> object, which will be populated with the query result when it completes.</returns>
		public static Output<List<String>> InvokeAsync(IQueryContext context, Melmedex.Core.DataModel.DataReference SourceComponentTemplate, Melmedex.Core.DataModel.DataReference TargetComponentTemplate, String TransferName, object SourceSystemProperties, object TargetSystemProperties)
		{
			var invoker = new CanTransferDataQueryInvoker();
			invoker.SetSourceComponentTemplate(SourceComponentTemplate);
			invoker.SetTargetComponentTemplate(TargetComponentTemplate);
			invoker.SetTransferName(TransferName);
			invoker.SetSourceSystemProperties(SourceSystemProperties);
			invoker.SetTargetSystemProperties(TargetSystemProperties);
			var canUseDataTypes = new Output<List<String>>();
			invoker.SetCanUseDataTypes(canUseDataTypes);
			context.InvokeAsync(CanTransferDataQueryInvoker.Name, invoker._args);
			return canUseDataTypes;
		}
		
		/// <summary>
		/// Executes the query on the specified context and waits for it finish.
		/// </summary>
		/// <param name="context">The context in which to execute the query.</param>
		/// <param name="SourceComponentTemplate">``SourceComponentTemplate``.</param>
		/// <param name="TargetComponentTemplate">``TargetComponentTemplate``.</param>
		/// <param name="TransferName">``TransferName``.</param>
		/// <param name="SourceSystemProperties">``SourceSystemProperties``.</param>
		/// <param name="TargetSystemProperties">``TargetSystemProperties``.</param>
		/// <returns>The query result.</returns>
		public static List<string> InvokeAndWait(IQueryContext context, Melmedex.Core.DataModel.DataReference SourceComponentTemplate, Melmedex.Core.DataModel.DataReference TargetComponentTemplate, String TransferName, object SourceSystemProperties, object TargetSystemProperties)
		{
			var invoker = new CanTransferDataQueryInvoker();
			invoker.SetSourceComponentTemplate(SourceComponentTemplate);
			invoker.SetTargetComponentTemplate(TargetComponentTemplate);
			invoker.SetTransferName(TransferName);
			invoker.SetSourceSystemProperties(SourceSystemProperties);
			invoker.SetTargetSystemProperties(TargetSystemProperties);
			var canUseDataTypes = new Output<List<String>>();
			invoker.SetCanUseDataTypes(canUseDataTypes);
			var result = context.InvokeAsync(CanTransferDataQueryInvoker.Name, invoker._args);
			result.Wait();
			return canUseDataTypes.Get();
		}
		
        /// <summary>
        /// Create a new invoker for this query.
        /// </summary>
        /// <returns>An invoker for setting arguments and invoking.</returns>
        public static CanTransferDataQueryInvoker Create()
        {
			return new CanTransferDataQueryInvoker();
        }
		
		/// <summary>
		/// Sets ``SourceComponentTemplate``.
		/// </summary>
		public CanTransferDataQueryInvoker SetSourceComponentTemplate(Melmedex.Core.DataModel.DataReference SourceComponentTemplate)
		{
			_args["SourceComponentTemplate"] = SourceComponentTemplate;
			return this;
		}
		
		/// <summary>
		/// Sets ``TargetComponentTemplate``.
		/// </summary>
		public CanTransferDataQueryInvoker SetTargetComponentTemplate(Melmedex.Core.DataModel.DataReference TargetComponentTemplate)
		{
			_args["TargetComponentTemplate"] = TargetComponentTemplate;
			return this;
		}
		
		/// <summary>
		/// Sets ``TransferName``.
		/// </summary>
		public CanTransferDataQueryInvoker SetTransferName(String TransferName)
		{
			_args["TransferName"] = TransferName;
			return this;
		}
		
		/// <summary>
		/// Sets ``SourceSystemProperties``.
		/// </summary>
		public CanTransferDataQueryInvoker SetSourceSystemProperties(object SourceSystemProperties)
		{
			_args["SourceSystemProperties"] = SourceSystemProperties;
			return this;
		}
		
		/// <summary>
		/// Sets ``TargetSystemProperties``.
		/// </summary>
		public CanTransferDataQueryInvoker SetTargetSystemProperties(object TargetSystemProperties)
		{
			_args["TargetSystemProperties"] = TargetSystemProperties;
			return this;
		}
		
		/// <summary>
		/// Sets ``CanUseDataTypes``.
		/// </summary>
		public CanTransferDataQueryInvoker SetCanUseDataTypes(Output<List<String>> CanUseDataTypes)
		{
			_args["CanUseDataTypes"] = CanUseDataTypes;
			return this;
		}
		
		/// <summary>
		/// Executes the query on the specified context and waits for it to finish.
		/// </summary>
		/// <param name="context">The context in which to execute the query.</param>
		public void InvokeAndWait(IQueryContext context)
		{
			var result = context.InvokeAsync(CanTransferDataQueryInvoker.Name, _args);
			result.Wait();
		}
		
		/// <summary>
		/// Executes the query on the specified context asynchronously.
		/// </summary>
		/// <param name="context">The context in which to execute the query.</param>
		/// <returns>A CommandAsyncResult, which completes when the query has finished.</returns>
		public CommandAsyncResult InvokeAsync(IQueryContext context)
		{
			return context.InvokeAsync(CanTransferDataQueryInvoker.Name, _args);
		}
		
        private ArgumentDictionary _args = new ArgumentDictionary();
		public static String Name = "CanTransferDataQuery";
	}
}
