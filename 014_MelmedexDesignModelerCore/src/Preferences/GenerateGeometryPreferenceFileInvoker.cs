using System.CodeDom.Compiler;
using Melmedex.Core.Commands;


namespace Melmedex.DesignModeler.Core.Preferences
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GenerateGeometryPreferenceFileInvoker
    {
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, string ExportDirectory)
        {
            GenerateGeometryPreferenceFileInvoker _invoker = new GenerateGeometryPreferenceFileInvoker();
            _invoker.SetExportDirectory(ExportDirectory);
            return context.InvokeAsync(Name, _invoker._args);
        }

        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, string ExportDirectory)
        {
            GenerateGeometryPreferenceFileInvoker _invoker = new GenerateGeometryPreferenceFileInvoker();
            _invoker.SetExportDirectory(ExportDirectory);
            context.InvokeAsync(Name, _invoker._args).Wait();
        }
        public static GenerateGeometryPreferenceFileInvoker Create()
        {
            return new GenerateGeometryPreferenceFileInvoker();
        }
        public static string Name = "GenerateGeometryPreferenceFile";

        private ArgumentDictionary _args = new ArgumentDictionary();

		public GenerateGeometryPreferenceFileInvoker SetExportDirectory(string ExportDirectory)
		{
			_args["ExportDirectory"] = ExportDirectory;
			return this;
		}
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

    }
}
