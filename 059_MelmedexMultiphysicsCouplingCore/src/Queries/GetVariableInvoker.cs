#pragma warning disable 1591
namespace Melmedex.MultiphysicsCoupling.Core.Queries
{
	using Melmedex.Core.Commands;
	using Melmedex.Core.DataModel;
	using System.CodeDom.Compiler;
	[GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
	public class GetVariableInvoker
	{
		public static string Name = "GetVariable";
		private ArgumentDictionary _args = new ArgumentDictionary();
		public GetVariableInvoker()
		{
		}
		public static Output<DataReference> InvokeAsync(IQueryContext context, DataReference Region, string Name)
		{
			var invoker = new GetVariableInvoker();
			invoker.SetRegion(Region);
			invoker.SetName(Name);
			var Variable = new Output<DataReference>();
			invoker.SetVariable(Variable);
			context.InvokeAsync(GetVariableInvoker.Name, invoker._args);
			return Variable;
		}
		public static DataReference InvokeAndWait(IQueryContext context, DataReference Region, string Name)
		{
			var invoker = new GetVariableInvoker();
			invoker.SetRegion(Region);
			invoker.SetName(Name);
			var Variable = new Output<DataReference>();
			invoker.SetVariable(Variable);
			context.InvokeAsync(GetVariableInvoker.Name, invoker._args).Wait();
			return Variable.Get();
		}
		public static GetVariableInvoker Create()
		{
			return new GetVariableInvoker();
		}
		public GetVariableInvoker SetRegion(DataReference Region)
		{
			_args["Region"] = Region;
			return this;
		}
		public GetVariableInvoker SetName(string Name)
		{
			_args["Name"] = Name;
			return this;
		}
		public GetVariableInvoker SetVariable(Output<DataReference> Variable)
		{
			_args["Variable"] = Variable;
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
