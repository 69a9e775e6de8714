using System.CodeDom.Compiler;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.DesignModeler.Core.Commands {
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class RunScriptInvoker {
		private ArgumentDictionary _args = new ArgumentDictionary();

		public static string Name = "RunScript";

		public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference GeometryContainer, string ScriptFile, bool useAsMacro)
		{
			var invoker = new RunScriptInvoker();
			invoker.SetGeometryContainer(GeometryContainer)
				   .SetScriptFile(ScriptFile)
				   .SetuseAsMacro(useAsMacro);
			return ((IQueryContext)context).InvokeAsync(Name, invoker._args);
		}

		public static void InvokeAndWait(IProtectedContext context, DataContainerReference GeometryContainer, string ScriptFile, bool useAsMacro)
		{
			var invoker = new RunScriptInvoker();
			invoker.SetGeometryContainer(GeometryContainer)
				   .SetScriptFile(ScriptFile)
				   .SetuseAsMacro(useAsMacro);
			((IQueryContext)context).InvokeAsync(Name, invoker._args).Wait();
		}

		public static RunScriptInvoker Create()
		{
			return new RunScriptInvoker();
		}

		public RunScriptInvoker SetGeometryContainer(DataContainerReference GeometryContainer)
		{
			_args["GeometryContainer"] = GeometryContainer;
			return this;
		}

		public RunScriptInvoker SetScriptFile(string ScriptFile)
		{
			_args["ScriptFile"] = ScriptFile;
			return this;
		}

		public RunScriptInvoker SetuseAsMacro(bool useAsMacro)
		{
			_args["useAsMacro"] = useAsMacro;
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
