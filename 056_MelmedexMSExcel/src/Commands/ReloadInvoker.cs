using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System.CodeDom.Compiler;
namespace Melmedex.MSExcel.Commands
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ReloadInvoker
    {
        public static string Name = "Reload";
        private ArgumentDictionary _args = new ArgumentDictionary();
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference File, Output<string> ErrorMessage)
        {
            ReloadInvoker inv = new ReloadInvoker();
            inv.SetFile(File);
            inv.SetErrorMessage(ErrorMessage);
            return context.InvokeAsync(Name, inv._args);
        }
        public static void InvokeAndWait(IProtectedContext context, DataReference File, Output<string> ErrorMessage)
        {
            ReloadInvoker inv = new ReloadInvoker();
            inv.SetFile(File);
            inv.SetErrorMessage(ErrorMessage);
            context.InvokeAsync(Name, inv._args).Wait();
        }
        public static ReloadInvoker Create()
        {
            return new ReloadInvoker();
        }
        public ReloadInvoker SetFile(DataReference File)
        {
            _args["File"] = File;
            return this;
        }
        public ReloadInvoker SetErrorMessage(Output<string> ErrorMessage)
        {
            _args["ErrorMessage"] = ErrorMessage;
            return this;
        }
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }
}
