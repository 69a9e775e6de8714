#pragma warning disable 1591
namespace Melmedex.MultiphysicsCoupling.Core.Queries
{
	using Melmedex.Core.Commands;
	using Melmedex.Core.DataModel;
	using System;
	using System.CodeDom.Compiler;
	[GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
	public class GetVariablesInvoker
	{
		public static string Name = "GetVariables";
		private ArgumentDictionary _args = new ArgumentDictionary();
		public GetVariablesInvoker()
		{
		}
		public static Output<DataReferenceSet> InvokeAsync(IQueryContext context, DataReference Region, object Type)
		{
			var invoker = new GetVariablesInvoker();
			invoker.SetRegion(Region);
			invoker.SetType(Type);
			var Variables = new Output<DataReferenceSet>();
			invoker.SetVariables(Variables);
			context.InvokeAsync(Name, invoker._args);
			return Variables;
		}
		public static DataReferenceSet InvokeAndWait(IQueryContext context, DataReference Region, object Type)
		{
			var invoker = new GetVariablesInvoker();
			invoker.SetRegion(Region);
			invoker.SetType(Type);
			var Variables = new Output<DataReferenceSet>();
			invoker.SetVariables(Variables);
			context.InvokeAsync(Name, invoker._args).Wait();
			return Variables.Get();
		}
		public static GetVariablesInvoker Create()
		{
			return new GetVariablesInvoker();
		}
		public GetVariablesInvoker SetRegion(DataReference Region)
		{
			_args["Region"] = Region;
			return this;
		}
		public GetVariablesInvoker SetType(object Type)
		{
			_args["Type"] = Type;
			return this;
		}
		public GetVariablesInvoker SetVariables(Output<DataReferenceSet> Variables)
		{
			_args["Variables"] = Variables;
			return this;
		}
		public void InvokeAndWait(IQueryContext context)
		{
			context.InvokeAsync(Name, _args).Wait();
		}
		public CommandAsyncResult InvokeAsync(IQueryContext context)
		{
			return context.InvokeAsync(Name, _args);
		}
	}
}
#pragma warning restore 1591
