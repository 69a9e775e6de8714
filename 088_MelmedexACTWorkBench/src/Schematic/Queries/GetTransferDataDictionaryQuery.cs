using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ACT.WorkBench.Schematic.Queries
{
	/// <summary>
	/// <para>
	///  This query returns the data transfer dictionary containing all data to be available by any downstream system.
	/// </para>
	/// </summary>
	[Melmedex.Core.Commands.Query("GetTransferDataDictionary", Namespace=@"ACT")]
	public class GetTransferDataDictionaryQuery : Melmedex.Core.Commands.IQuery
	{
		/// <summary>
		/// The transfer data reference
		/// </summary>
		[Melmedex.Core.Commands.Parameter]
		public Melmedex.Core.DataModel.DataReference TransferData;
		/// <summary>
		/// The transfer data dictionary.
		/// </summary>
		[Melmedex.Core.Commands.Parameter(IsReturnValue=true)]
		public Melmedex.Core.Commands.Output<System.Collections.Generic.Dictionary<string, object>> Value;
		/// <summary>Performs GetTransferDataDictionaryQuery operation on the server.</summary>
		/// <param name="context">The execution context under which the operation is performed.</param>
		public void Execute(Melmedex.Core.Commands.IQueryContext context)
		{
			System.Collections.Generic.Dictionary<string,object> ret;
			using(context.ContainerReadLock(TransferData.Container))
				ret = (System.Collections.Generic.Dictionary<string,object>)context.Project.GetProperty(TransferData, "TransferData");
			Value.Set(ret);
		}
		/// <summary>Performs the GetTransferDataDictionaryQuery operation on the server asynchronously.</summary>
		/// <param name="context">The execution context under which the operation is performed.</param>
		/// <param name="TransferData">The transfer data reference</param>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.Commands.Output<System.Collections.Generic.Dictionary<string, object>> InvokeAsync(
			Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.DataReference TransferData)
		{
			var query = new Melmedex.ACT.WorkBench.Schematic.Queries.GetTransferDataDictionaryQuery();
			query.SetTransferData(TransferData);
			var result = new Melmedex.Core.Commands.Output<System.Collections.Generic.Dictionary<string, object>>();
			query.SetValue(result);
			context.InvokeAsync(query);
			return result;
		}
		/// <summary>Performs the GetTransferDataDictionaryQuery operation on the server and synchronously waits for the result.</summary>
		/// <param name="context">The execution context under which the operation is performed.</param>
		/// <param name="TransferData">The transfer data reference</param>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public static System.Collections.Generic.Dictionary<string, object> InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.DataReference TransferData)
		{
			var query = new Melmedex.ACT.WorkBench.Schematic.Queries.GetTransferDataDictionaryQuery();
			query.SetTransferData(TransferData);
			var result = new Melmedex.Core.Commands.Output<System.Collections.Generic.Dictionary<string, object>>();
			query.SetValue(result);
			var invokeConfig = new Melmedex.Core.Commands.InvokeConfiguration();
			invokeConfig.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfig, query).Wait();
			return result.Get();
		}
		/// <summary>Performs the GetTransferDataDictionaryQuery operation on the server asynchronously.</summary>
		/// <param name="context">The execution context under which the operation is performed.</param>
		/// <param name="progressMonitor">The progress monitor to cancel the command and display its progress.</param>
		/// <param name="TransferData">The transfer data reference</param>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.Commands.Output<System.Collections.Generic.Dictionary<string, object>> InvokeAsync(
			Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.DataReference TransferData)
		{
			var query = new Melmedex.ACT.WorkBench.Schematic.Queries.GetTransferDataDictionaryQuery();
			query.SetTransferData(TransferData);
			var result = new Melmedex.Core.Commands.Output<System.Collections.Generic.Dictionary<string, object>>();
			query.SetValue(result);
			context.InvokeAsync(progressMonitor, query);
			return result;
		}
		/// <summary>Performs the GetTransferDataDictionaryQuery operation on the server and synchronously waits for the result.</summary>
		/// <param name="context">The execution context under which the operation is performed.</param>
		/// <param name="progressMonitor">The progress monitor to cancel the command and display its progress.</param>
		/// <param name="TransferData">The transfer data reference</param>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public static System.Collections.Generic.Dictionary<string, object> InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.DataReference TransferData)
		{
			var query = new Melmedex.ACT.WorkBench.Schematic.Queries.GetTransferDataDictionaryQuery();
			query.SetTransferData(TransferData);
			var result = new Melmedex.Core.Commands.Output<System.Collections.Generic.Dictionary<string, object>>();
			query.SetValue(result);
			var invokeConfig = new Melmedex.Core.Commands.InvokeConfiguration();
			invokeConfig.WillBeWaitedFor = true;
			invokeConfig.ProgressMonitor = progressMonitor;
			context.InvokeAsync(invokeConfig, query).Wait();
			return result.Get();
		}
		/// <summary>Performs the GetTransferDataDictionaryQuery operation on the server asynchronously.</summary>
		/// <param name="context">The execution context under which the operation is performed.</param>
		/// <param name="invokeConfiguration">The invocation configuration options.</param>
		/// <param name="TransferData">The transfer data reference</param>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.Commands.Output<System.Collections.Generic.Dictionary<string, object>> InvokeAsync(
			Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference TransferData)
		{
			var query = new Melmedex.ACT.WorkBench.Schematic.Queries.GetTransferDataDictionaryQuery();
			query.SetTransferData(TransferData);
			var result = new Melmedex.Core.Commands.Output<System.Collections.Generic.Dictionary<string, object>>();
			query.SetValue(result);
			context.InvokeAsync(invokeConfiguration, query);
			return result;
		}
		/// <summary>Performs the GetTransferDataDictionaryQuery operation on the server and synchronously waits for the result.</summary>
		/// <param name="context">The execution context under which the operation is performed.</param>
		/// <param name="invokeConfiguration">The invocation configuration options.</param>
		/// <param name="TransferData">The transfer data reference</param>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public static System.Collections.Generic.Dictionary<string, object> InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference TransferData)
		{
			var query = new Melmedex.ACT.WorkBench.Schematic.Queries.GetTransferDataDictionaryQuery();
			query.SetTransferData(TransferData);
			var result = new Melmedex.Core.Commands.Output<System.Collections.Generic.Dictionary<string, object>>();
			query.SetValue(result);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, query).Wait();
			return result.Get();
		}
		/// <summary>Performs the GetTransferDataDictionaryQuery operation on the server asynchronously.</summary>
		/// <param name="TransferData">The transfer data reference</param>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.Commands.Output<System.Collections.Generic.Dictionary<string, object>> InvokeAsync(Melmedex.Core.DataModel.DataReference TransferData)
		{
			var query = new Melmedex.ACT.WorkBench.Schematic.Queries.GetTransferDataDictionaryQuery();
			query.SetTransferData(TransferData);
			var result = new Melmedex.Core.Commands.Output<System.Collections.Generic.Dictionary<string, object>>();
			query.SetValue(result);
			Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(query);
			return result;
		}
		/// <summary>Performs the GetTransferDataDictionaryQuery operation on the server and synchronously waits for the result.</summary>
		/// <param name="TransferData">The transfer data reference</param>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public static System.Collections.Generic.Dictionary<string, object> InvokeAndWait(Melmedex.Core.DataModel.DataReference TransferData)
		{
			var query = new Melmedex.ACT.WorkBench.Schematic.Queries.GetTransferDataDictionaryQuery();
			query.SetTransferData(TransferData);
			var result = new Melmedex.Core.Commands.Output<System.Collections.Generic.Dictionary<string, object>>();
			query.SetValue(result);
			var invokeConfig = new Melmedex.Core.Commands.InvokeConfiguration();
			invokeConfig.WillBeWaitedFor = true;
			Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfig, query).Wait();
			return result.Get();
		}
		/// <summary>Performs the GetTransferDataDictionaryQuery operation on the server asynchronously.</summary>
		/// <param name="invokeConfiguration">The invocation configuration options.</param>
		/// <param name="TransferData">The transfer data reference</param>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.Commands.Output<System.Collections.Generic.Dictionary<string, object>> InvokeAsync(
			Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference TransferData)
		{
			var query = new Melmedex.ACT.WorkBench.Schematic.Queries.GetTransferDataDictionaryQuery();
			query.SetTransferData(TransferData);
			var result = new Melmedex.Core.Commands.Output<System.Collections.Generic.Dictionary<string, object>>();
			query.SetValue(result);
			Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query);
			return result;
		}
		/// <summary>Performs the GetTransferDataDictionaryQuery operation on the server and synchronously waits for the result.</summary>
		/// <param name="invokeConfiguration">The invocation configuration options.</param>
		/// <param name="TransferData">The transfer data reference</param>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public static System.Collections.Generic.Dictionary<string, object> InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference TransferData)
		{
			var query = new Melmedex.ACT.WorkBench.Schematic.Queries.GetTransferDataDictionaryQuery();
			query.SetTransferData(TransferData);
			var result = new Melmedex.Core.Commands.Output<System.Collections.Generic.Dictionary<string, object>>();
			query.SetValue(result);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query).Wait();
			return result.Get();
		}
		/// <summary>Creates an instance of the GetTransferDataDictionaryQuery.</summary>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public static GetTransferDataDictionaryQuery Create()
		{
			return new GetTransferDataDictionaryQuery();
		}
		/// <summary>Creates an instance of the GetTransferDataDictionaryQuery.</summary>
		/// <param name="TransferData">The transfer data reference</param>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public static GetTransferDataDictionaryQuery Create(Melmedex.Core.DataModel.DataReference TransferData)
		{
			var query = new Melmedex.ACT.WorkBench.Schematic.Queries.GetTransferDataDictionaryQuery();
			query.SetTransferData(TransferData);
			var result = new Melmedex.Core.Commands.Output<System.Collections.Generic.Dictionary<string, object>>();
			query.SetValue(result);
			return query;
		}
		/// <summary>Sets the TransferData parameter value and returns a handle to this instance.</summary>
		/// <param name="new_TransferData">The transfer data reference</param>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public GetTransferDataDictionaryQuery SetTransferData(Melmedex.Core.DataModel.DataReference new_TransferData)
		{
			TransferData = new_TransferData;
			_arguments_.Add("TransferData");
			return this;
		}
		/// <summary>Sets the Value parameter value and returns a handle to this instance.</summary>
		/// <param name="new_Value">The transfer data dictionary.</param>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public GetTransferDataDictionaryQuery SetValue(Melmedex.Core.Commands.Output<System.Collections.Generic.Dictionary<string, object>> new_Value)
		{
			Value = new_Value;
			_arguments_.Add("Value");
			return this;
		}
		/// <summary>Performs the GetTransferDataDictionaryQuery operation on the server and synchronously waits for the result.</summary>
		/// <param name="context">The execution context under which the operation is performed.</param>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public System.Collections.Generic.Dictionary<string, object> InvokeAndWait(Melmedex.Core.Commands.IQueryContext context)
		{
			if (Value == null)
				SetValue(new Melmedex.Core.Commands.Output<System.Collections.Generic.Dictionary<string, object>>());
			context.InvokeAsync(this).Wait();
			return Value.Get();
		}
		/// <summary>Performs the GetTransferDataDictionaryQuery operation on the server asynchronously.</summary>
		/// <param name="context">The execution context under which the operation is performed.</param>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public Melmedex.Core.Commands.Output<System.Collections.Generic.Dictionary<string, object>> InvokeAsync(Melmedex.Core.Commands.IQueryContext context)
		{
			if (Value == null)
				SetValue(new Melmedex.Core.Commands.Output<System.Collections.Generic.Dictionary<string, object>>());
			context.InvokeAsync(this);
			return Value;
		}
		/// <summary>Performs the GetTransferDataDictionaryQuery operation on the server and synchronously waits for the result.</summary>
		/// <param name="context">The execution context under which the operation is performed.</param>
		/// <param name="progressMonitor">The progress monitor to cancel the command and display its progress.</param>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public System.Collections.Generic.Dictionary<string, object> InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IQueryContext context)
		{
			if (Value == null)
				SetValue(new Melmedex.Core.Commands.Output<System.Collections.Generic.Dictionary<string, object>>());
			context.InvokeAsync(progressMonitor, this).Wait();
			return Value.Get();
		}
		/// <summary>Performs the GetTransferDataDictionaryQuery operation on the server asynchronously.</summary>
		/// <param name="context">The execution context under which the operation is performed.</param>
		/// <param name="progressMonitor">The progress monitor to cancel the command and display its progress.</param>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public Melmedex.Core.Commands.Output<System.Collections.Generic.Dictionary<string, object>> InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IQueryContext context)
		{
			if (Value == null)
				SetValue(new Melmedex.Core.Commands.Output<System.Collections.Generic.Dictionary<string, object>>());
			context.InvokeAsync(progressMonitor, this);
			return Value;
		}
		/// <summary>Uses the previously provided argument list.</summary>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public bool _IsArgListProcessed_;
		/// <summary>Holds the names of the arguments previously specified for the operation.</summary>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		private System.Collections.Generic.List<string> _argumentsList_;
		/// <summary>Gets or sets the names of the specified arguments for the operation.</summary>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_
		{
			get { return _argumentsList_;}
			set { _argumentsList_ = new System.Collections.Generic.List<string>(value);}
		}
		/// <summary>
		/// Returns the XML documentation comments for this query.
		/// </summary>
		/// <param name="paramName">The optional parameter name.</param>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public static string _GetDocumentation_(string paramName)
		{
			if (paramName.Length == 0)
				return @"<summary>
  This query returns the data transfer dictionary containing all data to be available by any downstream system.
 </summary>";
			if (paramName == "TransferData")
				return @"The transfer data reference";
			if (paramName == "Value")
				return @"The transfer data dictionary.";
			
			return null;
		}
		/// <summary>Gets the list of the names of arguments assigned.</summary>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		private System.Collections.Generic.List<string> _arguments_
		{
			get
			{
				if (_argumentsList_ == null)
					_argumentsList_ = new System.Collections.Generic.List<string>();
				return _argumentsList_;
			}
		}
	}
}
