using System.CodeDom.Compiler;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.DesignModeler.Core.Commands {
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class ResetGeometryInvoker {
		private ArgumentDictionary _args = new ArgumentDictionary();

		public static string Name = "ResetGeometry";

		public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
		{
			var invoker = new ResetGeometryInvoker();
			invoker.SetContainer(Container);
			return ((IQueryContext)context).InvokeAsync(Name, invoker._args);
		}

		public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
		{
			var invoker = new ResetGeometryInvoker();
			invoker.SetContainer(Container);
			((IQueryContext)context).InvokeAsync(Name, invoker._args).Wait();
		}

		public static ResetGeometryInvoker Create()
		{
			return new ResetGeometryInvoker();
		}

		public ResetGeometryInvoker SetContainer(DataContainerReference Container)
		{
			_args["Container"] = Container;
			return this;
		}

		public void InvokeAndWait(IProtectedContext context)
		{
			((IQueryContext)context).InvokeAsync(Name, _args).Wait();
		}

		public CommandAsyncResult InvokeAsync(IProtectedContext context)
		{
			return ((IQueryContext)context).InvokeAsync(Name, _args);
		}
	}
}
