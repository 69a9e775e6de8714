using System.CodeDom.Compiler;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.DesignModeler.Core.Commands {
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class SaveInvoker {
		private ArgumentDictionary _args = new ArgumentDictionary();

		public static string Name = "Save";

		public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference GeometryContainer, string FilePath)
		{
			var invoker = new SaveInvoker();
			invoker.SetGeometryContainer(GeometryContainer)
				   .SetFilePath(FilePath);
			return ((IQueryContext)context).InvokeAsync(Name, invoker._args);
		}

		public static void InvokeAndWait(IProtectedContext context, DataContainerReference GeometryContainer, string FilePath)
		{
			var invoker = new SaveInvoker();
			invoker.SetGeometryContainer(GeometryContainer)
				   .SetFilePath(FilePath);
			((IQueryContext)context).InvokeAsync(Name, invoker._args).Wait();
		}

		public static SaveInvoker Create()
		{
			return new SaveInvoker();
		}

		public SaveInvoker SetGeometryContainer(DataContainerReference GeometryContainer)
		{
			_args["GeometryContainer"] = GeometryContainer;
			return this;
		}

		public SaveInvoker SetFilePath(string FilePath)
		{
			_args["FilePath"] = FilePath;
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
