using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System.CodeDom.Compiler;
namespace Melmedex.MSExcel.Commands
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class UnpublishParameterInvoker
    {
        public static string Name = "UnpublishParameter";
        private ArgumentDictionary _args = new ArgumentDictionary();
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference File, DataReference ExcelRange)
        {
            UnpublishParameterInvoker inv = new UnpublishParameterInvoker();
            inv.SetFile(File);
            inv.SetExcelRange(ExcelRange);
            return context.InvokeAsync(Name, inv._args);
        }
        public static void InvokeAndWait(IProtectedContext context, DataReference File, DataReference ExcelRange)
        {
            UnpublishParameterInvoker inv = new UnpublishParameterInvoker();
            inv.SetFile(File);
            inv.SetExcelRange(ExcelRange);
            context.InvokeAsync(Name, inv._args).Wait();
        }
        public static UnpublishParameterInvoker Create()
        {
            return new UnpublishParameterInvoker();
        }
        public UnpublishParameterInvoker SetFile(DataReference File)
        {
            _args["File"] = File;
            return this;
        }
        public UnpublishParameterInvoker SetExcelRange(DataReference ExcelRange)
        {
            _args["ExcelRange"] = ExcelRange;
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
